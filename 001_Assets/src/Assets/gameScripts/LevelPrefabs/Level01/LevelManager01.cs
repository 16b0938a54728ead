/*
 * Runs one round of the level. Awake calls Init, which publishes the static instance, initialises
 * the NPC animation cache and the NPC manager, passes the current game info (area, level,
 * difficulty, target score) to the settings and score windows, then starts play and the background
 * music. GameSuccessed and GameFail lock the UI and, after half a second, open the score board.
 * The board's carGameEvent is wired to continueGame, which resumes play and marks the session as
 * continued, so later boards reuse the score instead of recalculating it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// LevelManager01
/// </summary>
public class LevelManager01 : MonoBehaviour {
    /// <summary>
    /// Set in Init, so the most recently initialised manager is the one every caller reaches.
    /// </summary>
    public static LevelManager01 instance;
    [SerializeField]
    NPCManager m_npcManager = null;
    [SerializeField]
    NPCAdimationModule m_npcAnimationModule;
    public Level01ScoreModule scoreModule = null;
    public Level01CutdownWindow cutDownWindow = null;
    public GameObject lockUIwindow = null;
    public SetWindow m_setWindow = null;
    public GameScoreWindow m_ScoreWindow = null;
    public bool m_isContinue = false;
    public GameObject scoreBoard;
       
    #region UnityFuncs
    // Use this for initialization
    public void Awake () {
        Init();
    }
   
    #endregion

    #region  Public funcs
    /// <summary>
    /// 进入游戏界面
    /// </summary>
    public void Init()
    {
        instance = this;
        m_npcAnimationModule.Init();
        // Runs before the reads of m_npcManager.curGameInfo below, so those windows are fed only
        // after the NPC manager has been given this level manager.
        m_npcManager.Init(this);
        m_setWindow.Init(m_npcManager.curGameInfo.m_AreaID, m_npcManager.curGameInfo.m_LevelID);
        m_ScoreWindow.Init();
        m_ScoreWindow.DisplayLevel(m_npcManager.curGameInfo.m_DifficultID);
        // Index 0 of m_DifficultScoreList is the target shown here; ShowScoreBoard also passes
        // indexes 1 and 2 to the board.
        m_ScoreWindow.DisplayTarget(m_npcManager.curGameInfo.m_DifficultScoreList[0]);
        StartGame();
        
        SoundManager.Instance().PlaySound(SoundType.g1_BGM1);

    }
    public void StartGame()
    {
        cutDownWindow.Init();
        // The lock window stays active once play is launched; ShowScoreBoard and continueGame are
        // what deactivate it.
        lockUIwindow.SetActive(true);
        m_npcManager.ExecutePlayGame();
    }

    public NPCAdimationModule getNpcAnimationModule()
    {
        return m_npcAnimationModule;
    }

    #endregion
    #region Private funcs
    /// <summary>
    /// 播放倒计时
    /// </summary>
    /// <param name="second"></param>
    private void ExecutePassGame(int second)
    {
        lockUIwindow.SetActive(true);
        if (second + 1 <= 3)
        {
            cutDownWindow.EnterUI(second + 1);
        }
        else
        {
            cutDownWindow.LeaveUI();
            lockUIwindow.SetActive(false);
        }

    }

    private IEnumerator ReadyTime()
    {
        yield return new WaitForSeconds(1f);
        SoundManager.Instance().PlaySound(SoundType.E_remainTime);
        yield return new WaitForSeconds(1.0f);
    }
    /// <summary>
    /// 游戏成功
    /// </summary>
    public void GameSuccessed()
    {
        lockUIwindow.SetActive(true);
        // The string overload resolves the coroutine by method name at runtime, so renaming
        // ShowScoreBoard breaks this call without a compile error; the bool becomes isSucess.
        StartCoroutine("ShowScoreBoard",true);
    }
    public void GameFail()
    {
        // The shake started here keeps running until continueGame stops it.
        m_npcManager.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.normal);
        lockUIwindow.SetActive(true);
        StartCoroutine("ShowScoreBoard", false);
    }

    /// <summary>
    /// Called through the score board's carGameEvent. It unsubscribes itself last, so the next
    /// ShowScoreBoard subscription leaves exactly one handler attached.
    /// </summary>
    private void continueGame()
    {
        m_npcManager.GetComponent<ShakeEffectTool>().StopShake();
        lockUIwindow.SetActive(false);
        // Nothing shown resets this flag, so after the first continue every later board skips
        // CalculateScore and is told the game was continued.
        m_isContinue = true;
        m_npcManager.ExecutePlayGame();
        scoreBoard.GetComponent<ScoreBoardWindow>().carGameEvent -= continueGame;
    }
    private IEnumerator ShowScoreBoard(bool isSucess)
    {
        yield return new WaitForSeconds(0.5f);
        lockUIwindow.SetActive(false);
        //奖杯加成只算一次：续玩后的分数已经带着加成
        if (!m_isContinue)
        {
            scoreModule.CalculateScore();
        }
        // The handler is attached before the board is activated and initialised, so it is in place
        // by the time the board can raise the event.
        scoreBoard.GetComponent<ScoreBoardWindow>().carGameEvent += continueGame;
        scoreBoard.SetActive(true);
        
        scoreBoard.GetComponent<ScoreBoardWindow>().Init(scoreModule.getScore(), m_npcManager.curGameInfo.m_DifficultScoreList[1], m_npcManager.curGameInfo.m_DifficultScoreList[2], isSucess, m_isContinue, m_npcManager.curGameInfo.m_DifficultID, m_npcManager.curGameInfo.m_DifficultScoreList[0], LevelType.BUS, m_npcManager.curGameInfo.m_AreaID, m_npcManager.curGameInfo.m_LevelID);
    }
    private IEnumerator ShowFailBoard()
    {
        yield return new WaitForSeconds(1f);
        lockUIwindow.SetActive(false);
        GameObject failBoard= Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/ui/FailBoardWindow"));
        failBoard.GetComponent<FailBoardWindow>().Init();
    }
    #endregion
    /// <summary>
    /// 达成成就判断
    /// </summary>
    /// <param name="AchievementId"></param>
    public void OnAchievementHandle(int AchievementId)
    {
        // Each call reports a progress step of 1 for the given achievement id.
        GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(AchievementId, 1);
    }
}
