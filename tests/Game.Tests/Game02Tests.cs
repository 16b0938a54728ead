/*
 * Plays mini-game 2 by reading the garbage layer's children and dragging type buttons onto slots.
 * It then checks the score on DropGameManager, the remaining counter, the windows and the result
 * board. Slot maps a garbage's x position to a slot, Type reads the garbage's own type, and Sort
 * drags only when the slot's type differs, so Play can call it on every tick. Change samples the
 * score each frame until a condition holds, isolating what one event did. The constructor seeds
 * Unity's random generator so drops repeat.
 */
using System;
using System.Linq;
using DropGame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 2: garbage dropped from windows, sorted into slots (level 10003, scene Game02).</summary>
    public class Game02Tests : LevelTest
    {
        public Game02Tests()
        {
            UnityEngine.Random.InitState(2);
        }

        /// <summary>From the map (or, endless, from the level list) to the level's first difficulty, as a user does.</summary>
        void Start(bool map)
        {
            StartFromButtons(map ? "MapButton(Clone)#7" : "SeleteItem(Clone)/button#2", map);
            Assert.StartsWith("scene Game02", Show());
        }

        /// <summary>
        /// The g check drops destroyed objects, because Unity's bool conversion is false for them.
        /// Only active children are kept.
        /// </summary>
        static GameObject[] Garbage() => Engine.FindByName("GarbageLayer", false).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g && g.activeSelf).ToArray();

        /// <summary>
        /// Slots sit 200 apart starting at x -300. For x 100: (100+300)/200 = 2, plus 1 gives
        /// Slot3.
        /// </summary>
        static G6Grid Slot(GameObject garbage) => Find<G6Grid>("Slot" + (int)(Math.Round((garbage.transform.position.x + 300) / 200) + 1));

        static GarbageType Type(GameObject g) => g.GetComponent<G6Grid>().GetGarbageType();

        /// <summary>The next garbage still above the slots.</summary>
        GameObject Next()
        {
            // Waits up to 10 s for garbage above y 200, which is not yet near the slots. First
            // throws if none comes.
            for (int i = 0; i < 100 && !Garbage().Any(g => g.transform.position.y > 200); i++) Run("wait 0.1");
            return Garbage().First(g => g.transform.position.y > 200);
        }

        /// <summary>Gives the garbage's slot that type, dragging the type's button onto it.</summary>
        void Sort(GameObject garbage, GarbageType type)
        {
            // Skips the drag when the slot already has that type, so repeated calls do nothing.
            // The drop point is the slot's x at y -300.
            if (Slot(garbage).GetGarbageType() != type) Run("drag " + type + "Button " + Slot(garbage).transform.position.x + " -300");
        }

        /// <summary>Runs frame by frame until the condition holds; the score change in that frame.</summary>
        int Change(Func<bool> until)
        {
            int before = Score();
            while (!until())
            {
                // before follows the score every frame, so only the change in the frame where
                // until turns true is returned.
                before = Score();
                Run("wait 0.03");
            }
            return Score() - before;
        }

        static int Score() => Find<DropGameManager>("DropGameManager").m_GameScore;

        /// <summary>
        /// The NPC within 20 units in x is taken as the one that dropped this garbage.
        /// </summary>
        static NpcItem Npc(GameObject garbage) => UnityEngine.Object.FindObjectsOfType<NpcItem>().First(n => Math.Abs(n.transform.position.x - garbage.transform.position.x) < 20);

        int Count(string what) => Show().Split('\n').Count(l => l.Contains(what));

        /// <summary>
        /// Joins the last character of each active digit sprite's name, giving the counter as text
        /// such as 20.
        /// </summary>
        static string Remain() => string.Concat(Find<NumTool>("m_remainNum").m_numList.Where(i => i.gameObject.activeSelf).Select(i => i.sprite.name.Last()));

        /// <summary>Sorts each garbage into its slot while the score is under upTo, until the result board shows.</summary>
        void Play(int upTo)
        {
            for (int i = 0; i < 1000 && !Active("ScoreBoardWindow"); i++)
            {
                foreach (GameObject g in Garbage().Where(g => g.transform.position.y > 0))
                    if (Score() < upTo && !Active("ScoreBoardWindow")) Sort(g, Type(g));
                Run("wait 0.1");
            }
        }

        [Fact]
        public void WindowsOpenOneAfterAnotherAndDropGarbageThatFalls()
        {
            Start(true);
            Assert.Equal(3, Count("m_windowImage <window_close>"));
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Assert.Equal("20", Remain());
            GameObject garbage = Next();
            Run("wait 2");
            // After 2 s the garbage is more than 100 below the point its NPC drops from.
            Assert.True(garbage.transform.position.y < Npc(garbage).m_garbageTrans.position.y - 100);
            Assert.True(Count("m_windowImage <window_open>") >= 2);
        }

        [Fact]
        public void AGarbageButtonDraggedOntoASlotGivesTheSlotItsType()
        {
            Start(true);
            Run("drag DryButton -300 -300");
            Assert.Contains("Slot1 <box_Dry>", Show());
            Assert.Equal(GarbageType.Dry, Find<G6Grid>("Slot1").GetGarbageType());
            // A second drag onto Slot1 replaces Dry with Wet, and the drag to x 0 must leave no
            // slot Harmful.
            Run("drag WetButton -300 -300", "drag HarmfulButton 0 -300");
            Assert.Contains("Slot1 <box_Wet>", Show());
            Assert.DoesNotContain("box_Harmful", Show());
        }

        [Fact]
        public void ARightSlotScoresAWrongOneAndTheFloorCostAndTheCounterGoesDown()
        {
            Start(true);
            GameObject garbage = Next();
            G6Grid slot = Slot(garbage);
            Sort(garbage, Type(garbage));
            // A right slot gives 10 once the garbage is gone. The counter drops to 19 and the
            // slot's type goes back to none.
            Assert.Equal(10, Change(() => !garbage));
            Assert.Equal("19", Remain());
            Assert.Equal(GarbageType.none, slot.GetGarbageType());

            garbage = Next();
            // Picks a type that differs from the garbage's: Wet for Dry, otherwise Dry.
            Sort(garbage, Type(garbage) == GarbageType.Dry ? GarbageType.Wet : GarbageType.Dry);
            Assert.Equal(-5, Change(() => !garbage));
            Assert.Equal("18", Remain());

            garbage = Next();
            NpcItem npc = Npc(garbage);
            Assert.Equal(GarbageType.none, Slot(garbage).GetGarbageType());
            // Unsorted garbage costs nothing when it vanishes. The 5 is lost when its window
            // closes afterwards, and the counter stays at 18.
            Assert.Equal(0, Change(() => !garbage));
            Assert.Equal(-5, Change(() => npc.m_windowImage.sprite.name == "window_close"));
            Assert.Equal("18", Remain());
        }

        [Fact]
        public void WhenTheTimeIsUpSpawningStopsTheBoardShowsTheScoreAndTheAdGivesTenMoreSeconds()
        {
            Start(true);
            // Stops scoring at 250 so the level runs to its time limit instead of ending on the
            // 300 total.
            Play(250);
            Assert.Equal("0000", Digits("G4GameCountDown"));
            Assert.True(Active("m_adRoot"));
            string frozen = Show();
            Run("wait 3");
            // While the board shows, nothing moves: the show tree is unchanged after 3 s.
            Assert.Equal(frozen, Show());
            GameObject garbage = Garbage()[0];
            float y = garbage.transform.position.y;

            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            Assert.Equal("0010", Digits("G4GameCountDown"));
            Run("wait 9");
            Assert.False(Active("ScoreBoardWindow"));
            // During the extra time the garbage either vanished or fell further.
            Assert.True(!garbage || garbage.transform.position.y < y);
            Run("wait 2");
            Assert.True(Active("winTitle"));
            Assert.False(Active("m_adRoot"));
            Assert.Equal(Score().ToString("00000"), Digits("m_GetScore/m_scoreGrid"));
        }

        [Fact]
        public void ReachingTheTotalScoreEndsTheLevelAtOnceAsAWin()
        {
            Start(true);
            Play(300);
            Assert.Equal(300, Score());
            Assert.NotEqual("0000", Digits("G4GameCountDown"));
            Assert.True(Active("winTitle"));
        }

        [Fact]
        public void EndlessModeEndsOnTheThirdLossAndTheAdGivesOneMoreLife()
        {
            Start(false);
            Assert.False(Active("G4GameCountDown"));
            for (int i = 0; i < 100 && !Active("ScoreBoardWindow"); i++) Run("wait 0.5");
            Assert.Equal(3, Count("<weidianliang>"));
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            for (int i = 0; i < 100 && !Active("ScoreBoardWindow"); i++) Run("wait 0.5");
            Run("click m_cancelAdButton");
            Assert.True(Active("IllTitle"));
            // Four losses of 5 each, three before the ad and one with the extra life, give -20.
            Assert.Equal("00-20", Digits("m_GetScore/m_scoreGrid"));
        }
    }
}
