/*
 * Runs one timed needle round around the baby. On first enable, Init loads the modules and level
 * data, starts the countdown, prepares the UI, controller and baby, subscribes to events and
 * starts two repeating coroutines. One coroutine spawns needle groups at the level's interval, and
 * the other adds a fixed score at the level's score interval. When the countdown ends, settlement
 * stops both coroutines and compares the score with the level target. OnDisable runs Leave and
 * re-arms Init for the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class G7GameManager : MonoBehaviour {

    private GameModuleManager m_GameModuleManager;
    private GameLevelModule m_GameLevelModule;

    public G4GameCountDown m_G4GameCountDown;

    public GameLevelInfo m_GameLevelInfo;

    public G7GameModule m_G7GameModule;

    public G7UIManager m_G7UIManager;

    public G7GameController m_G7GameController;

    public G7SoundManager m_G7SoundManager;

    public SetWindow m_SetWindow;

    private G7LevelOnce m_G7LevelOnce;

    private NeedleGroupOnce m_NowNeedleOnce;

    public bool m_IsContinue;

    public bool m_IsPausl;

    public bool m_IsSuccess;

    /// <summary>
    /// Set in the constructor and read by NeedleGrid to check the pause flag.
    /// </summary>
    public static G7GameManager instance;

    public bool m_IsFirstGame = true;

    public G7GameManager()
    {
        instance = this;
    }

    private void OnEnable()
    {
        if (m_IsFirstGame)
        {
            Init();
            m_IsFirstGame = false;
        }
    }

    private void OnDisable()
    {
        Leave();
        // Re-arms Init, so each enable after a disable starts a fresh round.
        m_IsFirstGame = true;
    }

    private void InitModule()
    {
        m_GameModuleManager = GameModuleManager.getInstance();
        m_G7GameModule = m_GameModuleManager.GetModule<G7GameModule>();
        m_GameLevelModule = m_GameModuleManager.GetModule<GameLevelModule>();
    }

    private void Init()
    {
        Debug.Log("======>G7游戏初始化");

        InitModule();

        m_G4GameCountDown = G4GameCountDown.instance;
        m_GameLevelInfo = m_GameLevelModule.getCurrentGameInfo();
        G4GameCountDown.instance.InitCountDown(m_GameLevelInfo.time);
        m_G7UIManager.InitUI();
        // Module data is loaded before the level and baby data are read from it below.
        m_G7GameModule.InitDate();
        m_G7GameController.InitCtrl();

        m_IsContinue = false;
        // Clears any pause left over from an earlier round before the spawn loops start.
        GameContinue();
        m_G7LevelOnce = m_G7GameModule.GetG7LevelOnceByID(m_GameLevelInfo.level);

        m_SetWindow.m_GamePauseEvent += GamePause;
        m_SetWindow.m_GameContinueEvent += GameContinue;
        m_G7GameModule.m_ContinueG7GameEvent += ContinueGame;
        // Each subscription is removed in Leave, which keeps handlers from being attached twice
        // across enable and disable cycles.
        m_G4GameCountDown.countDownEvent += GameSettlement;

        RandomBabyData();
        StartCreateNeedeeGroup();

        m_G7SoundManager.PlayBGM();

    }

    private void Leave()
    {
        Time.timeScale = 1f;
        m_G7GameModule.ClearData();
        m_G7UIManager.LeaveUI();
        m_G7GameController.LeaveCtrl();
        BabyGrid.instance.ClearData();
        StopCreateNeedeeGroup();
        m_SetWindow.m_GamePauseEvent -= GamePause;
        m_SetWindow.m_GameContinueEvent -= GameContinue;
        m_G7GameModule.m_ContinueG7GameEvent -= ContinueGame;
        m_G4GameCountDown.countDownEvent -= GameSettlement;
    }

    /// <summary>
    /// 开始创建针头组
    /// </summary>
    private void StartCreateNeedeeGroup()
    {
        // Both coroutines are started by name so StopCreateNeedeeGroup can stop them with the
        // string overload.
        StartCoroutine("RandomNeedleGroup");
        StartCoroutine("AddScore");
    }

    private void StopCreateNeedeeGroup()
    {
        StopCoroutine("RandomNeedleGroup");
        StopCoroutine("AddScore");
    }

    IEnumerator RandomNeedleGroup()
    {
        while (true)
        {
            // WaitForSeconds runs on scaled time, so a time scale of 0 also holds this loop.
            yield return new WaitForSeconds(m_G7LevelOnce.m_IntervalsTime);
            // While paused the loop keeps waiting but skips spawning, so play resumes on the next
            // interval without a restart.
            if (!m_IsPausl)
            {
                RandomVaccineGroup();
            }
        }
    }

    IEnumerator AddScore()
    {
        while (true)
        {
            // Adds m_AddScore every m_ScoreTime seconds of unpaused play; for example, 2 points
            // every 3 seconds over 60 seconds gives 40 points.
            yield return new WaitForSeconds(m_G7LevelOnce.m_ScoreTime);
            if (!m_IsPausl)
            {
                m_G7GameController.AddScore(m_G7LevelOnce.m_AddScore);
            }
        }
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    private void GamePause()
    {
        m_IsPausl = true;
    }

    /// <summary>
    /// 游戏继续
    /// </summary>
    private void GameContinue()
    {
        m_IsPausl = false;
    }

    /// <summary>
    /// 生成一组针头组
    /// </summary>
    private void RandomVaccineGroup()
    {
        Debug.Log("======>创建针头实例");

        // The index range comes from the module's count for this level, and each drawn index is
        // used as a key into m_NeedleDic.
        int _index = Random.Range(0, m_G7GameModule.GetG7LevelDateLenght(m_GameLevelInfo.level));
        m_NowNeedleOnce = m_G7LevelOnce.m_NeedleDic[_index];
        m_G7UIManager.CreateAllNeedle(m_NowNeedleOnce);
    }

    private void RandomBabyData()
    {
        int _index = Random.Range(0, m_G7GameModule.GetG7AniDataLenght());
        G7BabyAniOnce _g7BabyAniOnce = m_G7GameModule.GetG7BabyAniOnceByID(_index);
        
        BabyGrid.instance.InitBaby(_g7BabyAniOnce);
    }


    /// <summary>
    /// 游戏结算
    /// </summary>
    private void GameSettlement()
    {
        // Freezes scaled time, then pauses and stops the spawn and score loops so no points are
        // added after the time runs out.
        Time.timeScale = 0;

        GamePause();
        StopCreateNeedeeGroup();
        m_G4GameCountDown.isCountDown = false;
        // Reaching the target exactly counts as a win.
        if (m_G7GameController.m_GameScore >= m_GameLevelInfo.score)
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
        // A continue restarts the countdown from the full level time and restarts both coroutines,
        // which Init also started.
        m_G4GameCountDown.CountDownNum = m_GameLevelInfo.time;

        m_G4GameCountDown.isCountDown = true;
        Time.timeScale = 1f;
        GameContinue();
        StartCreateNeedeeGroup();
    }


    /// <summary>
    /// 游戏暂停
    /// </summary>
    void PauseGame()
    {
        m_IsPausl = true;
        StopCreateNeedeeGroup();
        Time.timeScale = 0;
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    private void GameSuccess()
    {
        int _levelID = m_GameLevelInfo.level;
        PersonalLevelInfo _curPersonalLevelInfo = m_GameLevelModule.GetLevelInfo();
        UnLockAchievement();
        // The level is treated as the last one when its number is at least the level data's
        // m_LevelID.
        if (_levelID >= m_G7LevelOnce.m_LevelID)
        {
            // 最后一关完成
            ShowScoreBoardWindow(true);
        }
        else
        {
            // The board is shown before the level advances, so it reports the level just finished.
            ShowScoreBoardWindow(true);

            // 进入下一关
            _levelID += 1;
            m_GameLevelModule.SetCurrentLevelInfo(_levelID);
            m_GameLevelInfo = m_GameLevelModule.getCurrentGameInfo();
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
    }

    /// <summary>
    /// 显示计分板窗口
    /// </summary>
    /// <param name="_isSuccess"></param>
    private void ShowScoreBoardWindow(bool _isSuccess)
    {
        ScoreBoardWindow _scoreBoardWindow = m_G7UIManager.m_ScoreBoardWindow.GetComponent<ScoreBoardWindow>();
        // Score thresholds and area and level IDs come from the level module's difficulty info,
        // while the score and target come from m_GameLevelInfo. The board receives
        // LevelType.CINEMA.
        DifficultInfo _info = m_GameLevelModule.GetDifficultInfo();
        _scoreBoardWindow.Init(m_G7GameController.m_GameScore, _info.m_DifficultScoreList[1], _info.m_DifficultScoreList[2], _isSuccess, m_IsContinue, m_GameLevelInfo.level, m_GameLevelInfo.score, LevelType.CINEMA, _info.m_AreaID, _info.m_LevelID);
        m_G7UIManager.m_ScoreBoardWindow.SetActive(true);
    }
}
