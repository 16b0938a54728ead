/*
 * Runs a level of the drop game. Init pulls the level and game modules, starts the countdown with
 * the level's time, initializes module, UI and controllers, and subscribes GameSettlement to the
 * countdown event. When the countdown fires, time is frozen and the controller's score is compared
 * with the level's total score, and the score board is shown as success or failure. A success also
 * advances the current level unless the cleared one is the last.
 */
using UnityEngine;

namespace DropGame
{
    public class G6DrapGameManager : MonoBehaviour
    {
        private GameModuleManager m_GameModuleManager;
        private GameLevelModule m_GameLevelModule;
        public G6DrapGameModule m_G6DrapGameModule;
        public G6DrapUIManager m_G6DrapUIManager;
        public G6DrapControllerManager m_G6DrapControllerManager;

        public G4GameCountDown m_G4GameCountDown;
        public DifficultInfo m_GameLevelInfo;

        private int m_CacheIndex = 0;
        private int m_LevelCount;
        public bool m_IsFirstGame = true;
        public bool m_IsContinue = false;
        public bool m_IsPausl = false;
        public bool m_IsSuccess = false;

        void OnEnable()
        {
        }
        void OnDisable()
        {
        }
        public void InitModule()
        {
            m_GameModuleManager = GameModuleManager.getInstance();
            m_GameLevelModule = m_GameModuleManager.GetModule<GameLevelModule>();
            m_G6DrapGameModule = m_GameModuleManager.GetModule<G6DrapGameModule>();
        }

        public void Init()
        {
            // InitModule must come first, as m_GameLevelModule is read on the next lines.
            InitModule();
            m_G4GameCountDown = G4GameCountDown.instance;
            m_GameLevelInfo = m_GameLevelModule.GetDifficultInfo();

            G4GameCountDown.instance.InitCountDown(m_GameLevelInfo.m_LevelTime);

            m_G6DrapGameModule.InitData();
            m_G6DrapUIManager.InitUI();
            m_G6DrapControllerManager.InitCtrl(null);
            // This level count bounds advancement in GameSuccess.
            m_LevelCount = m_GameModuleManager.GetModule<GameInfoModule>().getGameLevelList(LevelType.GARBAGE).Count;
            m_G4GameCountDown.countDownEvent += GameSettlement;
        }
        private void Leave()
        {
            m_G4GameCountDown.countDownEvent -= GameSettlement;
        }
        private void GamePause()
        {
            m_IsPausl = true;
        }
        private void GameContinue()
        {
            m_IsPausl = false;
        }
        private void GameSettlement()
        {
            // A time scale of zero stops scaled-time updates while the score board is shown.
            Time.timeScale = 0;
            m_G4GameCountDown.isCountDown = false;
            if (m_G6DrapControllerManager.m_GameScore >= m_GameLevelInfo.m_TotalScore)
            {
                GameSuccess();
            }
            else
            {
                GameFail();
            }
        }
        private void GameSuccess()
        {
            int _levelID = m_GameLevelInfo.m_DifficultID;
            PersonalLevelInfo _info = m_GameLevelModule.GetLevelInfo();
            // With five levels, ID 5 only shows the board, while ID 3 shows it and then moves the
            // current level to 4. The board is filled before m_GameLevelInfo is reloaded, so it
            // shows the cleared level's values.
            if (_levelID >= m_LevelCount)
            {
                ShowScoreBoardWindow(true);
            }
            else
            {
                ShowScoreBoardWindow(true);
                _levelID += 1;
                m_GameLevelModule.SetCurrentLevelInfo(_levelID);
                m_GameLevelInfo = m_GameLevelModule.GetDifficultInfo();
            }
        }
        private void GameFail()
        {
            ShowScoreBoardWindow(false);
        }
        private void ShowScoreBoardWindow(bool _isSuccess)
        {
            ScoreBoardWindow _scoreBoardWindow = m_G6DrapUIManager.m_ScoreBoardWindow.GetComponent<ScoreBoardWindow>();
            // Reads entries 1 and 2 of m_DifficultScoreList, so that list needs at least three
            // items.
            _scoreBoardWindow.Init(m_G6DrapControllerManager.m_GameScore, m_GameLevelInfo.m_DifficultScoreList[1], m_GameLevelInfo.m_DifficultScoreList[2], _isSuccess, m_IsContinue,
                m_GameLevelInfo.m_DifficultID, m_GameLevelInfo.m_TotalScore, LevelType.GARBAGE, m_GameLevelInfo.m_AreaID, m_GameLevelInfo.m_LevelID);
            m_G6DrapUIManager.m_ScoreBoardWindow.SetActive(true);
        }


    }
}
