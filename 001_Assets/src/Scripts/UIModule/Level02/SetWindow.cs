/*
 * Runs the in-level pause menu. Init wires the buttons and hides the panel. The settings button
 * pauses the game with Time.timeScale 0 and opens two AudioController toggles, and each exit path
 * puts timeScale back to 1. Home reports the area and level to IllimitedTypeModule and loads the
 * main scene. Restart clears the StarMapModule cache and reloads the current scene, while continue
 * or close clears that cache, releases the toggles and resumes. Start and OnDestroy send analytics
 * events through TakingDataManage, and OnDestroy's event includes the seconds played since
 * m_startTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetWindow : MonoBehaviour
{
    #region Handle
    //设置廊事件委托
    public SetWindowHangle m_setWindowEvent;
    //游戏暂停事件委托
    public GamePause m_GamePauseEvent;
    //游戏继续事件委托
    public GameContinue m_GameContinueEvent;
    //设置 按钮
    public Button m_set_Btn;
    //设置窗口对象
    public GameObject m_setWindow;
    //返回 按钮
    public Button m_home_Btn;
    //重来 按钮
    public Button m_restart_Btn;
    //继续 按钮
    public Button m_continue_Btn;
    //关闭 按钮
    public Button m_close_Btn;
    #endregion

    #region Params
    //音效 脚本
    public AudioController m_effectSound;
    //背景声音 脚本
    public AudioController m_backGroundMusic;
    //设置窗体自动消失 计算时间
    private float m_waitTime;
    #endregion

    //当前场景索引
    int m_AreaID;
    int m_LevelID;
    private DateTime m_startTime;
    #region Init
    void Start()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("GameStart_" + SceneManager.GetActiveScene().name, 1);
        TakingDataManage.OnEvent("GameStart_" + SceneManager.GetActiveScene().name, parameters);
        parameters.Clear();
        parameters.Add("FirstOpenGame", SceneManager.GetActiveScene().name);
        TakingDataManage.OpenFirstGame("FirstOpenGame", parameters);
        // Init also sets m_startTime, so the reported play time counts from whichever of Start and
        // Init ran later.
        m_startTime = System.DateTime.Now;
    }
    //设置界面相关初始化
    public void Init(int _areaIndex, int _levelIndex)
    {
        m_AreaID = _areaIndex;
        m_LevelID = _levelIndex;
        m_startTime = System.DateTime.Now;
        m_set_Btn.onClick.AddListener(OnSetButtonClick);
        m_home_Btn.onClick.AddListener(OnHomeButtonClick);
        m_restart_Btn.onClick.AddListener(OnRestartButtonClick);
        m_continue_Btn.onClick.AddListener(OnContinueButtonClick);
        // The close button shares the continue handler, so closing the panel also resumes the
        // game.
        m_close_Btn.onClick.AddListener(OnContinueButtonClick);
        m_setWindow.SetActive(false);
    }
    #endregion

    #region Button Event
    //显示设置界面
    void OnSetButtonClick()
    {
        Debug.Log("执行设置按钮事件");
        this.m_GamePauseEvent?.Invoke();
        m_setWindow.SetActive(true);
        // The float volumes are cast to int for toggles that take only 0 or 1. Each Init here is
        // paired with a LeaveWindow in OnContinueButtonClick.
        m_effectSound.Init((int)SoundManager.Instance().GetEffectSoundVolume, SoundManager.Instance().ChangeEffectSoundMusic,0);
        m_backGroundMusic.Init((int)SoundManager.Instance().GetBGSoundVolunme, SoundManager.Instance().ChangeBgSoundMusic,1);
        Time.timeScale = 0;
    }
    //返回主界面
    void OnHomeButtonClick()
    {
        Consts.IS_MAPTYPE = false;
        UnlockLevelOnce unlockLevel = new UnlockLevelOnce(m_AreaID,m_LevelID);
        GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().OnUnLockLevelHandle(unlockLevel);
        
        SceneManager.LoadScene("main");
        // Time.timeScale carries over into the loaded scene, so it is set back to 1 here and on
        // every other exit from the pause.
        Time.timeScale = 1;
    }
    //重新开始
    void OnRestartButtonClick()
    {
        GameModuleManager.getInstance().GetModule<StarMapModule>().ClearCache();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;
    }
    //继续游戏
    void OnContinueButtonClick()
    {
        GameModuleManager.getInstance().GetModule<StarMapModule>().ClearCache();
        this.m_GameContinueEvent?.Invoke();
        m_setWindow.SetActive(false);
        m_effectSound.LeaveWindow();//清除脚本缓存
        m_backGroundMusic.LeaveWindow();

        Time.timeScale = 1;
    }

    /// <summary>
    /// 帮助游戏3秒
    /// </summary>
    /// <param name="waitTime"></param>
    /// <returns></returns>
    IEnumerator ContinueGame(float waitTime)
    {
        SoundManager.Instance().PlaySound(SoundType.E_remainTime);
        float startTime = Time.realtimeSinceStartup;
        float showTime = 0;
        // Real time is used because timeScale may be 0 while this runs, and scaled time would not
        // advance then. After waitTime seconds the game is unpaused.
        while (Time.realtimeSinceStartup - startTime < waitTime)
        {
            if (Time.realtimeSinceStartup - startTime >= showTime)
            {
                showTime++;
            }
            yield return null;
        }
        Time.timeScale = 1;
    }
    #endregion

    #region Unregist
    private void OnDestroy()
    {
        TimeSpan playTime = System.DateTime.Now - m_startTime;
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("GameTime_" + SceneManager.GetActiveScene().name, playTime.TotalSeconds.ToString());
        TakingDataManage.OnEvent("GameTime_" + SceneManager.GetActiveScene().name, parameters);
        // Listeners are removed so the buttons keep no reference to this destroyed component.
        m_set_Btn.onClick.RemoveListener(OnSetButtonClick);
        m_home_Btn.onClick.RemoveListener(OnHomeButtonClick);
        m_restart_Btn.onClick.RemoveListener(OnRestartButtonClick);
        m_continue_Btn.onClick.RemoveListener(OnContinueButtonClick);
        m_close_Btn.onClick.RemoveListener(OnContinueButtonClick);
    }
    #endregion
}
