/*
 * Drives level 10004 from the star map and checks its timeline by waiting set times between
 * assertions: a three-step light countdown, a reminder that keeps hits locked, a ten-second timer,
 * then the score board. Each test calls StartDoorGame first, so every later wait counts from the
 * same moment. The hit-count, effect and board checks all rest on that shared clock. Digits reads
 * the counter rows and Sprite reads the image a named object shows.
 */
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 5: hit the NPC at the door as often as you can in ten seconds (level 10004, scene Game05).</summary>
    public class Game05Tests : LevelTest
    {
        /// <summary>From the star map, as a user starts it: the level's area is unlocked; the scene is then about 0.2 s old.</summary>
        void StartDoorGame()
        {
            // Every wait in these tests counts from the end of this 1.3 s wait. Changing it shifts
            // when the countdown, the lock and the timer are reached.
            StartFromButtons("MapButton(Clone)#1", true, 1.3f);
            Assert.StartsWith("scene Game05", Show());
        }

        /// <summary>
        /// Gives null when the image has no sprite, so tests can compare it without a null check.
        /// </summary>
        static string Sprite(string name) => Find<Image>(name).sprite?.name;

        [Fact]
        public void TheLightBlinksTheCountdownAndTheReminderShowThenTheGameStarts()
        {
            StartDoorGame();
            Assert.Equal("DMJ_3", Sprite("m_LightImg"));
            Assert.True(Active("m_LockUI"));
            Assert.False(Active("m_Remiander"));
            // Samples the Light sprite half a second apart. Only a change is checked, not which
            // sprites it alternates between.
            Run("wait 0.5");
            string light = Sprite("Light");
            Run("wait 0.5");
            Assert.NotEqual(light, Sprite("Light"));
            Assert.Equal("DMJ_2", Sprite("m_LightImg"));
            Run("wait 1");
            Assert.Equal("DMJ_1", Sprite("m_LightImg"));
            // At about 3.2 s the countdown light is gone and the reminder is up with the lock
            // still on. The timer row still reads 0000 and the play animation has not started.
            Run("wait 1");
            Assert.False(Active("m_LightImg"));
            Assert.True(Active("m_Remiander") && Active("m_LockUI"));
            Assert.False(Active("G5AnimPlay"));
            Assert.Equal("0000", Digits("G5CountNum"));
            // By about 4.7 s the lock has lifted, the play animation runs and the timer's first
            // digits read 09.
            Run("wait 1.5");
            Assert.False(Active("m_Remiander") || Active("m_LockUI"));
            Assert.True(Active("G5AnimPlay"));
            Assert.StartsWith("09", Digits("G5CountNum"));
        }

        [Fact]
        public void HitsCountOnlyOnceTheGameRunsAndEveryTenthPlaysTheEffect()
        {
            StartDoorGame();
            // A click before the lock lifts must leave the hit row with no digit images and show
            // no hit image.
            Run("click Npc");
            Assert.Equal("", Digits("m_setNum"));
            Assert.False(Active("HitImage") || Active("HitImage1"));
            // At about 4.6 s hits count, and the first one gives 1000 on the row.
            Run("wait 4.4", "click Npc");
            Assert.Equal("1000", Digits("m_setNum"));
            // The two hit images alternate: the first hit shows HitImage, the second HitImage1.
            Assert.True(Active("HitImage") && !Active("HitImage1"));
            Run("click Npc");
            Assert.Equal("2000", Digits("m_setNum"));
            Assert.True(Active("HitImage1") && !Active("HitImage"));
            // Hits three to nine spawn no effect. The tenth spawns G5Effect, which is gone a
            // second later.
            for (int i = 3; i < 10; i++) Run("click Npc");
            Assert.False(Active("G5Effect(Clone)"));
            Run("click Npc");
            Assert.Equal("10000", Digits("m_setNum"));
            Assert.True(Active("G5Effect(Clone)"));
            Run("wait 1");
            Assert.False(Active("G5Effect(Clone)"));
        }

        [Fact]
        public void AtZeroTheHitsStopAndTheBoardShowsTheScore()
        {
            StartDoorGame();
            Run("wait 4.4");
            for (int i = 0; i < 10; i++) Run("click Npc");
            Assert.Equal("10000", Digits("m_setNum"));
            // Ten hits made right after the lock lifts, then the clock runs out: at 9.6 s the
            // timer shows 04xx and there is no board yet, and at 14.6 s it reads 0000.
            Run("wait 5");
            Assert.StartsWith("04", Digits("G5CountNum"));
            Assert.False(Active("ScoreBoardWindow(Clone)"));
            Run("wait 5");
            Assert.Equal("0000", Digits("G5CountNum"));
            // A click after zero leaves the count at 10000. The board shows the win title with the
            // same score as needed, and the high score is saved.
            Run("click Npc");
            Assert.Equal("10000", Digits("m_setNum"));
            Assert.True(Active("CanvasTarget/ScoreBoardWindow(Clone)/scorePanel/winTitle"));
            Assert.Equal("10000", Digits("m_GetScore/m_scoreGrid"));
            Assert.Equal("10000", Digits("m_needScoreGrid"));
            Assert.Contains("LevelID=\"10004\" HighScore=\"10000\"", Saved("personalGameInfo"));
            // The area-2 endless unlock for 10004 is checked only after the home button.
            Run("click m_winHomeButton");
            Assert.Contains("AreaId=\"2\" LevelID=\"10004\"", Saved("UnlockIllimited"));
        }

        [Fact]
        public void NoHitFailsAndTheBoardRestartsTheLevel()
        {
            StartDoorGame();
            // 14.6 s is the zero-time point of the test above, reached here without a hit, so the
            // board shows the fail title and 00000.
            Run("wait 14.6");
            Assert.True(Active("failTitle"));
            Assert.Equal("00000", Digits("m_GetScore/m_scoreGrid"));
            // Restart closes the board, and 0.2 s later the light is back at its first countdown
            // sprite.
            Run("click m_failRestartButton", "wait 0.2");
            Assert.False(Active("ScoreBoardWindow(Clone)"));
            Assert.Equal("DMJ_3", Sprite("m_LightImg"));
        }
    }
}
