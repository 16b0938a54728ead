/*
 * Drives the achievement window through the running game host. Each test seeds or builds progress
 * under the personalAchievementInfo save key, starts the host, opens the window with clicks, and
 * checks what the UI shows and what is saved back. The save text is the state shared between the
 * module and the window. The third test starts the host a second time to check that progress
 * outlives a restart.
 */
using System;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class AchievementTests : GameTest
    {
        /// <summary>
        /// Saved progress in which only achievement 1002 is unlocked. The tests expect it in slot 1
        /// of the first page, while slot 0 stays locked.
        /// </summary>
        const string Unlocked1002 = "<root><clue id=\"1002\" year=\"2026\" month=\"5\" day=\"1\" count=\"1\" isUnlock=\"1\" /></root>";

        void OpenAchievements()
        {
            Run("click m_openGameBtn", "click m_achieveBtn");
        }

        [Fact]
        public void WindowShowsUnlockedItemsByNameLockedOnesAsQuestionMarksPageByPage()
        {
            // The seeded XML has to be in place before Host.Start so the game loads it with its
            // modules.
            Save("personalAchievementInfo", Unlocked1002);
            Host.Start();
            OpenAchievements();
            Assert.Contains("iconImage [button] <CJ_wenhao2>\n          achieveName \"尚未获得\"", Show());
            Assert.Equal("无尽挑战", Find<Text>("AchievementItemGroup0/AchievementItem1/achieveName").text);
            Assert.Equal("cj_1002", Find<Image>("AchievementItemGroup0/AchievementItem1/iconImage").sprite.name);
            // One RightButton click hides the whole first group and shows the next, so paging
            // swaps item groups.
            Run("click RightButton");
            Assert.False(Active("AchievementItemGroup0"));
            Assert.True(Active("AchievementItemGroup1/AchievementItem3"));
            Run("click AchievementWindow/closeButton");
            Assert.False(Active("AchievementWindow"));
            Assert.True(Active("MainWindow/m_achieveBtn"));
        }

        [Fact]
        public void ClickingAnUnlockedItemShowsItsDetailAndSharesIt()
        {
            Save("personalAchievementInfo", Unlocked1002);
            Host.Start();
            OpenAchievements();
            Run("click AchievementItem0/iconImage");
            Assert.False(Active("IntroduceWindow"));
            Run("click AchievementItem1/iconImage");
            string shown = Show();
            Assert.Contains("TitleImage <cj_1002>", shown);
            Assert.Contains("TitleText \"无尽挑战\"", shown);
            Assert.Contains("UnLockDesText \"完成指定关卡即可解锁\"", shown);
            Assert.Contains("dataText \"2026年5月1日\"", shown);
            Assert.Contains("m_shareSinaBtn [button]", shown);

            // Printed collects the output of both clicks, so each share button is checked to
            // report the unlocked item's name.
            string printed = Printed("click m_shareWechatBtn", "click m_shareQQBtn");
            Assert.Contains("share achievement to wechatMoment: 无尽挑战", printed);
            Assert.Contains("share achievement to QQZone: 无尽挑战", printed);

            Run("click IntroduceWindow/closeButton");
            Assert.False(Active("IntroduceWindow"));
            Assert.True(Active("AchievementWindow"));
        }

        [Fact]
        public void ProgressUnlocksAtGameCountWithToastAndIsKeptAfterRestart()
        {
            Host.Start();
            AchievementModule module = GameModuleManager.getInstance().GetModule<AchievementModule>();
            // Nine reports of achievement 1005 leave it one short of its threshold, so the save
            // holds count 9 with isUnlock 0.
            for (int i = 0; i < 9; i++) module.OnAchievementHandle(1005, 1);
            Assert.False(module.CheckAchievementIsUnlock(1005));
            Assert.Contains("count=\"9\" isUnlock=\"0\"", Saved("personalAchievementInfo"));

            module.OnAchievementHandle(1005, 1);
            Assert.Equal("分类达人", Find<Text>("CanvasTarget/ArchMoveWindow(Clone)/m_name").text);
            Assert.Contains("year=\"" + DateTime.Now.Year + "\"", Saved("personalAchievementInfo"));
            Assert.Contains("count=\"10\" isUnlock=\"1\"", Saved("personalAchievementInfo"));
            Run("wait 3");
            Assert.False(Active("ArchMoveWindow(Clone)"));

            // The second start reloads from the save, so the name showing on page two proves the
            // unlock was kept.
            Host.Start();
            OpenAchievements();
            Run("click RightButton");
            Assert.Equal("分类达人", Find<Text>("AchievementItemGroup1/AchievementItem0/achieveName").text);
        }
    }
}
