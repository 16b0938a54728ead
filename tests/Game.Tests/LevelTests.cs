using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A level started from the main menu, in map mode or endless mode, by its button and a difficulty button.</summary>
    public abstract class LevelTest : GameTest
    {
        /// <summary>
        /// Starts a level as a user does: its button on the star map (areas 2 and 3 unlocked) or in the level list
        /// (endless mode unlocked), then its own difficulty button.
        /// </summary>
        protected void StartFromButtons(string levelButton, bool map, float wait = 1.2f)
        {
            // Map mode opens only with AreaID 1 and 2 unlocked in starUnLockInfo. Endless mode
            // opens only with every map level in UnlockIllimited.
            if (map) Save("starUnLockInfo", "<root><clue AreaID=\"1\" IsUnLock=\"1\" /><clue AreaID=\"2\" IsUnLock=\"1\" /></root>");
            else Save("UnlockIllimited", EndlessUnlocked);
            Host.Start();
            Run("click m_openGameBtn", map ? "click m_startBtn" : "click m_IllimitedBtn", "click " + levelButton);
            // The invariant culture keeps the command reading "1.2" even while a test runs under
            // WithCommaDecimals.
            Run("click LevelBtn0/button", "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>The number a row of digit images shows, e.g. the timer "0059" or a score "00-15".</summary>
        protected static string Digits(string row)
        {
            Transform t = Engine.FindByName(row, false).transform;
            // Each child contributes the last character of its sprite name, or '-' when that is
            // not a digit. For example, sprites ending 0, 0, 5, 9 give "0059".
            return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Image>().sprite.name).Select(n => char.IsDigit(n[n.Length - 1]) ? n[n.Length - 1] : '-'));
        }
    }

    public class LevelTests : LevelTest
    {
        [Fact]
        public void PauseStopsTheLevelUntilContinueOrClose()
        {
            StartFromButtons("MapButton(Clone)#6", true);
            Run("click m_set_Btn");
            Assert.True(Active("m_setWindow"));
            // Pausing sets timeScale to 0, so the countdown must read the same after the 3 s wait.
            Assert.Equal(0, Time.timeScale);
            string time = Digits("G4GameCountDown");
            Run("wait 3");
            Assert.Equal(time, Digits("G4GameCountDown"));
            Run("click m_backGroundMusic/m_btn");
            // Toggling music from the pause window is saved at once, not on close.
            Assert.Contains("Bg=\"0\"", Saved("soundData"));
            Run("click m_continue_Btn", "wait 2");
            Assert.False(Active("m_setWindow"));
            Assert.Equal(1, Time.timeScale);
            // The countdown moves again once the pause is continued.
            Assert.NotEqual(time, Digits("G4GameCountDown"));
            Run("click m_set_Btn", "click m_close_Btn");
            Assert.Equal(1, Time.timeScale);
        }
    }
}
