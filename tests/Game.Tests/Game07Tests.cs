/*
 * Plays level 10007 from the star map or the endless list. Vaccines fly across the screen in
 * groups, and the baby is dragged to catch them. Needles reads the children of VaccineParent, and
 * Falling polls them every 0.03 s for a lone vaccine of one kind coming down. Catch then drags the
 * baby under it and returns the score step of the frame the vaccine vanished in. Score parses the
 * score window's digit images, and WaitForFrame polls the baby's texture name to follow its
 * animation. The seed is fixed so the groups repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini-game 7: move the baby to catch the good vaccines and dodge the bad ones (level 10007, scene Game07).</summary>
    public class Game07Tests : LevelTest
    {
        public Game07Tests()
        {
            // Seed 7 fixes UnityEngine.Random's draws so each test sees the same vaccine groups.
            UnityEngine.Random.InitState(7);
        }

        /// <summary>Opens level 10007 from the star map (its area unlocked) or the endless list and clicks its difficulty button.</summary>
        void Open(bool map)
        {
            // The map flag chooses both the button and which save StartFromButtons writes before
            // starting.
            StartFromButtons(map ? "MapButton(Clone)#3" : "SeleteItem(Clone)/button#7", map);
            Assert.StartsWith("scene Game07", Show());
        }

        static Transform[] Needles() => Engine.FindByName("VaccineParent", false).transform.Cast<Transform>().ToArray();

        /// <summary>
        /// Any name not starting with Good counts as Bad.
        /// </summary>
        static string Kinds(Transform[] needles) => string.Join(" ", needles.Select(n => n.name.StartsWith("Good") ? "Good" : "Bad"));

        static string Places() => string.Join(" ", Needles().Select(n => n.position));

        /// <summary>
        /// Empty when the material has no texture, so StartsWith checks on it never meet null.
        /// </summary>
        static string Frame() => Find<Renderer>("Baby").material.mainTexture?.name ?? "";

        /// <summary>The score as the score window shows it (endless mode; hidden in map mode).</summary>
        static int Score()
        {
            Transform row = Engine.FindByName("GameScoreWindow/m_scoreGrid", true).transform;
            // Each image's last sprite character gives a digit, or '-' otherwise, and a missing
            // sprite counts as 0. Example: images showing 0,0,-,1,5 give "00-15", which becomes
            // "-15" after TrimStart, "15" after Replace and "015" with the prefix. That parses to
            // 15 and is negated to -15.
            string digits = string.Concat(row.Cast<Transform>().Select(t => t.GetComponent<UnityEngine.UI.Image>().sprite?.name ?? "0").Select(n => char.IsDigit(n[n.Length - 1]) ? n[n.Length - 1] : '-'));
            // The "0" prefix makes an all-zero row such as "0000", trimmed to empty, parse as 0.
            return int.Parse("0" + digits.TrimStart('0').Replace("-", "")) * (digits.Contains('-') ? -1 : 1);
        }

        /// <summary>A vaccine of that kind falling from twelve o'clock, with no other vaccine near its line before it.</summary>
        Transform Falling(string kind)
        {
            // Up to 900 polls of 0.03 s, about 27 s of game time, before giving up.
            for (int i = 0; i < 900; i++)
            {
                Transform[] all = Needles();
                // A match is of the kind, between y 1300 and 1700. Every other vaccine is either
                // more than 200 away sideways or more than 150 above it, so none is lower in its
                // column.
                Transform n = all.FirstOrDefault(t => t.name.StartsWith(kind) && t.position.y > 1300 && t.position.y < 1700
                    && all.All(o => o == t || Mathf.Abs(o.position.x - t.position.x) > 200 || o.position.y > t.position.y + 150));
                if (n != null) return n;
                Run("wait 0.03");
            }
            throw new Exception("no " + kind + " falls");
        }

        /// <summary>From below the screen, out of every vaccine's way, drags the baby up under the vaccine, waits till it is caught and drags the baby back down; the score change in the catching frame.</summary>
        int Catch(Transform needle)
        {
            int x = Mathf.RoundToInt(needle.position.x), change = 0;
            // The first drag puts the baby below the screen at the vaccine's x. The second raises
            // it to y 500 in that column.
            Run("drag Baby " + x + " -300", "drag Baby " + x + " 500");
            // Unity's == null is true once the object is destroyed, which ends the loop. change
            // then holds the score step of that last 0.03 s frame, or of the 200th frame if the
            // vaccine is never caught.
            for (int i = 0; i < 200 && needle != null; i++)
            {
                int before = Score();
                Run("wait 0.03");
                change = Score() - before;
            }
            // Lowers the baby out of every path so later vaccines are not caught by chance.
            Run("drag Baby " + x + " -300");
            return change;
        }

        /// <summary>Waits until the baby's animation shows a frame starting with that name.</summary>
        string WaitForFrame(params string[] names)
        {
            // At most 30 polls (0.9 s). Whatever frame shows then is returned, so the caller's
            // assertion reports a wrong frame instead of hanging.
            for (int i = 0; i < 30 && !names.Any(Frame().StartsWith); i++) Run("wait 0.03");
            return Frame();
        }

        /// <summary>A group's needles share out the screen's width: the k-th lies in the k-th of as many equal parts, from 50 on.</summary>
        static void Spread(IEnumerable<float> places, float width)
        {
            float[] at = places.ToArray();
            float part = width / at.Length;
            // Example: two needles over 1080 give parts of 540. The first must lie in 50..590 and
            // the second in 590..1130.
            for (int k = 0; k < at.Length; k++) Assert.InRange(at[k], 50 + k * part, 50 + (k + 1) * part);
        }

        void WaitForBoard()
        {
            // Polls once a second for up to 70 s, longer than a 60 s round.
            for (int i = 0; i < 70 && !Active("ScoreBoardWindow"); i++) Run("wait 1");
        }

        [Fact]
        public void TheLevelShowsTheAnimatedBabyAndVaccineGroupsFlyingInFromTheirDirections()
        {
            Open(true);
            Assert.Equal("0059", Digits("G4GameCountDown"));
            Assert.Equal("Wait_1", WaitForFrame("Wait_1"));
            Assert.Equal("Wait_2", WaitForFrame("Wait_2"));
            // Parks the baby below the screen so no vaccine is caught while the groups are
            // observed.
            Run("drag Baby 540 -300");

            // 十二点方向：一好一坏从上往下；三点方向：好坏好从右往左
            bool down = false, left = false;
            Transform gone = null;
            var seen = new HashSet<Transform>();
            for (int i = 0; i < 900 && !(down && left); i++)
            {
                // Takes only vaccines not seen before, that is a newly spawned group, and measures
                // how each moved over one wait.
                Transform[] group = Needles().Where(seen.Add).ToArray();
                Vector3[] from = group.Select(n => n.position).ToArray();
                Run("wait 0.03");
                if (group.Length == 0) continue;
                // Distinct reduces a group whose members moved alike to a single move, so Single
                // below throws on a group that moved differently.
                var moves = group.Select((n, k) => (Mathf.RoundToInt(n.position.x - from[k].x), Mathf.RoundToInt(n.position.y - from[k].y))).Distinct().ToArray();
                // A move of (0, -10) per frame is a group falling from the top. Any other group
                // must move (-10, 0), from the right.
                if (moves.Single() == (0, -10))
                {
                    down = true;
                    Assert.Equal("Good Bad", Kinds(group));
                    Assert.All(from, p => Assert.True(p.y >= 1900));
                    Spread(from.Select(p => p.x), 1080);
                    // Keeps the first vaccine of the first falling group to check later that it is
                    // destroyed.
                    gone = gone ?? group[0];
                }
                else
                {
                    Assert.Equal((-10, 0), moves.Single());
                    left = true;
                    Assert.Equal("Good Bad Good", Kinds(group));
                    Assert.All(from, p => Assert.True(p.x > 1280 && p.y == 1720));
                    // The sideways group starts right of x 1280, so its x values are spread over
                    // 1920 after subtracting 1280.
                    Spread(from.Select(p => p.x - 1280), 1920);
                }
            }
            Assert.True(down && left);

            // 飞出背景的疫苗被销毁
            Run("wait 7");
            // Passes only once the kept vaccine has been destroyed, since Unity's null check is
            // true for destroyed objects.
            Assert.True(gone == null);
        }

        [Fact]
        public void OnADeviceThatWritesDecimalsWithACommaTheBabyAnimatesAtTheSamePace()
        {
            // de-DE writes 0.5 as 0,5. The baby must still reach Wait_1 and then Wait_2 within the
            // 0.9 s each poll allows.
            WithCommaDecimals(() =>
            {
                Open(true);
                Assert.Equal("Wait_1", WaitForFrame("Wait_1"));
                Assert.Equal("Wait_2", WaitForFrame("Wait_2"));
            });
        }

        [Fact]
        public void CatchingAGoodVaccineScoresABadOneCostsAndStayingAliveScoresToo()
        {
            Open(false);
            Run("drag Baby 540 -300");
            // Up to 90 polls (2.7 s) for the first survival point, then three seconds later the
            // score must be 2.
            for (int i = 0; i < 90 && Score() == 0; i++) Run("wait 0.03");
            Assert.Equal(1, Score());
            Run("wait 3");
            Assert.Equal(2, Score());

            // A good vaccine adds 10 in its catching frame and a bad one takes 3. After each catch
            // the test waits for the matching animation before the next step.
            Assert.Equal(10, Catch(Falling("GoodVaccine")));
            Assert.StartsWith("Happy_", WaitForFrame("Happy_"));
            Assert.Equal(-3, Catch(Falling("BadVaccine")));
            // Splitting on '_' keeps the prefix, which must be one of the three sick animations.
            Assert.Contains(WaitForFrame("Cry_", "Fever_", "Vomiting_").Split('_')[0], new[] { "Cry", "Fever", "Vomiting" });
            Assert.StartsWith("Wait_", WaitForFrame("Wait_"));
        }

        [Fact]
        public void WhenTimeIsUpPlayStopsAndTheBoardShowsTheScoreAndTheAdResumesPlay()
        {
            Open(true);
            Run("drag Baby 540 -300");
            // Two good vaccines caught in map mode, where the score window is hidden, so only the
            // board shows the result.
            Catch(Falling("GoodVaccine"));
            Catch(Falling("GoodVaccine"));
            WaitForBoard();
            // 20 + 每2秒1分 = 49 或 50：过了第二颗星、没到目标 60，看广告可以继续
            Assert.True(Active("m_adRoot"));
            Assert.False(Active("scorePanel"));
            // The scene dump does not change over 5 s while the ad offer is up, so play has
            // stopped.
            string before = Show();
            Run("wait 5");
            Assert.Equal(before, Show());

            // 看完广告：时间重来，疫苗接着飞，到点直接出分数：49/50 + 29/30 过了目标
            Run("click m_showAdButton");
            Assert.False(Active("ScoreBoardWindow"));
            // Reads 0100 right after the click, unlike the 0059 seen after the opening wait.
            Assert.Equal("0100", Digits("G4GameCountDown"));
            // Positions taken five seconds apart differ, so vaccines keep flying after the ad.
            string places = Places();
            Run("wait 5");
            Assert.NotEqual(places, Places());
            WaitForBoard();
            Assert.True(Active("winTitle"));
            Assert.False(Active("m_adRoot"));
            Assert.Equal("00060", Digits("m_needScoreGrid"));
            int score = int.Parse(Digits("m_GetScore/m_scoreGrid"));
            Assert.InRange(score, 78, 80);
            Run("click m_winHomeButton");
            // The saved high score must be exactly the score read off the board.
            Assert.Contains("LevelID=\"10007\" HighScore=\"" + score + "\"", Saved("personalGameInfo"));
            Assert.Contains("AreaId=\"2\" LevelID=\"10007\"", Saved("UnlockIllimited"));
        }

        [Fact]
        public void BelowTheSecondStarTheBoardShowsTheFailureWithoutAnAd()
        {
            Open(true);
            Run("drag Baby 540 -300");
            // With no catch only survival points count, 29 or 30, so no ad is offered and the fail
            // title shows against the 60 target.
            WaitForBoard();
            Assert.False(Active("m_adRoot"));
            Assert.True(Active("failTitle"));
            Assert.InRange(int.Parse(Digits("m_GetScore/m_scoreGrid")), 29, 30);
            Assert.Equal("00060", Digits("m_needScoreGrid"));
        }
    }
}
