/*
 * Starts the game from a MonoBehaviour. Start keeps m_DontDestroy across scene loads, initialises
 * its TTAdManager and the log folder, and makes sure the save files exist. It then sets up the
 * module layer, the UI windows and their events, in that order. Consts.IS_MAPTYPE decides whether
 * the map window opens on top of the login window. GetManager looks up the scene's instance on
 * first use and caches it in a static field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// GameMagager
/// </summary>
public class GameManager : MonoBehaviour {

    #region Variables
    private bool m_IsMapType = false;
    [SerializeField]
    private UIWindowManager m_uiWindowManager = null;
    private DataManager m_dataManager;
    ChangeSceneManager m_changeSceneManager = null;
    public bool isCanClickScence = true;
    public GameObject m_DontDestroy = null;
    private static GameManager m_manager;
    #endregion
    #region UnityFuntion
    // Use this for initialization
    public void Start () {
        // 面板检查
        DontDestroyOnLoad(m_DontDestroy);
        m_DontDestroy.GetComponent<TTAdManager>().InitTTAdSDK();
        m_changeSceneManager = GetComponent<ChangeSceneManager>();
        string filePath = Application.persistentDataPath + "/log/";
        LogWrapper.Init(filePath);
        #region 初始化xml配置
        m_dataManager = new DataManager();
        // The save files are created here, before any module below is initialised or loads its
        // config.
        m_dataManager.Init();
        #endregion
        #region 初始化data
        GameModuleManager.getInstance().Init();
        GameModuleManager.getInstance().LoadAllLogicConfig();

        ///初始化UI
       
        m_uiWindowManager.Init(GameModuleManager.getInstance());
        GameModuleManager.getInstance().InitEvent();
        GameModuleManager.getInstance().GetModule<StarMapModule>().ClearCache();
        #endregion
        if (Consts.IS_MAPTYPE)
        {
            Consts.IS_FIRST_GAME = false;
            //直接跳转至地图
            m_uiWindowManager.ShowWindow(UIName.LoginWindow, null);
            m_uiWindowManager.ShowWindow(UIName.MapWindow, null);
        }
        else
        {
            m_uiWindowManager.ShowWindow(UIName.LoginWindow, null);
        }
        m_uiWindowManager.InitHook();
    }
    #endregion

    #region Public Funcs
    public void Reset()
    {
        // Reset runs the whole Start sequence again, including DataManager.Init. Its CreateXml
        // calls skip files that already exist.
        Start();
    }
    
    public static GameManager GetManager()
    {
        // FindObjectOfType runs only while nothing is cached.
        if(m_manager==null)
        {
            m_manager = FindObjectOfType<GameManager>();
            
        }
        return m_manager;
    }

    public UIWindowManager GetUIWindowManager()
    {
        return m_uiWindowManager;
    }
    public ChangeSceneManager getSceneManager()
    {
        return m_changeSceneManager;
    }
    #endregion
}
