/*
 * Runs one round of the garbage-drop game. On enable it loads drop config and difficulty info,
 * spawns one NPC per position marker, hooks the pause, countdown and continue events, and starts a
 * coroutine that keeps giving a random free NPC a real drop action. NPCs report back through
 * AddNewFreeNpc and NpcActionRunOver, which keep the running-action counters, hit count and score
 * current. AddScore and the countdown both lead to GameSettlement, which freezes time and shows
 * the score board. ContinueGame restores time and restarts through GameStart. Consts.IS_MAPTYPE
 * splits map mode, with a target score and timer, from a mode that ends after three deductions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DropGame
{
    public class DropGameManager : MonoBehaviour
    {
        public G6DrapControllerManager m_G6DrapControllerManager;
      
        public G6DrapUIManager m_G6DrapUIManager;
        public G6GameMoudle m_G6GameMoudle;

        public GameObject m_bulletPref;
        public GameObject m_garbagePrf;
        public GameObject m_garbageBoomPref;
        public GameObject m_garbageDropPref;
        public Transform m_ObjLayer;

        public ShakeEffectTool m_shakeEffectTool;
        /// <summary>
        /// GameOver creates this from the Resources prefab the first time it runs and reuses it on
        /// later calls.
        /// </summary>
        GameObject m_failBoardWindow;

        public List<Transform> m_npcPosTransList;
        public GameObject m_npcPref;

        public GameObject m_infinityTimeEffect;

        public G4GameCountDown m_G4GameCountDown;
        public SetWindow m_SetWindow;
        public GameScoreWindow m_GameScoreWindow;
        public StarWindow m_StarWindow;

        /// <summary>
        /// Loaded from level data in ResetGameData and changed only by ChangePlayerHp, which calls
        /// GameOver once it drops to zero or below.
        /// </summary>
        int m_playerHp;
        /// <summary>
        /// Counts fail and revenge actions reported outside infinity time; m_remainNum shows
        /// gameOverHitNpcNum minus this value.
        /// </summary>
        public int m_realHitNum = 0;
        public NumTool m_remainNum;

        /// <summary>
        /// Ids of NPCs that are not acting. GetFreeNpc removes the id it picks and AddNewFreeNpc
        /// puts ids back, so an NPC is handed out again only after it returns its id.
        /// </summary>
        List<int> m_freeNpcList;
        /// <summary>
        /// Maps the spawn index set in Init, from 0 to the marker count minus one, to its NpcItem.
        /// </summary>
        Dictionary<int, NpcItem> m_npcItemDic;

        int m_nowLevel;
        public int m_nowScore;
        LevelData m_nowLevelData;
        /// <summary>
        /// True while the infinity-time spawn interval and caps apply;
        /// ChangeInfinityTimeStatus(false) clears the infinity counters below.
        /// </summary>
        public bool m_isInfinityTime = false;
        /// <summary>
        /// Spawns made during the current infinity time; GetFreeNpc ends infinity time when this
        /// reaches m_infinityTimeAllNpcNum.
        /// </summary>
        int m_infinityTimeInsNum = 0;
        bool m_isRunInfinityTime = false;
        int m_infinityTimeRunNum = 0;
        int m_infinityTimeHitNum = 0;

        /// <summary>
        /// GetFreeNpc raises these and NpcActionRunOver lowers them, so they track the actions
        /// still in progress.
        /// </summary>
        int m_realActionRunNum = 0;
        int m_allAcrionRunNum = 0;
        int m_continuetyFakeNum = 0;

        /// <summary>
        /// Guards GameWin, GameOver and NpcActionRunOver, so each end path runs once and NPC
        /// reports that arrive after the end are ignored.
        /// </summary>
        bool m_isGameStart = true;
        /// <summary>
        /// Handle of the spawn coroutine, kept so it can be stopped before a restart and two spawn
        /// loops never run at once.
        /// </summary>
        Coroutine m_nowRunCoroutine;

        DropGameModule m_dropModule;

        public delegate void OnGameEnd();
        public OnGameEnd gameEndHandle;

        public DifficultInfo m_DifficultInfo;

        public ScoreBoardWindow m_ScoreBoardWindow;

        public G6DropGrabgeButton m_G6DropGrabgeButton;

        public IllimitedStar m_IllimitedStar;

        /// <summary>
        /// Score shown in the UI. Unlike m_nowScore it is not cleared by ResetGameData, so it
        /// carries over when a round is continued.
        /// </summary>
        public int m_GameScore = 0;

        /// <summary>
        /// Number of GARBAGE levels; GameSuccess treats a difficulty id at or above this as the
        /// last level.
        /// </summary>
        private int m_LevelCount;

        /// <summary>
        /// Set by ContinueGame. In map mode GameStart then gives a 10 second countdown instead of
        /// the level time.
        /// </summary>
        public bool m_IsContinue = false;

        /// <summary>
        /// Set by the pause event and by GameSettlement; cleared by the continue event and by
        /// GameStart.
        /// </summary>
        public bool m_IsPausl = false;
        /// <summary>
        /// Counts zero or negative AddScore calls in non-map mode; the third one ends the round.
        /// </summary>
        int m_AllCountScore = 0;
        private void OnEnable()
        {
            m_G6GameMoudle = GameModuleManager.getInstance().GetModule<G6GameMoudle>();

            m_infinityTimeEffect.SetActive(false);

            // Gives the prefabs and object layer to the shared pool before InitManager starts the
            // round.
            G2_PoolClass.Instance.SetPrefab(m_bulletPref, m_garbagePrf, m_garbageBoomPref, m_garbageDropPref, m_ObjLayer);
            
            InitManager();
        }

        /// <summary>
        /// Removes the handlers that Init added, so the next OnEnable can add them again without
        /// duplicates.
        /// </summary>
        private void OnDisable()
        {
            LeaveManager();
        }


        //初始化各种组件
        public void InitManager()
        {
            m_dropModule = new DropGameModule();

            m_freeNpcList = new List<int>();
            m_npcItemDic = new Dictionary<int, NpcItem>();

            // Must load before Init runs, because GameStart reads level data through
            // GetLevelDataByLevel.
            m_dropModule.LoadDropConfig();

            // The remaining-hits display starts at the full count, which is 20 with the current
            // constant.
            m_remainNum.SetNum(G2Consts.gameOverHitNpcNum);


            // Fetched before Init, which reads its area, level, score list and level time.
            m_DifficultInfo = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();

            m_LevelCount = GameModuleManager.getInstance().GetModule<GameInfoModule>().getGameLevelList(LevelType.GARBAGE).Count;

            Init();
        }

        //从新设置组件
        public void Init()
        {

            m_G6DrapUIManager.InitUI();

            m_G6DrapControllerManager.InitCtrl(this);

            m_GameScoreWindow.Init();

            m_SetWindow.Init(m_DifficultInfo.m_AreaID, m_DifficultInfo.m_LevelID);

            m_G6DropGrabgeButton.InitGarbageButton();

            m_IllimitedStar.InitIllimitedStar();
            InitStar();

            InitLevel();

            //创建NPC个数
            int tmpIndex = 0;
            // Creates one NPC per marker. Each is parented to the marker's parent, placed at the
            // marker's world position, keyed by marker order, given this manager and started with
            // status none.
            foreach(Transform tmpPos in m_npcPosTransList)
            {
                GameObject tmpNpcObj = Instantiate(m_npcPref);
                tmpNpcObj.SetActive(true);
                tmpNpcObj.transform.SetParent(tmpPos.parent);
                tmpNpcObj.transform.localScale = Vector3.one;
                tmpNpcObj.transform.position = tmpPos.transform.position;

                // Add throws on a duplicate key, so Init depends on InitManager having just
                // created an empty dictionary.
                m_npcItemDic.Add(tmpIndex, tmpNpcObj.GetComponent<NpcItem>());

                tmpNpcObj.GetComponent<NpcItem>().SetDropGameManager(this);
                tmpNpcObj.GetComponent<NpcItem>().InitManager(tmpIndex);
                tmpNpcObj.GetComponent<NpcItem>().SetNpcStatus(NpcStatus.none, false);

                tmpIndex++;
            }


            // These match the removals in LeaveManager; every call to Init adds them again.
            m_SetWindow.m_GamePauseEvent += GamePause;
            m_SetWindow.m_GameContinueEvent += GameContinue;

            m_G4GameCountDown.countDownEvent += GameSettlement;
            m_G6GameMoudle.m_ContinueG6GameEvent += ContinueGame;

            GameStart();
        }

        //初始化
        public void InitStar()
        {
            m_StarWindow.InitStarWindow(m_DifficultInfo.m_TotalScore,m_DifficultInfo.m_DifficultScoreList, m_DifficultInfo.m_AreaID, m_DifficultInfo.m_LevelID);
        }

        //初始化关卡
        public void InitLevel()
        {
            // DifficultScoreList[0] is the pass target; map-mode settlement compares the score
            // against it.
            m_GameScoreWindow.DisplayTarget(m_DifficultInfo.m_DifficultScoreList[0]);
            m_GameScoreWindow.DisplayLevel(m_DifficultInfo.m_DifficultID);


            if (Consts.IS_MAPTYPE)
            {
                G4GameCountDown.instance.InitCountDown(m_DifficultInfo.m_LevelTime);
            }
            else
            {
                // Non-map mode passes -1 in place of a level time.
                G4GameCountDown.instance.InitCountDown(-1);
            }

                
        }

        //消毁所有事件
        public void LeaveManager()
        {
            m_SetWindow.m_GamePauseEvent -= GamePause;
            m_SetWindow.m_GameContinueEvent -= GameContinue;

            m_G4GameCountDown.countDownEvent -= GameSettlement;
            m_G6GameMoudle.m_ContinueG6GameEvent -= ContinueGame;
        }

        //重置游戏数值
        void ResetGameData()
        {
            m_realHitNum = 0;

            // Always reads minLevel data for the player HP; ChangeLevel replaces m_nowLevelData
            // afterwards.
            m_nowLevelData = m_dropModule.GetLevelDataByLevel(G2Consts.minLevel);
            m_playerHp = m_nowLevelData.m_playerHp;

            m_isInfinityTime = false;
            m_infinityTimeInsNum = 0;
            m_infinityTimeRunNum = 0;
            m_infinityTimeHitNum = 0;

            m_nowScore = 0;
        }

        //改变难度等级
        void ChangeLevel(int levelNum)
        {
            m_nowLevel = levelNum;
            m_nowLevelData = m_dropModule.GetLevelDataByLevel(levelNum);

            // Leaving infinity time here also plays the normal background track and hides the
            // effect.
            m_isRunInfinityTime = false;
            ChangeInfinityTimeStatus(false);
            m_infinityTimeInsNum = 0;
            m_infinityTimeRunNum = 0;
            m_infinityTimeHitNum = 0;

            // Every NPC gets the new level's garbage speed.
            foreach(KeyValuePair<int, NpcItem> tmpNPc in m_npcItemDic)
            {
                tmpNPc.Value.ChangeLevel(m_nowLevelData.m_garbageSpeed);
            }

            Debug.Log(string.Format("change level to {0}", levelNum.ToString()));

        }

        //游戏开始
        public void GameStart()
        {
            ResetGameData();

            // In map mode a continued round gets 10 seconds and a fresh round gets the level time;
            // the other mode passes -1.
            if (Consts.IS_MAPTYPE)
            {
                if (m_IsContinue)
                {
                    G4GameCountDown.instance.InitCountDown(10f);
                }
                else
                {
                    G4GameCountDown.instance.InitCountDown(m_DifficultInfo.m_LevelTime);
                }
            }
            else
            {
                G4GameCountDown.instance.InitCountDown(-1);
            }

            m_IsPausl = false;
            ResetGameData();

            m_infinityTimeEffect.SetActive(false);

            // Loads level 0 data and pushes its speed to all NPCs before spawning starts.
            ChangeLevel(0);
            // The handle is stored so StopInsNpc and ContinueGame can stop this loop before a new
            // one starts.
            m_nowRunCoroutine = StartCoroutine("InstanceNpcContine");

            m_isGameStart = true;

            SoundManager.Instance().PlaySound(SoundType.g2_normalBg);
        }


   
        //生成NPC--流程方法
        IEnumerator InstanceNpcContine()
        {
            // Each pass chooses the wait first, spawns, then waits, so the first NPC appears at
            // once. Because the interval is chosen before the spawn, a spawn that ends infinity
            // time still waits an infinity-range interval. With a min of 1 and a max of 2, the
            // wait is any float from 1 to 2 seconds.
            while (true)
            {
                float tmpRunTime;
                if (!m_isInfinityTime)
                {
                    tmpRunTime = Random.Range(m_nowLevelData.m_npcInstanceMinSpeed, m_nowLevelData.m_npcInstanceMaxSpeed);
                }
                else
                {
                    tmpRunTime = Random.Range(m_nowLevelData.m_infinityTimeInsMinSpeed, m_nowLevelData.m_infinityTimeInsMaxSpeed);

                }
                InstanceFreeNpc();
                yield return new  WaitForSeconds(tmpRunTime);
            }
        }

        //生成NPC--具体方法
        void InstanceFreeNpc()
        {          
            // Every spawn from this loop is a real action.
            NpcStatus npcStatus = NpcStatus.realAction;
     
            //找到一个NPC
            NpcItem tmpNPC = GetFreeNpc(npcStatus);
            // With no free NPC nothing is counted and this tick is skipped.
            if (tmpNPC == null)
            {
                return;
            }
            //设定NPC行为处理
            ChangeNpcStatus(npcStatus, tmpNPC);
         }

        //删除脚本难度控制--NPC行为结束后回调中处理回收相关的操作
        public void NpcActionRunOver(NpcStatus status ,int id, bool isInfinityGarbage)
        {
            // Reports that arrive after the round ends change nothing, not even the counters.
            if (!m_isGameStart)
            {
                return;
            }

            m_allAcrionRunNum--;

            // Only statuses other than fake lower the real-action count.
            if (status != NpcStatus.fakeAction)
            {
                m_realActionRunNum--;
            }

            switch (status)
            {
                // Fail and revenge both count as hits, except during infinity time.
                case NpcStatus.failAction://触发真实行为（真实垃圾）
                    if (!m_isInfinityTime)
                    {
                        m_realHitNum++;
                    }
                    
                    break;
                case NpcStatus.revengeAction://触发复仇行为
                    if (!m_isInfinityTime)
                    {
                        m_realHitNum++;
                    }

                    GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1003, 1);
                
                    break;
                // A successful drop deducts m_DeductionScore unless the garbage is infinity
                // garbage. In non-map mode this deduction also counts as a strike in AddScore.
                case NpcStatus.suscessAction://丢中
                    if (!isInfinityGarbage)
                    {
                        AddScore(-m_DifficultInfo.m_DeductionScore);
                        
                    }
                    
                    break;
                default:
                    break;
            }

            // Example: after 3 counted hits the display shows 20 - 3 = 17.
            m_remainNum.SetNum(G2Consts.gameOverHitNpcNum - m_realHitNum);
        }

        //改变玩家Hp值
        void ChangePlayerHp(int num)
        {
            // Any argument becomes one step: a negative becomes -1, and zero or a positive becomes
            // +1.
            num = num < 0 ? -1 : 1;
            m_playerHp += num;


            if (m_playerHp <= 0)
            {
                GameOver();
            }
        }

        void StopInsNpc()
        {
            if(m_nowRunCoroutine != null)
            {
                StopCoroutine(m_nowRunCoroutine);
            }
            // Cleared so a later stop does not act on a finished coroutine.
            m_nowRunCoroutine = null;
        }

        //游戏胜利
        void GameWin()
        {
            if (!m_isGameStart)
            {
                return;
            }

            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1001, 1);
            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1004, 1);
            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1005, 1);

            // Cleared before spawning stops, so a repeat call returns at the guard.
            m_isGameStart = false;
            StopInsNpc();

            if (gameEndHandle != null)
            {
                gameEndHandle();
            }
        }

        //游戏失败
        void GameOver()
        {
            if (!m_isGameStart)
            {
                return;
            }
            m_isGameStart = false;
            StopInsNpc();


            // Only on the first call is the board prefab loaded and placed as the last sibling,
            // which draws it above the others.
            if (m_failBoardWindow == null)
            {
                GameObject tmpBoard = Resources.Load<GameObject>("Prefabs/ui/ScoreBoardWindow");
                m_failBoardWindow = Instantiate(tmpBoard);
                m_failBoardWindow.transform.SetParent(transform.parent);
                m_failBoardWindow.transform.SetAsLastSibling();
                m_failBoardWindow.transform.localScale = Vector3.one;
                m_failBoardWindow.transform.localPosition = Vector3.zero;
            }

            if (gameEndHandle != null)
            {
                gameEndHandle();
            }
        }

        //修改无限时间状态
        void ChangeInfinityTimeStatus(bool isInfinityTime)
        {
            if (isInfinityTime)
            {
                SoundManager.Instance().PlaySound(SoundType.g2_infinityBg);
            }
            else
            {
                SoundManager.Instance().PlaySound(SoundType.g2_normalBg);
            }

            m_infinityTimeEffect.SetActive(isInfinityTime);

            if (isInfinityTime)
            {
                // A run-once level records that infinity time has happened; other levels count the
                // runs instead.
                if (m_nowLevelData.m_isInfinityTimeRunOnce)
                {
                    m_isRunInfinityTime = true;
                }
                else
                {
                    m_infinityTimeRunNum++;
                }

                StartShake(ShakeEffectTool.ShakeEffectLevel.normal);

                m_isInfinityTime = true;
                m_infinityTimeInsNum = 0;
            }
            else
            {
                // Switching off clears every infinity counter, including the run count.
                m_infinityTimeHitNum = 0;
                m_infinityTimeRunNum = 0;
                m_infinityTimeInsNum = 0;
                m_isInfinityTime = false;
            }
        }

        #region NPC相关方法
        void ChangeNpcStatus(NpcStatus status ,NpcItem item)
        {
            item.SetNpcStatus(status,m_isInfinityTime);
        }

        bool CheckIsCanInstanceNpc(NpcStatus status)
        {
            // Real actions are capped by the level's real-drop count, or by the infinity-time
            // count while that is active. Other statuses are capped by m_maxNpcNum over all
            // running actions. Example: with a cap of 2 and 2 real actions running, it returns
            // false.
            if (status == NpcStatus.realAction)
            {
                int targetNum;
                if (m_isInfinityTime)
                {
                    targetNum = m_nowLevelData.m_infinityTimaRealDropNpcNum;
                }
                else
                {
                    targetNum = m_nowLevelData.m_realDropNpcNum;
                }

                return m_realActionRunNum < targetNum;
            }

            return m_allAcrionRunNum < m_nowLevelData.m_maxNpcNum;
        }

        NpcItem GetFreeNpc(NpcStatus status)
        {
            // The early return keeps the counters unchanged when no NPC is available.
            if(m_freeNpcList.Count == 0)
            {
                LogWrapper.LogDebug("no free npc");
                return null;
            }

            if (status == NpcStatus.realAction)
            {
                m_realActionRunNum += 1;
            }

            if (m_isInfinityTime)
            {
                m_infinityTimeInsNum += 1;

                // Example: with m_infinityTimeAllNpcNum at 10, the tenth spawn in infinity time
                // turns it off, and that spawn still goes ahead.
                if (m_infinityTimeInsNum >= m_nowLevelData.m_infinityTimeAllNpcNum)
                {
                    ChangeInfinityTimeStatus(false);
                }
            }

            m_allAcrionRunNum += 1;

            // Integer Random.Range excludes the upper bound, so every position in the list can be
            // chosen.
            int index = m_freeNpcList[Random.Range(0, m_freeNpcList.Count)];
            m_freeNpcList.Remove(index);


            // Returns null for an id missing from the dictionary, after the counters were already
            // raised.
            return GetItemById(index);
        } 

        public void AddNewFreeNpc(NpcStatus status ,int id)
        {
            // The status is ignored. List.Add keeps duplicates, so an id added twice stays
            // selectable after one pick.
            m_freeNpcList.Add(id);
        }

        NpcItem GetItemById(int id)
        {
            if (m_npcItemDic.ContainsKey(id))
            {
                return m_npcItemDic[id];
            }

            LogWrapper.LogDebug(string.Format("DropGameManager -> GetItemById  id {0} is not exis in dictionary",id.ToString()));
            return null;
        }

        public Dictionary<NpcStatus,Sprite> GetNpcImageDic()
        {
            // Integer range from 1 to npcGroupNumber inclusive, so 1 to 5 now. Index 3 gives
            // sprite names p3n, p3s and p3f for idle, success and fail.
            int imageIndex = Random.Range(1, G2Consts.npcGroupNumber + 1);

            Dictionary<NpcStatus, Sprite> tmpDic = new Dictionary<NpcStatus, Sprite>();
            List<Sprite> tmpList = new List<Sprite>();

            tmpDic.Add(NpcStatus.idleAction, DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_02, DataTpye.Sprite, "p" + imageIndex + "n")));
            tmpDic.Add(NpcStatus.suscessAction, DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_02, DataTpye.Sprite, "p" + imageIndex + "s")));
            tmpDic.Add(NpcStatus.failAction, DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_02, DataTpye.Sprite, "p" + imageIndex + "f")));

            return tmpDic;
        }
        #endregion
        #region 消毁
        private void OnDestroy()
        {
            G2_PoolClass.Instance = null;

            m_SetWindow.m_GamePauseEvent -= GamePause;
            m_SetWindow.m_GameContinueEvent -= GameContinue;

            m_G4GameCountDown.countDownEvent -= GameSettlement;
            m_dropModule.m_ContinueDropGameEvent -= ContinueGame;
        }
        #endregion

        public void StartShake(ShakeEffectTool.ShakeEffectLevel level)
        {
            m_shakeEffectTool.StartShake(level);
        }


        void GamePause()
        {
            m_IsPausl = true;
        }

        void GameContinue()
        {
            m_IsPausl = false;
        }


        //增加分数
        public void AddScore(int _score)
        {
            // In non-map mode each zero or negative amount passes the strike count to the star
            // display before adding to it: 0 on the first call, then 1, then 2.
            if( _score <= 0 && (!Consts.IS_MAPTYPE))
            {
                m_IllimitedStar.CountHpEvent(m_AllCountScore);
                m_AllCountScore++;
            }

            m_GameScore += _score;

            m_StarWindow.ScoreSliderEvent(m_GameScore);
            m_GameScoreWindow.DisplayScore(m_GameScore);

            // Map mode ends the round once the score reaches the total.
            if( m_GameScore >= m_DifficultInfo.m_TotalScore && Consts.IS_MAPTYPE)
            {
                GameSettlement();
            }

            if (m_AllCountScore >= 3)
            {
                // The pass target is set to 0 before settlement, changing the shared difficulty
                // info. In non-map mode settlement shows the fail board either way.
                m_DifficultInfo.m_DifficultScoreList[0] = 0;
                GameSettlement();
            }
        }

        //继续游戏
        void ContinueGame()
        {
            m_IsContinue = true;

            // Settlement set timeScale to 0; without restoring it, the spawn coroutine's
            // WaitForSeconds would never finish.
            Time.timeScale = 1f;

            if (!Consts.IS_MAPTYPE)
            {
                // Non-map mode resumes with two strikes, so the next deduction ends the round.
                m_AllCountScore = 2;
                m_IllimitedStar.ResetHpEvent();
            }

            // The old spawn loop is stopped first so GameStart never leaves two loops running.
            if( m_nowRunCoroutine != null)
            {
                StopCoroutine(m_nowRunCoroutine);
            }

            GameStart();
        }

        /// <summary>
        /// 结算游戏后续
        /// </summary>
        void GameSettlement()
        {
            StopInsNpc();

            Time.timeScale = 0;

            if (m_nowRunCoroutine!=null)
            {
                StopCoroutine(m_nowRunCoroutine);
            }

            m_IsPausl = true;
            m_G4GameCountDown.isCountDown = false;


            // Map mode passes when the score reaches DifficultScoreList[0]: 120 against a target
            // of 100 succeeds, and 99 fails. Non-map mode always ends on the fail board.
            if (Consts.IS_MAPTYPE)
            {
                if(m_GameScore >= m_DifficultInfo.m_DifficultScoreList[0])
                {
                    GameSuccess();
                }
                else
                {
                    GameFail();
                }
            }
            else
            {
                GameFail();
            }
        }

      

        /// <summary>
        /// 游戏成功处理
        /// </summary>
        void GameSuccess()
        {
            int m_CurrentID = m_DifficultInfo.m_DifficultID;
            PersonalLevelInfo mPersonl = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetLevelInfo();

            UnLockAchievement();

            //已经到了最后一关
            if(m_CurrentID >= m_LevelCount)
            {
                ShowScoreBoardWindow(true);
            }
            else
            {
                ShowScoreBoardWindow(true);

                GameModuleManager.getInstance().GetModule<GameLevelModule>().SetCurrentLevelInfo(m_CurrentID);

                m_DifficultInfo = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();
            }

          
        }

        /// <summary>
        /// 游戏失败处理
        /// </summary>
        void GameFail()
        {
            ShowScoreBoardWindow(false);
        }

        private void UnLockAchievement()
        {
            AchievementModule mAchivementMoudle = GameModuleManager.getInstance().GetModule<AchievementModule>();

            System.Action<int, int> mOnAchievement = mAchivementMoudle.OnAchievementHandle;

            mOnAchievement(1001, 1);
            mOnAchievement(1004, 1);
            mOnAchievement(1005, 1);
        }

        private void ShowScoreBoardWindow(bool _isSuccess)
        {
            // DifficultScoreList needs at least three entries: [0] is passed as the pass target,
            // and [1] and [2] as further values.
            m_ScoreBoardWindow.Init(m_GameScore, m_DifficultInfo.m_DifficultScoreList[1], m_DifficultInfo.m_DifficultScoreList[2], _isSuccess, m_IsContinue, m_DifficultInfo.m_DifficultID, m_DifficultInfo.m_DifficultScoreList[0], LevelType.GARBAGE, m_DifficultInfo.m_AreaID, m_DifficultInfo.m_LevelID);
        
            m_ScoreBoardWindow.gameObject.SetActive(true);
        }
    }
    
}
