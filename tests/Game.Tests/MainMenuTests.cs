/*
 * Starts the game with Host.Start and clicks through the first screens: the splash images, the
 * title panels, the main menu's map, achievement and settings windows, endless mode and sign-up.
 * The base class gives each test a fresh save folder and resets the game's static flags, so every
 * test begins as a first launch. A test calls Host.Start again after setting a flag or writing a
 * save to check what a later launch shows. Sound toggles and the account are checked both on
 * screen and in the saved XML.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests : GameTest
    {
        [Fact]
        public void SplashFadesThroughItsImagesThenTheTitleClosesOntoTheMainMenu()
        {
            // The splash shows its first image at 4 s and its second at 9 s. By 17 s the main
            // menu's start button is up and the login window is gone.
            Host.Start();
            Run("wait 4");
            Assert.Contains("m_OpenView <OpenView_01>", Show());
            Run("wait 5");
            Assert.Contains("m_OpenView <OpenView_02>", Show());
            Run("wait 8");
            Assert.False(Active("LoginWindow"));
            Assert.True(Active("MainWindow/m_startBtn"));

            // With IS_GAME set, a new start shows no login window at once, without any wait.
            Consts.IS_GAME = true;
            Host.Start();
            Assert.False(Active("LoginWindow"));
        }

        [Fact]
        public void TitleButtonsOpenAndCloseTheirPanelsAndTheSoundTogglesAreKept()
        {
            Host.Start();
            // Each tuple holds an opening button, its panel and its close button. The loop checks
            // that each panel opens and then closes.
            foreach (var panel in new[] { ("m_setBtn", "m_setGameobject", "m_closeSetBtn"), ("m_rankBtn", "m_rankGameobject", "m_rankCloseBtn"), ("m_achievenmentBtn", "m_achievementGameobject", "m_achievementCloseBtn") })
            {
                Run("click " + panel.Item1);
                Assert.True(Active(panel.Item2));
                if (panel.Item1 == "m_setBtn")
                {
                    // Both toggles off: background volume 0, the toggle knob at x 287 and both
                    // saved as 0. Turning background back on moves the knob to 9.
                    Run("click m_openOrBgSound", "click m_openOrEffectSound");
                    Assert.Equal(0, SoundManager.Instance().GetBGSoundVolunme);
                    Assert.Equal(287, Find<RectTransform>("m_openOrBgSound").anchoredPosition.x);
                    Assert.Contains("Effect=\"0\" Bg=\"0\"", Saved("soundData"));
                    Run("click m_openOrBgSound");
                    Assert.Equal(9, Find<RectTransform>("m_openOrBgSound").anchoredPosition.x);
                }
                Run("click " + panel.Item3);
                Assert.False(Active(panel.Item2));
            }
            Run("click m_openGameBtn");
            Assert.False(Active("LoginWindow"));
        }

        [Fact]
        public void MainMenuOpensMapAchievementsAndSettings()
        {
            Host.Start();
            Run("click m_openGameBtn", "click m_startBtn");
            // The start button sets map mode.
            Assert.True(Consts.IS_MAPTYPE);
            Assert.True(Active("MapWindow"));
            Run("click MapWindow/m_CloseButton", "click m_achieveBtn");
            Assert.True(Active("AchievementWindow"));
            Run("click AchievementWindow/closeButton", "click m_mainSetBtn");
            Assert.True(Active("MainSetWindow"));
            // This button sets effect volume to 0 and swaps its sprite.
            Run("click m_sourceController/m_btn");
            Assert.Equal(0, SoundManager.Instance().GetEffectSoundVolume);
            Assert.Contains("m_btn [button] <yinliang_guan>", Show());
            Run("click MainSetWindow/m_closeBtn");
            Assert.False(Active("MainSetWindow"));
            // The login button is absent after settings close.
            Assert.False(Active("m_loginQQButton"));
        }

        [Fact]
        public void EndlessModeOpensThePopupUntilUnlockedThenTheLevelList()
        {
            Host.Start();
            // Without an endless unlock save, the endless button opens the popup instead of the
            // list.
            Run("click m_openGameBtn", "click m_IllimitedBtn");
            Assert.True(Active("IllimitedTypeWindow"));
            Run("click IllimitedTypeWindow/m_CloseButton");
            Assert.False(Active("IllimitedTypeWindow"));

            // With every level's unlock saved and a new start, the same clicks clear map mode and
            // open the list.
            Save("UnlockIllimited", EndlessUnlocked);
            Host.Start();
            Run("click m_openGameBtn", "click m_IllimitedBtn");
            Assert.False(Consts.IS_MAPTYPE);
            Assert.True(Active("SeleteWindow"));
        }

        [Fact]
        public void SignUpChecksTheAccountThenSavesItAndTheChosenHeadIcon()
        {
            Host.Start();
            Assert.True(Active("SignUpWindow"));
            // A three-letter account is refused with the length tip.
            Run("type m_accountInput abc", "click m_joinInButton");
            Assert.Contains("m_tipText \"请输入6-12位的账号!\"", Show());
            // Different passwords bring the mismatch tip and keep the sign-in panel open.
            Run("type m_accountInput player01", "type m_passwordInput secret1", "type m_confirmPasswordInput secret2", "click m_joinInButton");
            Assert.Contains("m_tipText \"两次输入的密码不一致!\"", Show());
            Assert.True(Active("m_signInPanel"));
            Run("type m_confirmPasswordInput secret1", "click m_joinInButton");
            Assert.False(Active("m_signInPanel"));
            // Choosing HeadIconItem2 saves HeadIconId 3, and the password itself must not appear
            // in the saved file.
            Run("click HeadIconItem2", "click m_confirmButton");
            Assert.False(Active("SignUpWindow"));
            Assert.Contains("Account=\"player01\"", Saved("playerInfoData"));
            Assert.Contains("HeadIconId=\"3\"", Saved("playerInfoData"));
            Assert.DoesNotContain("secret1", Saved("playerInfoData"));

            // A new start with the saved account skips sign-up.
            Host.Start();
            Assert.False(Active("SignUpWindow"));
        }
    }
}
