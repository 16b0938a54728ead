/*
 * Shows the end-of-round result panel for map levels (Consts.IS_MAPTYPE true) and for unlimited
 * play. Init records the outcome, works out the level to store and calls ShowWindow. ShowWindow
 * attaches the panel to the canvas, gathers the digit images and either offers a reward ad first
 * or goes straight to ShowScorePanel. ShowScorePanel draws the score and target digits and picks
 * titles and buttons by mode and outcome. In map mode it also passes score and level to
 * GameLevelModule.ChangeData. A granted reward ad hides the panel and resumes play through a
 * handler chosen by the current level id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreBoardWindow : UIWindow
{

    public CarGameHandler carGameEvent;
    public CarGameHandler g3GameEvent;
    public Button m_closeBut;
    public GameObject m_scoreGrid;//玩家当前格数载体
    public GameObject m_needScoreGrid;//玩家需要得分的格子载体
    public Image m_fireIcon;
    public GameObject m_hasHonor;
    public GameObject m_noHonor;
    public Text m_honorNum;
    public GameObject m_adRoot;
    public Button m_showAdButton;
    public Button m_cancelAdButton;
    public Button m_shareSinaButton;
    public Button m_shareQQButton;
    public Button m_shareWechatButton;

    public Button m_winHomeButton;
    public Button m_winRestartButton;
    public Button m_failHomeButton;
    public Button m_failRestartButton;
    public Button m_nextButton;
    public GameObject winTitle;
    public GameObject failTitle;
    public GameObject IllTitle;
    public GameObject scorePanel;
    private bool m_isGameWin;
    /// <summary>
    /// Assigned only in map mode, so in unlimited mode it keeps whatever value it last held, false
    /// by default.
    /// </summary>
    private bool m_isContinue;
    private int m_level;
    private int m_AreaID;
    private int m_LevelID;
    private int m_needScore;
    //滚分效果
    private int m_score;//玩家的得分
    public GameObject m_scoreEffectObj; //分值移动的载体
    public GameObject m_numPref;
    public Transform m_gridLayoutTrans;

    public GameObject m_TitleImage;
    public GameObject m_tTitleScore;
    public GameObject m_GetImage;
    public GameObject m_GetScore;
    /// <summary>凌晨之星单元</summary>
    public IllimitedStar m_IllimitedStar;
    
    /// <summary>无限关卡的复活次数</summary>
    public int m_ReBirthTimes = 0;
    
    //得分，目标分数渲染容器 & 队列
    private List<string> m_digitsList = new List<string>();
    private List<Image> m_scoreList = new List<Image>();
    /// <summary>
    /// Filled from the grid children in ShowWindow and then reversed, so index 0 is the grid's last
    /// child; DisplayScore and DisplayTarget pair index i with digit i of ScoreTool.SplitNumber.
    /// </summary>
    private List<Image> m_targetList = new List<Image>();//从高位到低位的容器
    /// <summary>
    /// The ad root is switched on and off here, and only the mode branches below decide whether it
    /// ends up visible or the score panel is shown instead.
    /// </summary>
    void ShowWindow(int score, int _targetScore, int _topScore)
    {
        Dictionary<string, System.Object> parms = new Dictionary<string, System.Object>() { { "GameWin_" + SceneManager.GetActiveScene().name, 1 } };
        TakingDataManage.OnEvent("GameWin_" + SceneManager.GetActiveScene().name, parms);
        m_adRoot.SetActive(true);
        m_showAdButton.onClick.AddListener(ShowAdButtonClick);
        m_cancelAdButton.onClick.AddListener(ShowScorePanel);
        m_score = score;
        transform.SetParent(FindObjectOfType<CanvasTarget>().transform);
        GetComponent<RectTransform>().localPosition = Vector3.one;
        GetComponent<RectTransform>().localScale = Vector3.one;
        m_closeBut.onClick.AddListener(OnCloseButtonClick);
        ChangeFireIcon(score);
        m_shareSinaButton.onClick.AddListener(ShareToWeibo);
        m_shareQQButton.onClick.AddListener(ShareToQQ);
        m_shareWechatButton.onClick.AddListener(ShareToWechat);


        //重置得分和需求分的容器
        m_scoreList.Clear();
        m_targetList.Clear();
        // Every score digit image is re-enabled on each call, and the lists are rebuilt from
        // scratch so repeated calls do not duplicate entries.
        for (int i = 0; i < m_scoreGrid.transform.childCount; i++)
        {
            m_scoreList.Add(m_scoreGrid.transform.GetChild(i).GetComponent<Image>());
            m_scoreGrid.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < m_needScoreGrid.transform.childCount; i++)
        {
            m_targetList.Add(m_needScoreGrid.transform.GetChild(i).GetComponent<Image>());
        }
        m_scoreList.Reverse();
        m_targetList.Reverse();
        m_adRoot.SetActive(false);
        scorePanel.SetActive(false);

        if (!m_isContinue && Consts.IS_MAPTYPE)
        {
            // In map mode the ad is offered only for a score in [target, top). For example, with
            // target 100 and top 300, a score of 150 offers the ad, while 300 or 90 goes straight
            // to the results.
            if (score >= _targetScore && score < _topScore)
            {
                m_adRoot.SetActive(true);
            }
            else
            {
                //清空状态
                TTAdManager.Instance.OnLoadExpressAd(TTadConsts.TTAdConsts.m_InteractionId);
                m_adRoot.SetActive(false);
                ShowScorePanel();
            }
        }
        else if (m_isContinue && Consts.IS_MAPTYPE)
        {
            TTAdManager.Instance.OnLoadExpressAd(TTadConsts.TTAdConsts.m_InteractionId);
            m_adRoot.SetActive(false);
            ShowScorePanel();
        }
        

        //无限关卡的时候。。。。
        if (!Consts.IS_MAPTYPE)
        {
            if (m_ReBirthTimes <= 3)
            {
                m_adRoot.SetActive(true);
            }
            else
            {
                TTAdManager.Instance.OnLoadExpressAd(TTadConsts.TTAdConsts.m_InteractionId);
                m_ReBirthTimes = 0;
                m_adRoot.SetActive(false);
                ShowScorePanel();
            }
        }
        
        
    }

    void OnRestartButtonClick()
    {
        // The time scale is set back to 1 before loading, so the reloaded scene does not start at
        // whatever scale the round left behind.
        Time.timeScale = 1;
        GameModuleManager.getInstance().GetModule<StarMapModule>().ClearCache();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void OnHomeButtonClick()
    {
        Time.timeScale = 1;
        // Clearing the map flag before loading the main scene means the next Init or ShowWindow
        // runs the unlimited branches unless something sets it again.
        Consts.IS_MAPTYPE = false;
        // The area and level ids saved by Init are handed to IllimitedTypeModule together with an
        // Event_Star message.
        UnlockLevelOnce UnlockLevelOnce = new UnlockLevelOnce(m_AreaID, m_LevelID);
        MessageManager.instance.SendMessage(MessageID.Event_Star);
        //取消锁定关卡的方法
        GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().OnUnLockLevelHandle(UnlockLevelOnce);
        GameModuleManager.getInstance().GetModule<StarMapModule>().ClearCache();
        SceneManager.LoadScene("main");
    }

    private void OnNextButtonClick()
    {
        Time.timeScale = 1;
        UnlockLevelOnce UnlockLevelOnce = new UnlockLevelOnce(m_AreaID, m_LevelID);
        MessageManager.instance.SendMessage(MessageID.Event_Star);
        //取消锁定关卡的方法
        GameModuleManager.getInstance().GetModule<IllimitedTypeModule>().OnUnLockLevelHandle(UnlockLevelOnce);
        SceneManager.LoadScene("main");
    }

    /// <summary>
    /// The level to store is the next level only when the round was won at or beyond maxLevel and
    /// that level is still below the level-list count. For example, with maxLevel 4, level 4, a win
    /// and 10 levels, it becomes 5. Every other case, including a loss or a replay of an earlier
    /// level, stores maxLevel.
    /// </summary>
    public void Init(int score, int _targerScore, int _topScore, bool isSucess, bool isContinue, int level, int needScore, LevelType type, int _areaIndex, int _levelIndex)
    {
        m_isGameWin = isSucess;
        if (Consts.IS_MAPTYPE)
        {
            m_isContinue = isContinue;
        }
        //无限关卡的复活次数
        if (!Consts.IS_MAPTYPE)
        {
            m_ReBirthTimes++;
        }
        if (level >= GameModuleManager.getInstance().GetModule<GameLevelModule>().GetLevelInfo().maxLevel && isSucess)
        {
            if (level < GameModuleManager.getInstance().GetModule<GameInfoModule>().getGameLevelList(type).Count)
            {
                level++;
            }
        }
        else
        {
            level = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetLevelInfo().maxLevel;
        }
        m_AreaID = _areaIndex;
        m_LevelID = _levelIndex;
        m_level = level;
		m_needScore = needScore;
        m_hasHonor.SetActive(false);
		m_noHonor.SetActive(true);
        ShowWindow(score, _targerScore, _topScore);
	}

	/// <summary>
	/// This overload only sets the outcome and shows the honor count. It does not call ShowWindow,
	/// so the panel is not attached or drawn by it.
	/// </summary>
	public void Init(int score, int honorNum, bool isSucess, bool isContinue)
	{
        m_isGameWin = isSucess;
        m_hasHonor.SetActive(true);
		m_noHonor.SetActive(false);
        m_honorNum.text = honorNum.ToString();
	}

	private void ShowAd()
	{
		m_adRoot.SetActive(true);
	}

	public void OnCloseButtonClick()
	{
		SceneManager.LoadScene("main");
	}

	/// <summary>
	/// Map mode requests the add-time reward video and unlimited mode the revive one, and both
	/// grant through ADRewardGivenCallBack.
	/// </summary>
	void ShowAdButtonClick()
	{
        if (Consts.IS_MAPTYPE)
        {
            TTAdManager.Instance.OnLoadRewardVideo(TTadConsts.TTAdConsts.m_RewardVideoAddTimeId, ADRewardGivenCallBack);
        }
        else
        {
            //无限关卡   复活
            TTAdManager.Instance.OnLoadRewardVideo(TTadConsts.TTAdConsts.m_RewardVideoFHId, ADRewardGivenCallBack);
        }
    }

    private void ShowScorePanel()
    {
        ShowScore(m_score);
        ChangeFireIcon(m_score);
		m_adRoot.SetActive(false);
		scorePanel.SetActive(true);

        // In unlimited mode there is no win or fail title, and the target row is hidden. The
        // earned-score image and number move to y = 58, and only the fail Home button stays
        // visible, centred at x = 0.
        if (!Consts.IS_MAPTYPE)
        {
            winTitle.SetActive(false);
            failTitle.SetActive(false);
            IllTitle.SetActive(true);
            m_TitleImage.SetActive(false);
            m_tTitleScore.SetActive(false);

            Vector3 tempGetImagePos = m_GetImage.transform.localPosition;
            Vector3 tempGetScorePos = m_GetScore.transform.localPosition;

            m_GetImage.transform.localPosition = new Vector3(tempGetImagePos.x, 58, tempGetImagePos.z);
            m_GetScore.transform.localPosition = new Vector3(tempGetScorePos.x, 58, tempGetScorePos.z);
            m_winRestartButton.gameObject.SetActive(false);
            m_winHomeButton.gameObject.SetActive(false);
            m_nextButton.gameObject.SetActive(false);
            m_failRestartButton.gameObject.SetActive(false);
            m_failHomeButton.gameObject.SetActive(true);
            m_failHomeButton.transform.localPosition = new Vector2(0, m_failHomeButton.transform.localPosition.y);
            m_failRestartButton.onClick.AddListener(OnRestartButtonClick);
            m_failHomeButton.onClick.AddListener(OnHomeButtonClick);
        }
        else
        {
            // Win shows Restart, Home and Next; failure shows only Restart and Home.
            if (m_isGameWin)
            {
                winTitle.SetActive(true);
                failTitle.SetActive(false);
                IllTitle.SetActive(false);
                m_winRestartButton.gameObject.SetActive(true);
                m_winHomeButton.gameObject.SetActive(true);
                m_nextButton.gameObject.SetActive(true);
                m_failRestartButton.gameObject.SetActive(false);
                m_failHomeButton.gameObject.SetActive(false);

                m_winRestartButton.onClick.AddListener(OnRestartButtonClick);
                m_winHomeButton.onClick.AddListener(OnHomeButtonClick);
                m_nextButton.onClick.AddListener(OnNextButtonClick);
            }
            else
            {
                winTitle.SetActive(false);
                failTitle.SetActive(true);
                IllTitle.SetActive(false);
                m_winRestartButton.gameObject.SetActive(false);
                m_winHomeButton.gameObject.SetActive(false);
                m_nextButton.gameObject.SetActive(false);
                m_failRestartButton.gameObject.SetActive(true);
                m_failHomeButton.gameObject.SetActive(true);
                m_failRestartButton.onClick.AddListener(OnRestartButtonClick);
                m_failHomeButton.onClick.AddListener(OnHomeButtonClick);
            }
            // Progress is written only in map mode, using the score from ShowWindow and the level
            // computed in Init.
            GameModuleManager.getInstance().GetModule<GameLevelModule>().ChangeData(m_score, m_level);
        }

    }

    private void ADRewardGivenCallBack() 
    {
        // Time scale goes back to 1 and this panel is hidden before the level's own continue logic
        // runs.
        Time.timeScale = 1;
        gameObject.SetActive(false);
        #region 根据当前关卡继续游戏
        LevelMenuInfo _data = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetCurrentLevelData;
        // Level ids not listed below only hide the panel, and a null event field makes the ?. call
        // do nothing.
        switch (_data.levelID)
        {
            case 10001:
            case 10003:
                GameModuleManager.getInstance().GetModule<G6GameMoudle>().ContinueGame();
                break;
            case 10002:
                g3GameEvent?.Invoke();
                break;
            case 10006:
                GameModuleManager.getInstance().GetModule<G4GameModule>().continueGame();
                break;
            case 10005:
                carGameEvent?.Invoke();
                break;
            case 10007:
                GameModuleManager.getInstance().GetModule<G7GameModule>().ContinueGame();
                break;
        }
        #endregion
    }
    private void ADCloseCallBack()
    {
        ShowScorePanel();
    }

	//---------分享QQ和微信---------
	private void ShareToQQ()
	{
		Share(SharePlatformType.QQZone);
	}

	private void ShareToWechat()
	{
		Share(SharePlatformType.wechatMoment);
	}
	//---------分享QQ和微信-------------
	//--------分享微博---------
	private void ShareToWeibo()
	{
		Share(SharePlatformType.sinaWeibo);
	}
	//-------分享微博------
	private void Share(SharePlatformType type)
	{
		PlayerInfoModule _playerModdule = GameModuleManager.getInstance().GetModule<PlayerInfoModule>();
        PlayerInfoData playerData = _playerModdule.GetPlayerInfoData();
        Sprite headIcon = _playerModdule.GetHeadIconDataById(playerData.m_headIconId).m_headIconSprite;
		ShareManager.Instace.ShareMessage(ShareWindow.score, type, headIcon);
	}
	//------------------------Logic----------
	//成绩展示代码

    #region 刷新火苗的代码
    /// <summary>
    /// 拿到分数，判断火苗
    /// </summary>
    /// <param name="score"></param>
    private void ChangeFireIcon(int score)
    {
        // The fire sprite is chosen by FireIconTool from its scoreboard set for the given score.
        m_fireIcon.sprite = FireIconTool.getCurrentFireIcon(score, FireIconTool.m_scrBrdFire);
    }
    #endregion


    #region 刷新分数和目标数值的显示
    /// <summary>
    /// 展示分数
    /// </summary>
    /// <param name="score"></param>
    private void ShowScore(int score)
    {
        // Children are walked from last to first and only active ones are destroyed, so any
        // inactive child under the layout is kept.
        for(int i = m_gridLayoutTrans.childCount; i > 0; i--)
        {
            if (m_gridLayoutTrans.GetChild(i-1).gameObject.activeSelf)
            {
                Destroy(m_gridLayoutTrans.GetChild(i - 1).gameObject);
            }
        }
        DisplayScore(score);
        DisplayTarget(m_needScore);
    }

    /// <summary>
    /// 展示得分数字
    /// </summary>
    /// <param name="score"></param>
    public void DisplayScore(int score)
    {
        List<int> nums = new List<int>();
        // Slots past the number of digits get the zero sprite, so a short number is padded with
        // zero images. For example, 35 on four slots fills slots 0 and 1 from its two digits and
        // slots 2 and 3 with zeros.
        if (score >= 0)
        {
            nums = ScoreTool.SplitNumber(score);
            for (int i = 0; i < m_scoreList.Count; i++)
            {
                int num = i < nums.Count ? nums[i] : 0;
                m_scoreList[i].sprite = Resources.Load<Sprite>("ui/Sprites/num/" + "JM_fenshu" + num);
                m_scoreList[i].SetNativeSize();
            }
        }
        else
        {
            // A negative score is drawn from its absolute value, and the minus sign goes into the
            // slot right after the digits at double scale. For example, -35 has two digits, so
            // slot 2 gets the sign.
            score = Mathf.Abs(score);
            nums = ScoreTool.SplitNumber(score);

            for (int i = 0; i < m_scoreList.Count; i++)
            {
                int num = i < nums.Count ? nums[i] : 0;
                m_scoreList[i].sprite = Resources.Load<Sprite>("ui/Sprites/num/" + "JM_fenshu" + num);
                
            }
            //负号处理
            m_scoreList[nums.Count].sprite = Resources.Load<Sprite>("ui/Sprites/num/" + "fuhao");
            m_scoreList[nums.Count].SetNativeSize();
            m_scoreList[nums.Count].transform.localScale = new Vector3(2, 2, 2);
        }

    }

    /// <summary>
    /// 展示目标分数
    /// </summary>
    /// <param name="score"></param>
    public void DisplayTarget(int score)
    {
        // Uses the same zero padding as DisplayScore, over the target digit images.
        List<int> nums = ScoreTool.SplitNumber(score);
        for (int i = 0; i < m_targetList.Count; i++)
        {
            int num = i < nums.Count ? nums[i] : 0;
            m_targetList[i].sprite = Resources.Load<Sprite>("ui/Sprites/num/" + "JM_fenshu" + num);
            m_targetList[i].SetNativeSize();
        }
    }
#endregion

    private void OnDestroy()
    {
        // The close button loses only its own handler, while the other buttons lose all of theirs.
        m_closeBut.onClick.RemoveListener(OnCloseButtonClick);
        m_showAdButton.onClick.RemoveAllListeners();
        m_cancelAdButton.onClick.RemoveAllListeners();
        m_winHomeButton.onClick.RemoveAllListeners();
        m_winRestartButton.onClick.RemoveAllListeners();
        m_failHomeButton.onClick.RemoveAllListeners();
        m_failRestartButton.onClick.RemoveAllListeners();
    }
}
