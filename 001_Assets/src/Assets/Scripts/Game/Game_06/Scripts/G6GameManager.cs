/*
 * Runs one timed round in which garbage items are drawn at random and handed out one at a time
 * through the m_SetGarbage delegate. Init runs on the first enable: it loads the modules, starts
 * the shared countdown with the level time, prepares the UI and controller, draws the first item
 * and subscribes to the pause, continue, countdown-end and continue-game events. Leave undoes
 * these subscriptions on disable. When the countdown ends, GameSettlement freezes time and
 * compares the controller's score with the level's total score to show a success or failure board.
 * A success before the last level also moves the level module on to the next difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

public class G6GameManager : MonoBehaviour
{
    public SetGarbage m_SetGarbage;

    [HideInInspector]
    public GarbageType m_GarbageType;

    private GameModuleManager m_GameModuleManager;

    private GameLevelModule m_GameLevelModule;

    public G4GameCountDown m_G4GameCountDown;

    public DifficultInfo m_GameLevelInfo;

    public G6GameMoudle m_G6GameMoudle;

    public G6UIManager m_G6UIManager;

    public G6contrallerManager m_G6ContrallerManager;

    public G6SoundManager m_G6SoundManager;

    public GameScoreWindow m_GameScoreWindow;

    public SetWindow m_SetWindow;

    public Garbage m_Garbage;

    /// <summary>
    /// Index of the item drawn last, which the next draw leaves out. It starts at 0, so the very
    /// first draw also skips index 0.
    /// </summary>
    private int m_CacheIndex;

    /// <summary>
    /// Number of garbage levels. GameSuccess uses it to tell whether the finished level was the
    /// last one.
    /// </summary>
    private int m_LevelCount;

    public bool m_IsContinue;

    public bool m_IsPausl;

    public bool m_IsSuccess;

    /// <summary>
    /// Init runs only while this is true; OnEnable clears it after the first run and nothing in
    /// this class sets it back.
    /// </summary>
    public bool m_IsFirstGame = true;

    private void OnEnable()
    {
        if(m_IsFirstGame)
        {
            Init();
            m_IsFirstGame = false;
        }
    }

    void OnDisable()
    {
        Leave();
    }

    private void InitModule()
    {
        m_GameModuleManager = GameModuleManager.getInstance();
        m_G6GameMoudle = m_GameModuleManager.GetModule<G6GameMoudle>();
        m_GameLevelModule = m_GameModuleManager.GetModule<GameLevelModule>();
    }

    private void Init()
    {
        // Must run first, because every following step reads the modules it fetches.
        InitModule();
        m_G6GameMoudle.InitData();
        m_G4GameCountDown = G4GameCountDown.instance;
        m_GameLevelInfo = m_GameLevelModule.GetDifficultInfo();
        // The countdown length comes from the current difficulty, and its end raises
        // countDownEvent, which is wired to GameSettlement below.
        G4GameCountDown.instance.InitCountDown(m_GameLevelInfo.m_LevelTime);

        m_G6UIManager.InitUI();
        m_G6ContrallerManager.InitContraller();

        // Hands out the first item before any event handler is attached.
        RandomGarbageOnce();
        m_LevelCount = m_GameModuleManager.GetModule<GameInfoModule>().getGameLevelList(LevelType.GARBAGE).Count;
        // Each subscription here is matched by an unsubscription in Leave, so handlers are not
        // attached twice across enable and disable.
        m_SetWindow.m_GamePauseEvent += GamePause;
        m_SetWindow.m_GameContinueEvent += GameContinue;
        m_G4GameCountDown.countDownEvent += GameSettlement;
        m_G6GameMoudle.m_ContinueG6GameEvent += ContinueGame;

        m_G6SoundManager.PlayeBGM();
    }

    private void Leave()
    {
        // GameSettlement sets the time scale to 0, so leaving restores normal time for whatever
        // runs next.
        Time.timeScale = 1f;
        m_G6GameMoudle.ClearData();
        m_G6UIManager.LeaveUI();
        m_G6ContrallerManager.LeaveContraller();
        m_SetWindow.m_GamePauseEvent -= GamePause;
        m_SetWindow.m_GameContinueEvent -= GameContinue;
        m_G4GameCountDown.countDownEvent -= GameSettlement;
        m_G6GameMoudle.m_ContinueG6GameEvent -= ContinueGame;
    }

    private void GamePause()
    {
        m_IsPausl = true;
    }

    private void GameContinue()
    {
        m_IsPausl = false;
    }

    public void RandomGarbageOnce()
    {
        // Builds every valid index except the cached one; for example, with 4 items and cache 0
        // the list is {1, 2, 3}.
        List<int> indexList = new List<int>();
        for (int i = 0; i < m_G6GameMoudle.GetDataLangth(); i++)
        {
            if (i != m_CacheIndex)
            {
                indexList.Add(i);
            }
        }

        // The integer Random.Range excludes its upper bound, so a list of 3 yields 0 to 2. A pick
        // of 2 maps to item index 3, which becomes the new cache.
        int _randomIndex = Random.Range(0, indexList.Count);
        m_CacheIndex = indexList[_randomIndex];
        GarbageOnce _data = m_G6GameMoudle.GetGarbageByID(indexList[_randomIndex]);
        // If no item is found for the index, m_Garbage and m_GarbageType keep the previous item.
        if (_data != null)
        {
            m_Garbage = new Garbage();
            m_Garbage.m_ID = _data.m_GarbageID;
            m_Garbage.m_Name = _data.m_GarbageName;
            m_Garbage.m_Texture = G6Tool.GetGarbageImage(_data.m_GarbagePath);
            m_Garbage.m_Type = _data.m_GarbageType;
            m_GarbageType = m_Garbage.m_Type;
            m_SetGarbage(m_Garbage);
            Debug.Log("垃圾是什么 :::" + m_Garbage.m_Type);
        }
    }

    /// <summary>
    /// 游戏结算
    /// </summary>
    private void GameSettlement()
    {
        // A time scale of 0 freezes scaled time until ContinueGame or Leave sets it back to 1.
        Time.timeScale = 0f;
        m_G4GameCountDown.isCountDown = false;
        // Reaching the target exactly counts as a win; for example, a score of 100 against a total
        // of 100 calls GameSuccess.
        if (m_G6ContrallerManager.m_GameScore >= m_GameLevelInfo.m_TotalScore)
        {
            GameSuccess();
        }
        else
        {
            GameFail();
        }
    }

    /// <summary>
    /// 游戏继续
    /// </summary>
    private void ContinueGame()
    {
        m_IsContinue = true;
        // A continue restarts the countdown from the full level time, not from where it stopped.
        m_G4GameCountDown.CountDownNum = m_GameLevelInfo.m_LevelTime;

        m_G4GameCountDown.isCountDown = true;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    private void GameSuccess()
    {
        // The board is shown before m_GameLevelInfo is advanced, so it reports the level just
        // finished.
        int _levelID = m_GameLevelInfo.m_DifficultID;
        PersonalLevelInfo _curPersonalLevelInfo = m_GameLevelModule.GetLevelInfo();
        UnLockAchievement();
        // Level IDs are compared with the level count; for example, with 5 levels a finished ID of
        // 5 counts as the last level and the level module is left unchanged.
        if (_levelID >= m_LevelCount)
        {
            // 最后一关完成
            ShowScoreBoardWindow(true);
        }
        else
        {
            ShowScoreBoardWindow(true);

            // 进入下一关
            _levelID += 1;
            // Moves the level module to the next ID and reloads the difficulty, so a following
            // Init or continue uses the new time and target.
            m_GameLevelModule.SetCurrentLevelInfo(_levelID);
            m_GameLevelInfo = m_GameLevelModule.GetDifficultInfo();
        }
    }
    /// <summary>
    /// 游戏失败
    /// </summary>
    private void GameFail()
    {
        ShowScoreBoardWindow(false);
    }

    /// <summary>
    /// 解锁成就
    /// </summary>
    private void UnLockAchievement()
    {
        AchievementModule _module = GameModuleManager.getInstance().GetModule<AchievementModule>();

        List<int> _idList = new List<int>();
        // Each success reports progress of 1 to these three fixed achievement IDs.
        _idList.Add(1001);
        _idList.Add(1003);
        _idList.Add(1006);

        foreach (int _id in _idList)
        {
            _module.OnAchievementHandle(_id, 1);
        }
    }

    /// <summary>
    /// 显示计分板窗口
    /// </summary>
    /// <param name="_isSuccess"></param>
    private void ShowScoreBoardWindow(bool _isSuccess)
    {
        // Entries 1 and 2 of m_DifficultScoreList are read as the two score thresholds, so that
        // list needs at least three entries.
        ScoreBoardWindow _scoreBoardWindow = m_G6UIManager.m_ScoreBoardWindow.GetComponent<ScoreBoardWindow>();
        _scoreBoardWindow.Init(
            m_G6ContrallerManager.m_GameScore, 
            m_GameLevelInfo.m_DifficultScoreList[1], 
            m_GameLevelInfo.m_DifficultScoreList[2], 
            _isSuccess, 
            m_IsContinue, 
            m_GameLevelInfo.m_DifficultID, 
            m_GameLevelInfo.m_TotalScore, 
            LevelType.GARBAGE, 
            m_GameLevelInfo.m_AreaID, 
            m_GameLevelInfo.m_LevelID
            );
        m_G6UIManager.m_ScoreBoardWindow.SetActive(true);
    }
}
