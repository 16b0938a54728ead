/*
 * Runs the main menu window. Init wires each button to its handler, and LeaveUI removes them
 * again. The endless-mode button gets one of two handlers, chosen by whether IllimitedTypeModule
 * reports the mode unlocked. InitHook creates the persistent object once and may open the sign-in
 * window. The start and endless handlers set the global Consts mode flags before opening their
 * next window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainWindow : UIWindow
{
    public Button m_startBtn;

    public Button m_IllimitedBtn;

    public Button rankBtn;

    public Button m_achieveBtn;

    public Button m_mainSetBtn;

    public GameObject dontDestroyObj;

    public Button m_loginQQButton;
    public Button m_loginWechatButton;
    public Button m_cancelAllLoginButton;
    public IllimitedTypeWindow m_LockIllimitedType;

    public override void Init(UIWindowManager manager, GameModuleManager moduleManager)
    {
        base.Init(manager, moduleManager);
        InitMainWindow();
    }

    public override void LeaveUI()
    {
        base.LeaveUI();
        m_startBtn.onClick.RemoveListener(OnStartBtnClick);
        // RemoveAllListeners is used here because either of two handlers may have been attached in
        // InitMainWindow.
        m_IllimitedBtn.onClick.RemoveAllListeners();
        rankBtn.onClick.RemoveListener(OnRankBtnClick);
        m_achieveBtn.onClick.RemoveListener(OnAchieveBtnClick);
        m_mainSetBtn.onClick.RemoveListener(OnSetBtnClick);
        m_loginQQButton.onClick.RemoveListener(LoginTestQQ);
        m_loginWechatButton.onClick.RemoveListener(LoginTestWEchat);
        m_cancelAllLoginButton.onClick.RemoveListener(CancelLogin);
    }
    public override void InitHook()
    {
        base.InitHook();
        // Instantiating only when no DontDestroyThis instance exists keeps repeated visits to this
        // window from creating duplicates.
        if (DontDestroyThis.Instance == null)
        {
            Instantiate(dontDestroyObj).gameObject.SetActive(true);
        }
        if (GetModule<PlayerInfoModule>().m_isNeedShowSignIn)
        {
            DisplayWindow(UIName.SignUpWindow, null);
        }
    }

    public void InitMainWindow()
    {

        m_startBtn.onClick.AddListener(OnStartBtnClick);
        rankBtn.onClick.AddListener(OnRankBtnClick);
        m_achieveBtn.onClick.AddListener(OnAchieveBtnClick);
        m_mainSetBtn.onClick.AddListener(OnSetBtnClick);
        m_loginQQButton.onClick.AddListener(LoginTestQQ);
        m_loginWechatButton.onClick.AddListener(LoginTestWEchat);
        m_cancelAllLoginButton.onClick.AddListener(CancelLogin);
        // The unlock state is read only at init, so if it changes while this window is open, the
        // button keeps its old handler until InitMainWindow runs again.
        if (GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().m_IsUnLockIllimited == true)
        {
            m_IllimitedBtn.onClick.AddListener(OnIllimitedBtnShowClick);
        }
        else
        {
            m_IllimitedBtn.onClick.AddListener(OnIllimiteBtnNotShowClick);
        }

        // The login buttons are wired above but hidden here, so their handlers are unreachable
        // until something reactivates them.
        m_loginQQButton.gameObject.SetActive(false);
        m_loginWechatButton.gameObject.SetActive(false);
        m_cancelAllLoginButton.gameObject.SetActive(false);

        // Each init logs in anonymously with the device ID.
        TakingDataManage.Login(TakingDataManage.GetDeviceId(), AccountType.ANONYMOUS);
    }

    private void LoginTestQQ()
    {
        ShareManager.Instace.LoginOnOhterPlatform(LoginPlatformType.QQ);
    }

    private void LoginTestWEchat()
    {
        ShareManager.Instace.LoginOnOhterPlatform(LoginPlatformType.weChat);
    }

    private void CancelLogin()
    {
        ShareManager.Instace.CancelAuthorize();
    }

    #region 按钮点击事件处理
    private void OnStartBtnClick()
    {
        // IS_MAPTYPE true selects map mode, and OnIllimitedBtnShowClick sets it false for endless
        // mode; the star map config is loaded before MapWindow opens.
        Consts.IS_MAPTYPE = true;
        Consts.IS_GAME = true;
        GameModuleManager.getInstance().GetModule<StarMapModule>().LoadConfig();
        ShowWindow(UIName.MapWindow, null);
    }

    private void OnIllimitedBtnShowClick()
    {
        Consts.IS_MAPTYPE = false;
        Consts.IS_GAME = true;
        ShowWindow(UIName.SeleteWindow, null);
    }

    private void OnIllimiteBtnNotShowClick()
    {
        // The info window strips its close listener when it closes, so it is activated and
        // re-initialised on every click.
        m_LockIllimitedType.gameObject.SetActive(true);
        m_LockIllimitedType.InitIllimitedWindow();
    }

    private void OnRankBtnClick()
    {
    }

    private void OnAchieveBtnClick()
    {
        ShowWindow(UIName.AchievementWindow, null);
    }

    private void OnSetBtnClick()
    {
        ShowWindow(UIName.MainSetWindow, null);
    }
    #endregion
    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        Debug.Log("main windoe show UI");
    }

}
