using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A level started from the main menu, in map mode or endless mode, as a difficulty button starts it.</summary>
    public abstract class LevelTest : GameTest
    {
        protected void StartLevel(LevelType type, int difficulty, bool map)
        {
            if (!map) Save("UnlockIllimited", "<root><clue AreaId=\"0\" LevelID=\"10005\" /><clue AreaId=\"0\" LevelID=\"10003\" /></root>");
            Host.Start();
            Run("click m_openGameBtn", map ? "click m_startBtn" : "click m_IllimitedBtn");
            // as G4LevelBtn.OnButtonClick does
            DifficultInfo info = GameModuleManager.getInstance().GetModule<DifficultModule>().GetDifficultInfoByTypeID(type, difficulty);
            GameLevelModule levels = GameModuleManager.getInstance().GetModule<GameLevelModule>();
            LevelMenuInfo level = levels.GetLevelMenuInfoByID(info.m_LevelID);
            levels.SetCurrentGameInfo(0, info, null, level.levelID, type);
            GameManager.GetManager().getSceneManager().ChangeScene(level.levelID, level.sceneName);
            Run("wait 1.2");
            Assert.StartsWith("scene " + level.sceneName, Show());
        }

        /// <summary>
        /// Starts a level as a user does: its button on the star map (areas 2 and 3 unlocked) or in the level list
        /// (endless mode unlocked), then its difficulty button.
        /// </summary>
        protected void StartFromButtons(string levelButton, bool map, int difficulty = 0, float wait = 1.2f)
        {
            if (map) Save("starUnLockInfo", "<root><clue AreaID=\"1\" IsUnLock=\"1\" /><clue AreaID=\"2\" IsUnLock=\"1\" /></root>");
            else Save("UnlockIllimited", "<root><clue AreaId=\"0\" LevelID=\"10005\" /><clue AreaId=\"0\" LevelID=\"10003\" /></root>");
            Host.Start();
            Run("click m_openGameBtn", map ? "click m_startBtn" : "click m_IllimitedBtn", "click " + levelButton);
            Run("click LevelBtn" + difficulty + "/button", "wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>The number a row of digit images shows, e.g. the timer "0059" or a score "00-15".</summary>
        protected static string Digits(string row)
        {
            Transform t = Engine.FindByName(row, false).transform;
            return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Image>().sprite.name).Select(n => char.IsDigit(n[n.Length - 1]) ? n[n.Length - 1] : '-'));
        }
    }

    public class LevelTests : LevelTest
    {
        [Fact]
        public void PauseStopsTheLevelUntilContinueOrClose()
        {
            StartLevel(LevelType.BUS, 0, true);
            Run("click m_set_Btn");
            Assert.True(Active("m_setWindow"));
            Assert.Equal(0, Time.timeScale);
            string time = Digits("G4GameCountDown");
            Run("wait 3");
            Assert.Equal(time, Digits("G4GameCountDown"));
            Run("click m_backGroundMusic/m_btn");
            Assert.Contains("Bg=\"0\"", Saved("soundData"));
            Run("click m_continue_Btn", "wait 2");
            Assert.False(Active("m_setWindow"));
            Assert.Equal(1, Time.timeScale);
            Assert.NotEqual(time, Digits("G4GameCountDown"));
            Run("click m_set_Btn", "click m_close_Btn");
            Assert.Equal(1, Time.timeScale);
        }
    }
}
