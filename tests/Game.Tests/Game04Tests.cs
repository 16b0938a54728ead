using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 4: hit the NPC whose action matches the button (level 10006, scene Game04).</summary>
    public class Game04Tests : LevelTest
    {
        public Game04Tests()
        {
            // A fixed seed makes the draws of which NPC gets ready and which action it shows
            // repeat, so the counts and positions asserted below hold from run to run.
            UnityEngine.Random.InitState(4);
        }

        /// <summary>Starts the level from its difficulty button: on the star map (area 1 unlocked), or in the endless list.</summary>
        void Start(bool map)
        {
            StartFromButtons(map ? "MapButton(Clone)#5" : "SeleteItem(Clone)/button#4", map);
            Assert.StartsWith("scene Game04", Show());
        }

        /// <summary>What each NPC shows, in the order show lists them: idleAction, ReadyAction, Action1...</summary>
        string[] Npcs() => Regex.Matches(Show(), @"Npc\(Clone\) <g4npc\d_(\w+?)_\d>").Select(m => m.Groups[1].Value).ToArray();

        /// <summary>The first action (1 to 3) an NPC shows, 0 for none.</summary>
        int Shown() => Npcs().Where(n => n.StartsWith("Action")).Select(n => n[6] - '0').FirstOrDefault();

        /// <summary>
        /// Counts exact names only, so a showing NPC ("Action2") never counts as "ReadyAction" or
        /// "idleAction".
        /// </summary>
        int Count(string what) => Npcs().Count(n => n == what);

        /// <summary>The frame (1 or 2) each idle NPC shows, in the order show lists them.</summary>
        string IdleFrames() => string.Concat(Regex.Matches(Show(), @"Npc\(Clone\) <g4npc\d_idleAction_(\d)>").Select(m => m.Groups[1].Value));

        /// <summary>The score, as the star bar shows it (150 fills it).</summary>
        static int Score() => (int)Math.Round(Find<Slider>("m_StarSlider").value * 150);

        /// <summary>Hits what the NPCs show while the score is under upTo, until the result board shows.</summary>
        void Play(int upTo = int.MaxValue)
        {
            // The 600 bound ends a stalled game after at least 60 s of waiting, so the following
            // asserts fail instead of the test hanging. An upTo reached stops play after the hit
            // that crossed it.
            for (int i = 0; i < 600 && !Active("ScoreBoardWindow") && Score() < upTo; i++)
            {
                Run("wait 0.1");
                // The board is checked again because the wait may have ended the game. The 0.6 s
                // lets the hit play out before the next read.
                if (Shown() > 0 && !Active("ScoreBoardWindow")) Run("click ActionButton" + Shown(), "wait 0.6");
            }
        }

        static Vector3 At(string npc, int n) => Engine.FindByName(npc, false, n).transform.localPosition;

        [Fact]
        public void TheLevelSeatsNpcsRoundByRoundAndTheyGetReadyThenShowAnAction()
        {
            Start(true);
            Assert.Equal("0059", Digits("G4GameCountDown"));
            // Round 0 seats row 1 only: three NPCs from x -300 to 300 at y 200. Row 2 stays hidden
            // until round 1.
            Assert.Equal(new Vector3(-300, 200, 0), At("NpcRow1/Npc(Clone)", 1));
            Assert.Equal(new Vector3(300, 200, 0), At("NpcRow1/Npc(Clone)", 3));
            Assert.False(Active("NpcRow2/Npc(Clone)"));
            Assert.Equal(1, Count("ReadyAction"));
            // The ready pose lasts 1.5 s, then the NPC shows an action from 1 to 3.
            Run("wait 1.5");
            Assert.Equal(0, Count("ReadyAction"));
            Assert.InRange(Shown(), 1, 3);

            // With no hits, round 1 seats row 2 at y 0 by about 20.5 s into play, while row 3 is
            // still hidden.
            Run("wait 19");
            Assert.Equal(new Vector3(-300, 0, 0), At("NpcRow2/Npc(Clone)", 1));
            Assert.Equal(new Vector3(300, 0, 0), At("NpcRow2/Npc(Clone)", 3));
            Assert.False(Active("NpcRow3/Npc(Clone)"));
        }

        [Fact]
        public void OnADeviceWithCommaDecimalsTheNpcsKeepTheirTimes()
        {
            WithCommaDecimals(() =>
            {
                Start(true);
                // ready for 1.5 s (g4_GridInfo), then the action shows
                Assert.Equal(1, Count("ReadyAction"));
                Run("wait 1.5");
                Assert.Equal(0, Count("ReadyAction"));
                Assert.InRange(Shown(), 1, 3);
                // an idle NPC changes its frame every 0.2 s (g4_NpcAnim)
                Assert.InRange(Changes(IdleFrames), 4, 10);
            });
        }

        [Fact]
        public void TheMatchingButtonHitsAnotherCostsAndShakesTheScreen()
        {
            Start(true);
            // 1.6 s gets just past the 1.5 s ready pose, so an action is showing.
            Run("wait 1.6");
            int action = Shown();
            Run("click ActionButton" + action);
            Assert.Equal(10, Score());
            Assert.Equal("DJS_Attack" + (action - 1), Find<Image>("Npc(Clone)/EffectPoint(Clone)/m_image").sprite.name);
            // A hit readies the next NPC at once.
            Assert.Equal(1, Count("ReadyAction"));
            Run("wait 0.4");
            Assert.True(Active("Npc(Clone)/EffectPoint(Clone)/Attack" + (action - 1) + "(Clone)"));

            // action % 3 + 1 is always another action in 1..3: 1→2, 2→3, 3→1.
            Run("click ActionButton" + (action % 3 + 1));
            // A wrong button costs 5: 10 → 5.
            Assert.Equal(5, Score());
            // The shake moves G4NpcManager and puts it back at zero within 0.5 s.
            Assert.NotEqual(Vector3.zero, Find<Transform>("G4NpcManager").localPosition);
            Run("wait 0.5");
            Assert.Equal(Vector3.zero, Find<Transform>("G4NpcManager").localPosition);
        }

        [Fact]
        public void AWaveEndsAfterItsHitsAndTheRoundGivesNoMoreAfterItsWaves()
        {
            Start(true);
            // round 0: three waves of two hits, one NPC gets ready at the start of each
            for (int hits = 0; hits < 6; hits++)
            {
                Run("wait 0.1");
                // In round 0 exactly one NPC is ready or showing at any time.
                Assert.Equal(1, Count("ReadyAction") + Npcs().Count(n => n.StartsWith("Action")));
                // Score() + 10 stops Play after exactly one hit.
                Play(Score() + 10);
            }
            // Six hits of 10 each.
            Assert.Equal(60, Score());
            // then nobody gets ready until round 1 seats its NPCs and starts a wave of two
            for (; !Active("NpcRow2/Npc(Clone)"); Run("wait 0.5")) Assert.Equal(3, Count("idleAction"));
            Run("wait 0.1");
            Assert.Equal(2, Count("ReadyAction"));
        }

        [Fact]
        public void AfterAHitWhoseDrawsAllFallOnBusyNpcsTheNextHitStillReadiesOne()
        {
            Start(true);
            for (int hits = 0; hits < 6; hits++)
            {
                Run("wait 0.1");
                Play(Score() + 10);
            }
            // round 1: six NPCs, two of them show their actions
            for (int i = 0; i < 100 && !Active("NpcRow2/Npc(Clone)"); i++) Run("wait 0.1");
            // Each loop is bounded at 10 s so a missing NPC fails an assert instead of hanging.
            for (int i = 0; i < 100 && Npcs().Count(n => n.StartsWith("Action")) < 2; i++) Run("wait 0.1");
            // with this seed the seven draws after the hit all fall on the hit NPC and the other one showing its action
            UnityEngine.Random.InitState(13919);
            Run("click ActionButton" + Shown());
            Assert.Equal(0, Count("ReadyAction"));
            // hitting the other one: its first draw falls on it again, the next ones find an idle NPC
            Run("wait 1", "click ActionButton" + Shown());
            Assert.Equal(1, Count("ReadyAction"));
        }

        [Fact]
        public void ReachingTheTotalScoreWinsAndCountsTheAchievement()
        {
            Start(true);
            Play();
            Assert.True(Active("winTitle"));
            Assert.False(Active("m_adRoot"));
            Assert.Equal("00150", Digits("m_GetScore/m_scoreGrid"));
            // The win comes before the time is up, so the countdown has not reached zero.
            Assert.NotEqual("0000", Digits("G4GameCountDown"));
            Assert.Contains("id=\"4003\" year", Saved("personalAchievementInfo"));
        }

        [Fact]
        public void WhenTheTimeIsUpUnderTheFirstStarTheBoardShowsTheFailure()
        {
            Start(true);
            Run("wait 60");
            Assert.True(Active("failTitle"));
            // The board pauses the game by setting the time scale to zero.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("00000", Digits("m_GetScore/m_scoreGrid"));
        }

        [Fact]
        public void TheAdAfterTheTimeIsUpGivesTenMoreSecondsOfPlay()
        {
            Start(true);
            // Play stops at the first hit reaching 100; the hit below adds 10 more.
            Play(100);
            while (Digits("G4GameCountDown") != "0000") Run("wait 0.1");
            // a hit in the last half second: time is up while that NPC still takes the hit (showing its action)
            Run("wait 0.5", "click ActionButton" + Shown());
            // Every NPC in play except the one being hit.
            int others = Npcs().Count(n => n != "idleAction") - 1;
            Run("wait 0.5");
            Assert.True(Active("m_adRoot"));
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            // The ad gives ten more seconds.
            Assert.Equal("0010", Digits("G4GameCountDown"));
            // play goes on: the hit NPC goes back to idle, every other one in play shows its action
            Run("wait 1.5");
            Assert.Equal(0, Count("ReadyAction"));
            Assert.Equal(others, Npcs().Count(n => n.StartsWith("Action")));
            Play();
            // Over 110 proves hits scored after the ad.
            Assert.True(Score() > 110);
            Assert.True(Active("winTitle"));
            Assert.False(Active("m_adRoot"));
        }

        [Fact]
        public void EndlessModeLosesALifeForEachMistakeAndTheThirdEndsTheGame()
        {
            Start(false);
            // Endless mode has no countdown; mistakes end it.
            Assert.False(Active("G4GameCountDown"));
            Run("wait 1.6");
            int wrong = Shown() % 3 + 1;
            Run("click ActionButton" + wrong);
            // Mistakes can push the score below zero: 0 - 5 = -5.
            Assert.Equal("000-5", Digits("m_scoreGrid"));
            Assert.Contains("Star1 <huangxingxing>\n    Star2 <huangxingxing>\n    Star3 <weidianliang>", Show().Replace("\r", ""));
            Run("click ActionButton" + wrong, "click ActionButton" + wrong);
            Assert.True(Active("m_showAdButton"));
            Run("click m_cancelAdButton");
            Assert.True(Active("IllTitle"));
            // Three mistakes of 5 each: -15.
            Assert.Equal("00-15", Digits("m_GetScore/m_scoreGrid"));
        }
    }
}
