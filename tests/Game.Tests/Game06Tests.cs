/*
 * Plays level 10001 from its map button with a fixed random seed, moving the garbage piece onto
 * bin lids by dragging it to their world positions. RightLid asks the piece's G6Grid for its type
 * and WrongLid picks the other lid, so each drop's outcome is known beforehand. Score turns the
 * star slider back into points, and Piece and Name tell whether a new piece was dealt. The tests
 * check scoring, the shake on a wrong bin, that every table entry appears and the board at
 * time-up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 6: sort the garbage into the right bin (level 10001, scene Game06).</summary>
    public class Game06Tests : LevelTest
    {
        public Game06Tests()
        {
            // Fixes the seed of UnityEngine.Random before each test so its draws repeat from run
            // to run.
            UnityEngine.Random.InitState(6);
        }

        /// <summary>From its spot on the map, area 3 unlocked.</summary>
        void StartGame06()
        {
            // Uses the default 1.2 s wait after the difficulty button.
            StartFromButtons("MapButton(Clone)#2", true);
        }

        static string Name() => Find<Text>("m_GarbageName").text;

        /// <summary>The lid of the bin the piece belongs in, and another one.</summary>
        static string RightLid() => Find<G6Grid>("m_GarbageImage").GetGarbageType() + "Lid";
        /// <summary>
        /// Picks only between DryLid and WetLid: any type other than Dry gets DryLid as the wrong
        /// lid.
        /// </summary>
        static string WrongLid() => RightLid() == "DryLid" ? "WetLid" : "DryLid";

        void Drop(string lid)
        {
            Vector3 p = Engine.FindByName(lid, false).transform.position;
            // Invariant formatting keeps a dot as the decimal separator whatever the current
            // culture is.
            Run(FormattableString.Invariant($"drag m_GarbageImage {p.x} {p.y}"));
        }

        /// <summary>The score, as the star bar shows it (50 fills it).</summary>
        static int Score() => (int)Math.Round(Find<Slider>("m_StarSlider").value * 50);

        /// <summary>
        /// Local position, compared with the start to see the piece return after a drop.
        /// </summary>
        static Vector3 Piece() => Find<Transform>("m_GarbageImage").localPosition;

        [Fact]
        public void TheLevelStartsFromItsDifficultyButtonWithOnePieceAndItsName()
        {
            StartGame06();
            string scene = Show();
            Assert.StartsWith("scene Game06", scene);
            Assert.Equal("0059", Digits("G4GameCountDown"));
            // Captures the piece's sprite name from the angle brackets and the name text from the
            // next line of the scene dump. The XML table must pair exactly these two.
            Match piece = Regex.Match(scene, "m_GarbageImage <(\\w+)>.*\\n *m_GarbageName \"(\\w+)\"");
            Assert.True(piece.Success);
            // Only one piece is on screen at a time.
            Assert.Single(Regex.Matches(scene, "m_GarbageImage"));
            string table = File.ReadAllText(Path.Combine(Resources.Root, "txt/G6Garbage.xml"));
            Assert.Contains("GarbageName=\"" + piece.Groups[2].Value + "\" GarbagePath=\"" + piece.Groups[1].Value + "\"", table);
        }

        [Fact]
        public void TheRightLidScoresAnotherLidCostsAndShakesElsewhereBringsThePieceBack()
        {
            StartGame06();
            Vector3 start = Piece();
            string name = Name();
            Drop(RightLid());
            // A right drop gives 10 points (slider 0.2 of 50), a new name and the piece back at
            // its start.
            Assert.Equal(10, Score());
            Assert.NotEqual(name, Name());
            Assert.Equal(start, Piece());

            Drop(WrongLid());
            // The wrong lid takes 3 off, from 10 to 7, and moves the Canvas away from zero. The
            // Canvas is back at zero after 0.5 s.
            Assert.Equal(7, Score());
            Assert.NotEqual(Vector3.zero, Find<Transform>("Canvas").localPosition);
            Run("wait 0.5");
            Assert.Equal(Vector3.zero, Find<Transform>("Canvas").localPosition);

            name = Name();
            // A drop at 0,0 hits no lid, so score, name and position all stay.
            Run("drag m_GarbageImage 0 0");
            Assert.Equal(7, Score());
            Assert.Equal(name, Name());
            Assert.Equal(start, Piece());
        }

        [Fact]
        public void EveryPieceOfTheTableComesUpInTurn()
        {
            StartGame06();
            HashSet<string> names = new HashSet<string> { Name() };
            // Twenty right drops under the fixed seed must bring up every name. The set drops
            // repeats, so only which names appeared is compared.
            for (int i = 0; i < 20; i++)
            {
                Drop(RightLid());
                names.Add(Name());
            }
            string table = File.ReadAllText(Path.Combine(Resources.Root, "txt/G6Garbage.xml"));
            Assert.Equal(Regex.Matches(table, "GarbageName=\"(\\w+)\"").Select(m => m.Groups[1].Value).OrderBy(n => n), names.OrderBy(n => n));
        }

        [Fact]
        public void WhenTheTimeIsUpTheBoardShowsTheScoreAndTheAdResumesPlay()
        {
            StartGame06();
            // Four right drops give 40, short of the 50 target but with two stars showing that
            // sprite, so the board offers the ad instead of the result.
            for (int i = 0; i < 4; i++) Drop(RightLid());
            Run("wait 60");
            Assert.True(Active("m_adRoot"));
            Assert.Equal(2, Regex.Matches(Show(), "m_Star <huangxingxing>").Count);

            // The ad closes the board and restarts the timer at 0059 with the score kept. One more
            // right drop reaches exactly 50, the target, and brings the win title.
            Run("click m_showAdButton", "wait 1");
            Assert.False(Active("ScoreBoardWindow"));
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Drop(RightLid());
            Run("wait 60");
            Assert.True(Active("winTitle"));
            Assert.Equal("00050", Digits("m_needScoreGrid"));
            Assert.Equal("00050", Digits("m_GetScore/m_scoreGrid"));
            Run("click m_winHomeButton");
            // After home: three stars for the level in star area 2, high score 50, and the endless
            // unlock in area 2.
            Assert.Contains("StarLevelID=\"2\" LevelID=\"10001\" LevelStar=\"3\"", Saved("starMapInfo"));
            Assert.Contains("LevelID=\"10001\" HighScore=\"50\"", Saved("personalGameInfo"));
            Assert.Contains("AreaId=\"2\" LevelID=\"10001\"", Saved("UnlockIllimited"));
        }

        [Fact]
        public void BelowTheTargetTheBoardShowsFailureAndRestartDealsANewPiece()
        {
            StartGame06();
            // Without a drop the score stays 0, too low for the ad, so the fail title comes
            // straight up.
            Run("wait 60");
            Assert.True(Active("failTitle"));
            Assert.False(Active("m_adRoot"));
            Assert.Equal("00000", Digits("m_GetScore/m_scoreGrid"));

            // Restart closes the board, and within 0.1 s a piece with a name is dealt again.
            Run("click m_failRestartButton", "wait 0.1");
            Assert.False(Active("ScoreBoardWindow"));
            Assert.NotEqual("", Name());
        }
    }
}
