/*
 * Plays mini-game 3 by reading the shown arrow keys from their sprite names and clicking the
 * matching buttons. It then checks the car, the player sprite, the score and the board. Keys turns
 * each key sprite into a button name, and Wrong picks a different button. PlayGroup presses a
 * whole group, then waits until the next group shows unlit keys. Car returns the first active
 * child of RefreshCar. The constructor seeds Unity's random generator so key groups repeat.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 3: press the arrow keys in the shown order to wreck the car (level 10002, scene Game03).</summary>
    public class Game03Tests : LevelTest
    {
        public Game03Tests()
        {
            UnityEngine.Random.InitState(3);
        }

        /// <summary>Starts the level from its difficulty button: on the map (area 1 unlocked) or in the endless list.</summary>
        void StartCar(bool map)
        {
            StartFromButtons(map ? "MapButton(Clone)#4" : "SeleteItem(Clone)/button#3", map);
            // The half-second wait lets the first key group and the car appear before the tests
            // read them.
            Run("wait 0.5");
        }

        static string Sprite(string name) => Find<Image>(name).sprite.name;

        /// <summary>The shown group of keys, as the buttons to press.</summary>
        static List<string> Keys()
        {
            var keys = new List<string>();
            // Stops at the first inactive key, up to 8. The third underscore-separated part of a
            // sprite name such as WZ_jiantou_up names the button, giving m_upButton.
            for (int i = 1; i <= 8 && Active("KeyShow/Key" + i); i++) keys.Add("m_" + Sprite("KeyShow/Key" + i).Split('_')[2] + "Button");
            return keys;
        }

        /// <summary>
        /// Always returns a different button: up maps to left, and anything else maps to up.
        /// </summary>
        static string Wrong(string button) => button == "m_upButton" ? "m_leftButton" : "m_upButton";

        /// <summary>The car that is there, or null.</summary>
        static Transform Car()
        {
            // Only the first active car counts. Null means the wrecked car is gone and no new one
            // has come yet.
            foreach (Transform car in Find<Transform>("RefreshCar"))
                if (car.gameObject.activeSelf) return car;
            return null;
        }

        /// <summary>The score, as the star bar shows it (300 fills it).</summary>
        static int Score() => (int)Math.Round(Find<Slider>("m_StarSlider").value * 300);

        static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;

        /// <summary>Presses the group's keys in order and waits for the next group.</summary>
        void PlayGroup()
        {
            foreach (string key in Keys()) Run("click " + key);
            // The next group is ready when Key1 shows an unlit WZ_ sprite again, since pressed
            // keys switch to S_ sprites. Gives up after about 3 s.
            for (int i = 0; i < 30 && !(Active("KeyShow/Key1") && Sprite("KeyShow/Key1").StartsWith("WZ_")); i++) Run("wait 0.1");
        }

        [Fact]
        public void TheDifficultyButtonStartsTheLevelWithAGroupOfArrowKeysAndACar()
        {
            StartCar(true);
            Assert.StartsWith("scene Game03", Show());
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Assert.Equal(3, Keys().Count);
            Assert.Matches("^WZ_jiantou_(up|left|right)$", Sprite("KeyShow/Key1"));
            Assert.True(Active("m_upButton") && Active("m_leftButton") && Active("m_rightButton"));
            Assert.Matches("^Car[0-2]$", Car().name);
            Assert.Equal("WZ_chea1(1)", Car().GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void OnADeviceWithCommaDecimalsThePlayerAnimatesAtTheSamePace()
        {
            // the player changes its frame every 0.1 s (g3_CarAni)
            WithCommaDecimals(() =>
            {
                StartCar(true);
                // 6 to 10 sprite changes leaves slack around the 0.1 s pace stated above.
                Assert.InRange(Changes(() => Sprite("CarStage/Player")), 6, 10);
            });
        }

        [Fact]
        public void RightButtonsLightTheKeysAndShakeTheCarAWrongOneRestartsTheGroupAndCostsALife()
        {
            StartCar(false);
            List<string> keys = Keys();
            Vector3 carAt = Car().localPosition;
            Run("click " + keys[0]);
            Assert.StartsWith("S_jiantou_", Sprite("KeyShow/Key1"));
            // A right press moves the car off its place, and within 0.2 s it is back.
            Assert.True(carAt != Car().localPosition);
            Run("wait 0.2");
            Assert.True(carAt == Car().localPosition);

            // A wrong second press sets Key1 back to unlit, costs 10 (score -10) and takes one
            // life.
            Run("click " + Wrong(keys[1]));
            Assert.StartsWith("WZ_jiantou_", Sprite("KeyShow/Key1"));
            Assert.Equal("00-10", Digits("m_scoreGrid"));
            Assert.Equal(1, Count(Show(), "Star3 <weidianliang>"));

            // quick taps build a combo: from the third tap on the player adds a combo attack
            Run("wait 0.6");
            // Replaying the whole group brings the score from -10 to 10, with two combo hit
            // effects on screen.
            foreach (string key in keys) Run("click " + key);
            Assert.Equal("00010", Digits("m_scoreGrid"));
            Assert.Equal(2, Count(Show(), "E_S_4_hit"));
        }

        [Fact]
        public void ThreeGroupsDamageTheCarThenTheBigAttackWrecksItAndANewCarComes()
        {
            StartCar(true);
            PlayGroup();
            // Each finished group damages the car one stage, from chea1 to chea2 to chea3, and the
            // next group has one more key.
            Assert.Equal("WZ_chea2(1)", Car().GetComponent<Image>().sprite.name);
            Assert.Equal(4, Keys().Count);
            PlayGroup();
            Assert.Equal("WZ_chea3(1)", Car().GetComponent<Image>().sprite.name);
            Assert.Equal(5, Keys().Count);

            foreach (string key in Keys()) Run("click " + key);
            Run("wait 0.2");
            // The third group on a car ends in the big attack, and 1.1 s later the car is gone.
            Assert.StartsWith("car_bigActack", Sprite("CarStage/Player"));
            Run("wait 1.1");
            Assert.Null(Car());
            PlayGroup();
            // The new car starts undamaged, with a three-key group again, and the wreck is
            // recorded as achievement 2005.
            Assert.Equal("WZ_chea1(1)", Car().GetComponent<Image>().sprite.name);
            Assert.Equal(3, Keys().Count);
            Assert.Contains("id=\"2005\" year", Saved("personalAchievementInfo"));
            // the big attack's hit effects go back to the pool too
            Run("wait 1.5");
            Assert.Equal(0, Count(Show(), "E_S_4_hit"));
        }

        [Fact]
        public void WhenTheTimeRunsOutTheBoardShowsTheScoreAndTheAdGivesTenMoreSeconds()
        {
            StartCar(true);
            // Plays groups until the score reaches 200, then idles until time runs out.
            for (int i = 0; i < 20 && Score() < 200; i++) PlayGroup();
            for (int i = 0; i < 70 && !Active("ScoreBoardWindow"); i++) Run("wait 1");
            Assert.True(Active("m_adRoot"));
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            Assert.Equal("0010", Digits("G4GameCountDown"));
            PlayGroup();
            // The extra seconds still accept presses: one more group brings the score to 220.
            Assert.Equal(220, Score());
            Run("wait 10");
            Assert.True(Active("winTitle"));
            Assert.Equal("00220", Digits("m_GetScore/m_scoreGrid"));
            Assert.Equal("00100", Digits("m_needScoreGrid"));
        }

        [Fact]
        public void ReachingTheTotalScoreEndsTheLevelAtOnce()
        {
            StartCar(true);
            // Up to 30 groups. The board shows as soon as the total of 300 is reached, with all
            // three stars.
            for (int i = 0; i < 30 && !Active("ScoreBoardWindow"); i++) PlayGroup();
            Assert.Equal(300, Score());
            Assert.True(Active("winTitle"));
            Assert.Equal("00300", Digits("m_GetScore/m_scoreGrid"));
            Assert.Equal(3, Count(Show(), "m_Star <huangxingxing>"));
        }

        [Fact]
        public void InEndlessModeTheThirdMistakeEndsTheGameAndTheAdGivesALifeBack()
        {
            StartCar(false);
            string wrong = Wrong(Keys()[0]);
            // Three wrong presses on the first key use up all three lives and bring up the ad
            // prompt.
            Run("click " + wrong, "click " + wrong, "click " + wrong);
            Assert.True(Active("m_adRoot"));
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            // The ad gives back one life, shown as one lit star.
            Assert.Equal(1, Count(Show(), "<huangxingxing>"));
            Run("click " + wrong, "click m_cancelAdButton");
            Assert.True(Active("IllTitle"));
            // Four mistakes at 10 each give -40.
            Assert.Equal("00-40", Digits("m_GetScore/m_scoreGrid"));
        }
    }
}
