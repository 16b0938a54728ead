/*
 * Sets up and runs one G4 level. On Awake it builds the G4GameModule, configures the countdown,
 * wires module events to its own handlers and to the NPC manager, UI and score window, and then
 * starts the first wave. A string-named ChangeNpc coroutine waits m_ChangeNpcTime, asks the module
 * to check the round, and schedules itself again until the difficulty's rounds run out. Failure
 * freezes time with Time.timeScale 0, and continueGame restores it. Both failure and a finished
 * success end at the shared final score board.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// G4管理方法。
/// </summary>
public class G4Manager : MonoBehaviour
{
    public ShakeEffectTool shakeTool;
    /// <summary>
    /// G4单例。
    /// </summary>
    public static G4Manager instance;

    /// <summary>
    /// G4的Npc生成管理器。
    /// </summary>
    public G4NpcManager m_NpcManager;
    /// <summary>
    /// G4的管理器。
    /// </summary>
    public G4GameModule m_gameModule;
    /// <summary>
    /// G4玩家操作控制器。
    /// </summary>
    public G4PlayController m_playController;
    /// <summary>
    /// G4UI的控制器。
    /// </summary>
    public G4UIController m_uiController;
    /// <summary>
    /// G4动画控制器。
    /// </summary>
    public G4PlayerAnimationModule m_ActionModule;
    /// <summary>
    /// 游戏是否继续的标识。
    /// </summary>
    public bool m_isContinue; 
    /// <summary>
    /// 当前关卡的难度标识。
    /// </summary>
    public int m_NowLevelIndex;
    /// <summary>
    /// 波次切换时的延迟。
    /// </summary>
    public float m_ChangeNpcTime;

    public SetWindow m_setWindow;

    public Transform effectCanvas;
    public GameScoreWindow scoreWindow;

    //无理模式hp控制器
    public IllimitedStar m_IllimitedStar;
    //最后一关的线屏幕中间最总积分板的bg
    public GameObject m_sBoard;



    public bool isGameRun = true;
    /// <summary>
    /// Cleared the first time CutDownTime runs.
    /// </summary>
    bool firstEnter = true;
    void Awake()
    {
        init();
    }
    void init()
    {
        // Resets Time.timeScale to 1, because ExecuteGameFail sets it to 0.
        Time.timeScale = 1;
        // Subscribes to the module held by GameModuleManager, not the m_gameModule created below.
        // OnDestroy removes this handler.
        GameModuleManager.getInstance().GetModule<G4GameModule>().g4gameEvent += continueGame;
        instance = this;
        m_gameModule = new G4GameModule();
        m_gameModule.Init(this);

        //关卡信息的初始化
        m_setWindow.Init(m_gameModule.gameLevelInfo.m_AreaID,m_gameModule.gameLevelInfo.m_LevelID);
        //设置参数信息
        if(Consts.IS_MAPTYPE)
        { G4GameCountDown.instance.InitCountDown(m_gameModule.gameLevelInfo.m_LevelTime);}
         else
        { G4GameCountDown.instance.InitCountDown(-1); } //时间限制
         // Only the difficulty's own ID is stored. Round data is looked up with this ID plus one.
         m_NowLevelIndex = m_gameModule.gameLevelInfo.m_DifficultID;


        // The module events are wired before StartGame, so the first wave and its round changes
        // reach these handlers.
        m_gameModule.m_WaveFinishEvent += ChangeWave;
        m_gameModule.g4sucessEvent += ExecuteGameSuccess;
        m_uiController.Init();
        m_ActionModule = new G4PlayerAnimationModule();
        m_NpcManager.Init(this);
        m_playController.Init();
        m_IllimitedStar.InitIllimitedStar();

        SoundManager.Instance().PlaySound(SoundType.g4_BGM3);

        // CutDownTime yields one frame before StartNewWave, so the score wiring and StartChangeNpc
        // below finish before the wave begins.
        StartGame();


        //设置积分板参数
        scoreWindow.DisplayTarget(m_gameModule.gameLevelInfo.m_DifficultScoreList[0]);
        scoreWindow.DisplayLevel(m_gameModule.gameLevelInfo.m_DifficultID);
        m_gameModule.m_scoreEvent += scoreWindow.DisplayScore;
        
        m_gameModule.m_scoreEvent += m_uiController.m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent;

        StartChangeNpc();



    }

    void ModuleUpdata()
    {
        // Stops when the current round reaches the round count. For example, with 3 rounds,
        // ChangeNpc stops after CheckRound moves m_currentRound to 3.
        if (m_gameModule.m_currentRound >= m_gameModule.GetG4OverInfoByID(m_gameModule.gameLevelInfo.m_DifficultID + 1).m_G4RoundInfoDic.Count)
        {
            // The string form of StopCoroutine only stops coroutines started by name, which is why
            // ChangeNpc is always started with a string.
            StopCoroutine("ChangeNpc");
            return;
        }
        m_ChangeNpcTime = m_gameModule.GetG4OverInfoByID(m_gameModule.gameLevelInfo.m_DifficultID + 1).m_G4RoundInfoDic[m_gameModule.m_currentRound].m_ChangeTime;
        StartCoroutine("ChangeNpc");
    }
    void StartChangeNpc()
    {
        // Stopping first keeps a single ChangeNpc chain running.
        StopCoroutine("ChangeNpc");
        StartCoroutine("ChangeNpc");
    }
    IEnumerator ChangeNpc()
    {
        // The first wait uses whatever m_ChangeNpcTime holds before ModuleUpdata sets it.
        // WaitForSeconds uses scaled time, so the wait stalls while timeScale is 0.
        yield return new WaitForSeconds(m_ChangeNpcTime);
        m_gameModule.CheckRound();

        ModuleUpdata();
    }




    void ExecutePassGame(int second)
    {
        m_uiController.m_lockUI.SetActive(true);
        // Seconds 0, 1 and 2 show countdown values 1 to 3. From 3 on, the countdown is hidden and
        // the UI is unlocked.
        if (second + 1 <= 3)
        {
            m_uiController.m_countDown.EnterUI(second + 1);
        }
        else
        {
            m_uiController.m_countDown.LeaveUI();
            m_uiController.m_lockUI.SetActive(false);
           

        }
    }


    void StartGame()
    {
        //切换场景的时候启动一次倒计时

        SoundManager.Instance().PlaySound(SoundType.E_remainTime);
        StartCoroutine("CutDownTime", 1);
    }

    /// <summary>
    /// 波次切换时的延迟。
    /// </summary>
    /// <param name="totalWave"></param>
    public void ChangeWave(int totalWave)
    {
        StartCoroutine("CutDownTime", totalWave);
    }


    /// <summary>
    /// 波次切换时的延迟。
    /// </summary>
    /// <param name="totalWave"></param>
    IEnumerator CutDownTime(int totalWave)
    {
        if (firstEnter)
        {
            firstEnter = false;
        }
        // Waits one frame before starting the wave.
        yield return null;
        m_NpcManager.StartNewWave();
    }
    /// <summary>
    /// 游戏继续。
    /// </summary>
    void continueGame()
    {
        // Recorded so the score board can tell that the player continued.
        m_isContinue = true;
        shakeTool.StartShake(ShakeEffectTool.ShakeEffectLevel.none);
        m_uiController.m_lockUI.SetActive(false);
        Time.timeScale = 1;
        m_NpcManager.ExecuteContinueGame();
        if (!Consts.IS_MAPTYPE)
        {
            // In endless mode the countdown is restarted with -1 and the HP display is reset. Map
            // mode gets 10 seconds.
            G4GameCountDown.instance.InitCountDown(-1);
            m_IllimitedStar.ResetHpEvent();
        }
        else
            G4GameCountDown.instance.InitCountDown(10); //时间限制
    }

    /// <summary>
    /// 游戏失败。
    /// </summary>
    public void ExecuteGameFail()
    {
        // Freezes scaled time, which pauses scaled-time waits such as ChangeNpc.
        Time.timeScale = 0;
        shakeTool.StartShake(ShakeEffectTool.ShakeEffectLevel.normal);

        ShowScoreBoard(false);
    }


    /// <summary>
    /// 游戏成功。
    /// </summary>
    public void ExecuteGameSuccess(G4RoundInfo info, bool isFinish)
    {
        // Only a finished success locks input, stops the NPCs and shows the board.
        if (isFinish)
        {
            m_uiController.m_lockUI.SetActive(true);
            m_NpcManager.ExecuteStopGame();

            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4003, 1);
            // Reports 4004 when the difficulty reached is at or above the level module's maxLevel.
            if (m_gameModule.gameLevelInfo.m_DifficultID >= GameModuleManager.getInstance().GetModule<GameLevelModule>().GetLevelInfo().maxLevel)
            {
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4004, 1);
            }
            ShowScoreBoard(true);
        }
    }

    /// <summary>
    /// 显示最终积分板
    /// </summary>
    public void ShowScoreBoard(bool isSucess)
    {
        // Stops the countdown before the board appears.
        G4GameCountDown.instance.isCountDown = false;
        m_sBoard.SetActive(true);
        m_sBoard.GetComponent<ScoreBoardWindow>().Init(m_gameModule.getScore(), m_gameModule.gameLevelInfo.m_DifficultScoreList[1], m_gameModule.gameLevelInfo.m_DifficultScoreList[2], isSucess, m_isContinue, m_gameModule.gameLevelInfo.m_DifficultID, m_gameModule.gameLevelInfo.m_DifficultScoreList[0], LevelType.CINEMA,
        m_gameModule.gameLevelInfo.m_AreaID, m_gameModule.gameLevelInfo.m_LevelID);


    }

    private void OnDestroy()
    {
        GameModuleManager.getInstance().GetModule<G4GameModule>().g4gameEvent -= continueGame;
    }

}
