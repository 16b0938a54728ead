/*
 * Runs one level of the car game. Start reads the level data and sets up the pause window, timer,
 * star panels and music. A coroutine then calls StartGame after Start returns, which hands the
 * level's key list to ForKeyShow with CheckKey.ChangeIsCheck as the callback that lets presses
 * count, and creates the first car through CheckKey.Init. The score board's continue event resumes
 * play with a fresh timer. gameOver opens the score board with the level's three score thresholds
 * and clears ForKeyShow's start flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace CarName
{
    public class CarGameManager : MonoBehaviour
    {
        public SetWindow setWindow;
        /// <summary>
        /// 暂停窗口的预设
        /// </summary>
        public GameObject m_setWindow;
        /// <summary>
        /// 游戏计时类
        /// </summary>
        public G4GameCountDown gameCountDown;
        /// <summary>
        /// 剩余时间的面板
        /// </summary>
        public GameObject m_remainTimePanel;
        /// <summary>
        /// 显示剩余时间的
        /// </summary>
        public Image m_numImage;
        /// <summary>
        /// 游戏核心数据，从配置表中传递过来
        /// </summary>
        public DifficultInfo gameLevelInfo;

        public G3GameLevelModule m_G3GameLevelModule;
        /// <summary>
        /// 分数面板
        /// </summary>
        public ScoreBoardWindow scoreBoard;
        /// <summary>
        /// 星星面板
        /// </summary>
        public GameObject m_StarWindow;
        /// <summary>
        /// 星星生长组件
        /// </summary>
        public IllimitedStar m_IllimitedStar;

        /// <summary>
        /// 游戏是否是继续游戏 默认false
        /// </summary>
        public bool isContinue = false;

        // 是否开始倒计时
        private bool isStartCount = true;      
        private void Start()
        {           
            // StartGame is deferred by the coroutine's first yield, so it runs after the rest of
            // Start has assigned gameLevelInfo and m_G3GameLevelModule. With num at 0 it would run
            // right here and read them before they are assigned below.
            StartRemainTime();
            //获取游戏核心数据
            gameLevelInfo = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();
            //初始化暂停页面
            m_setWindow.GetComponent<SetWindow>().Init(gameLevelInfo.m_AreaID, gameLevelInfo.m_LevelID);
            m_G3GameLevelModule = GameModuleManager.getInstance().GetModule<G3GameLevelModule>();
            //解析配置文件，初始化数据
            m_G3GameLevelModule.LoadData();
            // In map mode the timer gets the level's time; otherwise it gets -1, the same value
            // continueGame uses outside map mode.
            if (Consts.IS_MAPTYPE)
            {
                //开启计时
                G4GameCountDown.instance.InitCountDown(gameLevelInfo.m_LevelTime);
            }
            else
            {
                G4GameCountDown.instance.InitCountDown(-1);
            }
            //关卡结束监听事件
            scoreBoard.g3GameEvent += continueGame;
            //获取星星所需参数
            int totalScore = gameLevelInfo.m_TotalScore;
            // gameOver reads entries 0, 1 and 2 of this list, so a level needs at least three
            // score thresholds.
            List<int> starList = gameLevelInfo.m_DifficultScoreList;
            //初始化星星
            m_StarWindow.GetComponent<StarWindow>().InitStarWindow(totalScore, starList, gameLevelInfo.m_AreaID, gameLevelInfo.m_LevelID);
            m_IllimitedStar.InitIllimitedStar();

            SoundManager.Instance().PlaySound(SoundType.g4_BGM3);
        }
        private void OnEnable()
        {
        }
        /// <summary>
        /// 游戏开始倒计时
        /// </summary>
        private void StartRemainTime()
        {            
            StartCoroutine(RemainTimeRun(1));
        }
        /// <summary>
        /// 进行倒计时
        /// </summary>
        /// <param name="num">此参数用来约束update中的那一行代码，否则会一直调用。</param>
        /// <returns></returns>
        IEnumerator RemainTimeRun(int num)
        {
            while (num > 0)
            {
                num--;
                yield return new WaitForSeconds(0.0f);
            }
            StartGame();
        }
        /// <summary>
        /// 剩余倒计时结束后开始游戏
        /// </summary>
        private void StartGame()        {
            int levelOrderId = gameLevelInfo.m_DifficultID;
            // Level entries are looked up by difficulty ID plus one: a difficulty ID of 0 reads
            // entry 1.
            List<int> tempInfo = m_G3GameLevelModule.GetG3LevelOnceByID(levelOrderId+1).m_KeyInfoList;

            // CheckKey ignores presses until ChangeIsCheck runs, so touches made while the keys
            // animate in do not count.
            ForKeyShow.Instance.ForInitialize(CheckKey.Instance.ChangeIsCheck ,tempInfo);// CheckKey.Instance.ChangeIsCheck  是动画播放完毕后,可以开始点击按钮的委托函数
            CheckKey.Instance.Init();
            SoundManager.Instance().PlaySound(SoundType.g4_BGM3);
        }
        private void ChangeRemainTimeNum(int count)
        {
            m_remainTimePanel.SetActive(true);
            // count goes up from 0: counts 0, 1 and 2 load JM_daojishishu3, 2 and 1, and a count
            // of 3 or more hides the panel.
            if (count >= 3)
            {
                m_remainTimePanel.SetActive(false);
                return;
            }
            m_numImage.sprite = DynamicResources.Load<Sprite>(
                new DynamicData(GameType.Game_03, DataTpye.Sprite, "JM_daojishishu" + (3 - count)));
        }
        /// <summary>
        /// 是否继续游戏
        /// </summary>
        private void continueGame()
        {
            // Time.timeScale is set back to 1 before play resumes from the score board. Outside
            // map mode the HP is reset and the timer gets -1, while map mode gives 10 more
            // seconds.
            Time.timeScale = 1;
            isContinue = true;
            if (!Consts.IS_MAPTYPE)
            {
                G4GameCountDown.instance.InitCountDown(-1);
                m_IllimitedStar.ResetHpEvent();
            }
            else
            {
                G4GameCountDown.instance.InitCountDown(10);
            }
            G4GameCountDown.instance.isCountDown = true;
            ForKeyShow.Instance.isGameStart = true;
        }
        /// <summary>
        /// 游戏结束
        /// </summary>
        public void gameOver(int score, bool isSucess)
        {
            scoreBoard.gameObject.SetActive(true);
            // The three achievement IDs are reported only when the level succeeds at or above the
            // module's maxLevel difficulty.
            if (gameLevelInfo.m_DifficultID >= GameModuleManager.getInstance().GetModule<GameLevelModule>().GetLevelInfo().maxLevel && isSucess)
            {
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2003, 1);
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2004, 1);
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2006, 1);

            }
            //初始化结算窗口 并且向里边参数  分数 ，
            scoreBoard.Init(score, gameLevelInfo.m_DifficultScoreList[1],
                gameLevelInfo.m_DifficultScoreList[2], isSucess, isContinue, 
                gameLevelInfo.m_DifficultID, gameLevelInfo.m_DifficultScoreList[0], LevelType.CAR, gameLevelInfo.m_AreaID,
                gameLevelInfo.m_LevelID);
            // continueGame sets this back to true when play resumes.
            ForKeyShow.Instance.isGameStart = false;
        }

        /// <summary>
        /// 销毁的时候清除爆炸池
        /// </summary>
        void OnDestroy()
        {
            Effectpool.GetInstance().CleanEffectPool();
        }
    }
}
