/*
 * Plays mini-game 1 through clicks and waits, reading state back from the show tree, NPC sprites,
 * the star slider and the save. The constructor seeds Unity's random generator so NPC appearances
 * repeat, and each test enters the level through StartFromButtons. Npc and Sprite find an NPC by
 * the action name inside its current sprite. WaitFor and Play poll with short waits and click real
 * NPCs so the level keeps scoring. Change samples the score every frame to isolate what a single
 * frame changed.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 1: hit the NPCs that do something bad (level 10005, scene Game01).</summary>
    public class Game01Tests : LevelTest
    {
        public Game01Tests()
        {
            // Fixed seed: the asserted positions and timings follow from this draw order, so
            // another seed changes which NPCs show what.
            UnityEngine.Random.InitState(1);
        }

        static string Sprite(string npc) => Engine.FindByName(npc, false).GetComponent<Image>().sprite.name;

        /// <summary>The first NPC showing that action, as a path to click.</summary>
        static string Npc(string action)
        {
            // Scans positions 1 to 5 in order, so the lowest-numbered matching NPC is returned.
            for (int i = 1; i <= 5; i++)
            {
                string npc = "NpcPos" + i + "/NPC(Clone)";
                if (Engine.FindByName(npc, false) != null && Sprite(npc).Contains(action)) return npc;
            }
            return null;
        }

        /// <summary>Waits for an NPC showing that action, hitting the real ones meanwhile when waiting for another.</summary>
        string WaitFor(string action)
        {
            // Polls at most 600 times at 0.1 s, about 60 s of game time. While it waits for
            // another action it clicks real NPCs so they are not left unhit.
            for (int i = 0; i < 600 && Npc(action) == null; i++)
            {
                Run("wait 0.1");
                if (action != "RealAction" && Npc("RealAction") != null) Run("click " + Npc("RealAction") + "/Body");
            }
            // Throws instead of returning null, so a failing test names the action it waited for.
            return Npc(action) ?? throw new Exception("no NPC shows " + action);
        }

        /// <summary>Runs frame by frame until the NPC shows that action; the score change in that frame.</summary>
        int Change(string npc, string action)
        {
            int before = Score();
            // before is refreshed every frame until the sprite shows the action, so only that
            // frame's change is returned. For example, a hit fake NPC turning to hitRealFail
            // yields -5.
            for (int i = 0; i < 300 && !Sprite(npc).Contains(action); i++)
            {
                before = Score();
                Run("wait 0.03");
            }
            return Score() - before;
        }

        /// <summary>The score, as the star bar shows it (300 fills it).</summary>
        static int Score() => (int)Math.Round(Find<Slider>("m_StarSlider").value * 300);

        /// <summary>Hits every real NPC until the result board shows.</summary>
        void Play()
        {
            // At most 400 waits of 0.2 s, 80 s in all, so a level that never ends fails instead of
            // hanging.
            for (int i = 0; i < 400 && !Active("ScoreBoardWindow"); i++)
            {
                Run("wait 0.2");
                string real = Npc("RealAction");
                if (real != null) Run("click " + real + "/Body");
            }
        }

        /// <summary>
        /// Regex.Escape makes the search literal, so characters in the marker text are not read as
        /// regex syntax.
        /// </summary>
        static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;

        [Fact]
        public void LevelFromTheMapShowsNpcsAtTheirPositionsThatTurnRealOrFake()
        {
            StartFromButtons("MapButton(Clone)#6", true);
            Assert.StartsWith("scene Game01", Show());
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Assert.True(Active("NpcPos3/NPC(Clone)/Body"));
            Assert.True(Active("NpcPos3/NPC(Clone)/Head"));
            Assert.False(Active("NpcPos4/NPC(Clone)"));
            WaitFor("RealAction");
            WaitFor("fakeAction");
            Run("wait 20");
            Assert.True(Active("NpcPos5/NPC(Clone)"));
        }

        [Fact]
        public void OnADeviceWithCommaDecimalsTheNpcsAnimateAtTheSamePace()
        {
            // an NPC changes its frame every 0.2 s (playerAni)
            WithCommaDecimals(() =>
            {
                StartFromButtons("MapButton(Clone)#6", true);
                // 4 to 10 sprite changes leaves slack around the 0.2 s pace stated above.
                Assert.InRange(Changes(() => Sprite("NpcPos3/NPC(Clone)")), 4, 10);
            });
        }

        [Fact]
        public void HittingARealNpcScoresMissingItOrHittingAFakeOneCosts()
        {
            StartFromButtons("MapButton(Clone)#6", true);
            string npc = WaitFor("RealAction");
            Run("click " + npc + "/Body");
            Assert.Equal(10, Score());
            Assert.Contains("hitRealSuccess", Sprite(npc));
            Run("click " + WaitFor("RealAction") + "/Head");
            Assert.Equal(20, Score());
            // Clicking an idle NPC scores nothing, so the score stays at 20.
            Run("click " + Npc("idleAction") + "/Body");
            Assert.Equal(20, Score());

            npc = WaitFor("fakeAction");
            Run("click " + npc + "/Body");
            Assert.Contains("hitFakeSuccess", Sprite(npc));
            // A fake NPC that was hit later turns to hitRealFail and costs 5. A real NPC that is
            // left alone costs the same.
            Assert.Equal(-5, Change(npc, "hitRealFail"));
            Assert.Equal(-5, Change(WaitFor("RealAction"), "hitRealFail"));
        }

        [Fact]
        public void WhenTheTimeIsUpTheBoardShowsTheResultAndTheMapKeepsStarsAndHighScore()
        {
            StartFromButtons("MapButton(Clone)#6", true);
            Play();
            int stars = Count(Show(), "m_Star <huangxingxing>");
            if (Active("m_adRoot")) Run("click m_cancelAdButton");
            string board = Show();
            Assert.Contains("winTitle", board);
            Assert.DoesNotContain("failTitle", board);
            Assert.Equal("00100", Digits("m_needScoreGrid"));
            int score = int.Parse(Digits("m_GetScore/m_scoreGrid"));
            // At least one star per 100 points, up to three: a score of 250 needs two.
            Assert.True(stars >= Math.Min(score / 100, 3));

            Run("click m_nextButton", "wait 0.5");
            Assert.Contains("m_StarNUmberText \"" + stars + "/45\"", Show());
            Assert.Contains("LevelID=\"10005\" LevelStar=\"" + stars + "\"", Saved("starMapInfo"));
            Assert.Contains("LevelID=\"10005\" HighScore=\"" + score + "\" FireIcon=\"\" Unlock=\"false\" MaxLevel=\"1\"", Saved("personalGameInfo"));
            Run("click MapButton(Clone)#6");
            Assert.True(Active("LevelBtn0/numImg"));
            Assert.False(Active("LevelBtn1"));
        }

        [Fact]
        public void EndlessModeHasNoTimerAndTheThirdLossEndsTheGame()
        {
            StartFromButtons("SeleteItem(Clone)/button#1", false);
            Assert.False(Active("G4GameCountDown"));
            Assert.Equal(3, Count(Show(), "<huangxingxing>"));
            Run("click " + WaitFor("RealAction") + "/Body");
            Assert.Equal("00010", Digits("m_scoreGrid"));
            // With no clicks, real NPCs go unhit. Each miss costs a life, and the board shows
            // after the third, with all three stars unlit.
            for (int i = 0; i < 100 && !Active("ScoreBoardWindow"); i++) Run("wait 0.5");
            Assert.Equal(3, Count(Show(), "<weidianliang>"));
            Assert.True(Active("m_showAdButton"));
            Run("click m_cancelAdButton");
            Assert.True(Active("IllTitle"));
            // The earlier 10 minus three misses of 5 gives -5, drawn in the grid as 000-5.
            Assert.Equal("000-5", Digits("m_GetScore/m_scoreGrid"));
        }

        [Fact]
        public void TheAdGivesTenMoreSecondsAndPauseRestartAndHomeWork()
        {
            StartFromButtons("MapButton(Clone)#6", true);
            Play();
            Assert.True(Active("m_adRoot"));
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            // The ad restarts the countdown at 10 s. After 9 s the board is still hidden, and it
            // appears within 2 more.
            Assert.Equal("0010", Digits("G4GameCountDown"));
            Run("wait 9");
            Assert.False(Active("ScoreBoardWindow"));
            // the level ends once: one win reported, one board
            Assert.Equal(1, Count(Printed("wait 2"), "event GameWin_Game01"));
            Assert.True(Active("winTitle"));
            Assert.False(Active("m_adRoot"));

            Run("click m_set_Btn", "click m_restart_Btn", "wait 0.1");
            // Restarting from the pause menu must leave the time scale at 1 and the countdown back
            // at 59.
            Assert.Equal(1, Time.timeScale);
            Assert.False(Active("ScoreBoardWindow"));
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Run("click m_set_Btn", "click m_home_Btn", "wait 0.5");
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            // Going home clears the map flag, so the main scene shows its start button.
            Assert.False(Consts.IS_MAPTYPE);
            Assert.True(Active("m_startBtn"));
        }
    }
}
