/*
 * Drives the running game through the GameTest helpers to check the star map, the level list,
 * level loading and the endless-mode gate. Each test seeds save files with Save, starts the host,
 * plays click and wait commands with Run, then checks the scene text from Show, object state from
 * Active and save files from Saved. Where a level scene would report results, the tests call the
 * game modules directly and then use GoHome, which reloads scene main so the map reads the new
 * state.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>
        /// A star save for area 0 with two levels: 10005 at three stars and 10003 at the count that
        /// string.Format puts into {0}. With 2 the total is 3 + 2 = 5. With 3 both levels have
        /// three stars, which is the case the cloud test needs.
        /// </summary>
        const string Area0Stars = "<root><clue StarLevelID=\"0\" LevelID=\"10005\" LevelStar=\"3\" /><clue StarLevelID=\"0\" LevelID=\"10003\" LevelStar=\"{0}\" /></root>";

        /// <summary>
        /// Seeds must be saved before this call, because the start reads the save files.
        /// </summary>
        void OpenMap()
        {
            Host.Start();
            Run("click m_openGameBtn", "click m_startBtn");
        }

        /// <summary>What a level scene does on its way home: the map flow keeps Consts.IS_MAPTYPE and goes back to scene main.</summary>
        void GoHome()
        {
            SceneManager.LoadScene("main");
            // The short wait lets the scene load finish and its windows build before the next
            // command or assertion.
            Run("wait 0.1");
        }

        /// <summary>
        /// Counts literal, non-overlapping matches. Regex.Escape stops characters like parentheses
        /// being read as regex syntax; unescaped, "SeleteItem(Clone)" would match only
        /// "SeleteItemClone".
        /// </summary>
        static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;

        [Fact]
        public void StarMapShowsSavedStarsAndUnlocksALockedAreaThroughTheAd()
        {
            // Level 10003 has two stars, so the counter reads 5 and five star images are drawn.
            Save("starMapInfo", string.Format(Area0Stars, 2));
            OpenMap();
            string map = Show();
            Assert.Contains("m_StarNUmberText \"5/45\"", map);
            Assert.Equal(5, Count(map, "<huangxingxing>"));
            Assert.Contains("MapButton(Clone) <map_btn_game03> [button off]", map);
            Assert.True(Active("m_FirstImage"));
            // Dismissing the first-run guide writes FirstGame="1" to the firstGame save.
            Run("click m_MaskButton");
            Assert.Contains("FirstGame=\"1\"", Saved("firstGame"));

            // The locked third button opens nothing. The cloud shows the lock panel because 10003
            // has only two of its three stars.
            Run("click MapButton(Clone)#4", "click Cloud1/m_CloudButton");
            Assert.False(Active("GameInfoWindow"));
            Assert.True(Active("AreaLockPanel"));
            // The four-second wait lets the ad flow finish before the unlock is saved and the
            // cloud is hidden.
            Run("click m_AdButton", "wait 4");
            Assert.Contains("AreaID=\"1\" IsUnLock=\"1\"", Saved("starUnLockInfo"));
            Assert.False(Active("Cloud1"));
            Assert.Contains("MapButton(Clone) <map_btn_game03> [button]", Show());

            Run("click MapWindow/m_CloseButton");
            Assert.False(Active("MapWindow"));
            Assert.True(Active("m_startBtn"));
        }

        [Fact]
        public void CloudOpensTheNextAreaOnlyWhenEveryLevelBeforeItHasThreeStars()
        {
            // Both area-0 levels have three stars, so cloud 1 opens with no lock panel and area 1
            // is saved as unlocked.
            Save("starMapInfo", string.Format(Area0Stars, 3));
            OpenMap();
            Run("click Cloud1/m_CloudButton", "wait 4");
            Assert.False(Active("AreaLockPanel"));
            Assert.False(Active("Cloud1"));
            Assert.Contains("AreaID=\"1\"", Saved("starUnLockInfo"));

            // Area 1's levels have no stars, so cloud 2 still shows the lock panel and nothing is
            // saved for area 2.
            Run("click Cloud2/m_CloudButton");
            Assert.True(Active("AreaLockPanel"));
            Assert.DoesNotContain("AreaID=\"2\"", Saved("starUnLockInfo"));
        }

        [Fact]
        public void LevelListShowsEachLevelAndComingSoonForOneWithoutScene()
        {
            // Without this seed, m_IllimitedBtn opens IllimitedTypeWindow instead of the level
            // list.
            Save("UnlockIllimited", EndlessUnlocked);
            Host.Start();
            // Made after Host.Start so the edit lands in the menu the game has already loaded. It
            // turns level 10007 into the case with no scene.
            GameModuleManager.getInstance().GetModule<GameLevelModule>().getLevelMenu()[10007].sceneName = "";
            Run("click m_openGameBtn", "click m_IllimitedBtn");
            string list = Show();
            Assert.Equal(7, Count(list, "SeleteItem(Clone)"));
            Assert.Contains("difficultImg <difficult_0>", list);
            Assert.Contains("m_BackGround <bg_game07>\n        m_GameIcon <icon_game07>\n        gameName \"打疫苗\"\n        gameInfo \"给宝宝打对疫苗\"", list.Replace("\r", ""));
            Assert.False(Active("vipIcon"));

            // The seventh button is the level whose scene was cleared. It shows LookForwardControl
            // instead of its difficulties, and that control is gone two seconds later.
            Run("click SeleteItem(Clone)/button#7");
            Assert.True(Active("LookForwardControl"));
            Assert.False(Active("GameInfoWindow"));
            Run("wait 2");
            Assert.False(Active("LookForwardControl"));
            Run("click SeleteWindow/closeBtn");
            Assert.False(Active("SeleteWindow"));
        }

        [Fact]
        public void MapAndListLevelsOpenTheirOwnDifficultiesWhichCloseBack()
        {
            Save("UnlockIllimited", EndlessUnlocked);
            OpenMap();
            Run("click MapButton(Clone)#6");
            Assert.True(Active("GameInfoWindow"));
            // The Replace removes carriage returns so the multi-line match does not depend on the
            // line endings of Show.
            Assert.Contains("LevelBtn0\n        numImg <GY_number0>", Show().Replace("\r", ""));
            Run("click m_closeBtn");
            Assert.False(Active("GameInfoWindow"));
            Assert.True(Active("MapWindow"));

            // Same check from the list side: closing the difficulties must return to SeleteWindow,
            // not the map.
            Run("click MapWindow/m_CloseButton", "click m_IllimitedBtn", "click SeleteItem(Clone)/button#3");
            Assert.True(Active("GameInfoWindow/m_levelBtnParent/LevelBtn0/numImg"));
            Run("click m_closeBtn");
            Assert.False(Active("GameInfoWindow"));
            Assert.True(Active("SeleteWindow"));

            // 垃圾分类 shares its LevelType with 高空抛物 but shows and plays only its own row
            Run("click SeleteItem(Clone)/button#6");
            Assert.False(Active("LevelBtn1"));
            Run("click LevelBtn0/button", "wait 2");
            // The scene name and the difficulty read back as area 2, level 10001 show which row
            // was played.
            Assert.Equal("Game06", SceneManager.GetActiveScene().name);
            DifficultInfo row = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();
            Assert.Equal((2, 10001), (row.m_AreaID, row.m_LevelID));
        }

        [Fact]
        public void ADifficultyLoadsItsLevelSceneAndGoingHomeShowsTheSavedStars()
        {
            OpenMap();
            Run("click MapButton(Clone)#6", "click LevelBtn0/button");
            // Just after the click, the loading window is up while main is still the active scene.
            // The level scene takes over only after the wait.
            Assert.True(Active("LoadingWindow"));
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Run("wait 2");
            Assert.Equal("Game01", SceneManager.GetActiveScene().name);
            Assert.Equal(10005, GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo().m_LevelID);

            // the level's part: it wins three stars for its place on the map, then goes home
            StarMapModule stars = GameModuleManager.getInstance().GetModule<StarMapModule>();
            // Caches three stars, then handles area 0, level 10005. That is the level's own
            // reporting, after which the home map counts 3 of 45.
            stars.OnStarMapCache(3);
            stars.OnStarMapHandle(0, 10005);
            GoHome();
            Assert.Equal("main", SceneManager.GetActiveScene().name);
            Assert.Contains("m_StarNUmberText \"3/45\"", Show());
            Assert.Equal(3, Count(Show(), "<huangxingxing>"));
        }

        [Fact]
        public void EndlessModeUnlocksOnceEachLevelItCountsIsFinished()
        {
            Host.Start();
            Run("click m_openGameBtn");
            // The list repeats 10005 and leaves out 10003. With only these reported, the endless
            // button still opens the locked IllimitedTypeWindow.
            foreach (var level in new[] { (0, 10005), (0, 10005), (1, 10002), (1, 10006), (2, 10004), (2, 10001), (2, 10007) })
                GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().OnUnLockLevelHandle(new UnlockLevelOnce(level.Item1, level.Item2));
            GoHome();
            Run("click m_IllimitedBtn");
            Assert.True(Active("IllimitedTypeWindow"));
            Assert.False(Active("SeleteWindow"));

            // Reporting the missing 10003 is what opens the level list next time.
            GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().OnUnLockLevelHandle(new UnlockLevelOnce(0, 10003));
            GoHome();
            Run("click m_IllimitedBtn");
            Assert.True(Active("SeleteWindow"));
        }
    }
}
