/*
 * Runs account creation in two steps. EnterUI resets the window and hides the head-icon panel. The
 * join button validates the account and password, stores them in PlayerInfoModule and reveals the
 * head-icon panel; the confirm button then saves the chosen icon and closes the window. The icon
 * list is filled by InfinityPackgeTool calling SetItem, which maps a list index to a key of the
 * module's head-icon dictionary. Static regular expressions and CheckIsRegularText provide pattern
 * checks for phone, email, name, account and password text.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class SignUpWindow : UIWindow
{
    public GameObject m_signInPanel;
    public InputField m_accountInput;
    public InputField m_passwordInput;
    public InputField m_confirmPasswordInput;
    public Button m_joinInButton;
    public Text m_tipText;

    public GameObject m_headIconPanel;
    public Image m_headIconImage;
    private int m_headIconID;
    public InfinityPackgeTool m_infinityPackgeTool;
    public Button m_confirmButton;
    private Dictionary<int, string> m_headIconDic;
    private PlayerInfoModule m_module;
    public override void Init(UIWindowManager manager, GameModuleManager moduleManager)
    {
        base.Init(manager, moduleManager);
    }

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        RegisrtAllClickEvent();
        m_tipText.text = string.Empty;
        m_module = GetModule<PlayerInfoModule>();
        m_module.m_isNeedShowSignIn = false;
        //设置头像bagitem
        m_headIconDic = m_module.GetAllHeadIcon();
        // Clearing the delegate before adding leaves SetItem as the only handler, even when the
        // window is entered again.
        m_infinityPackgeTool.updateChildrenDelegate = null;
        m_infinityPackgeTool.updateChildrenDelegate += SetItem;
        m_infinityPackgeTool.SetAmount(m_headIconDic.Count, false);
        m_signInPanel.SetActive(true);
        m_headIconID = 0;
        // Picks the first key in enumeration order as the default icon; with an empty dictionary
        // the ID stays 0.
        foreach (var item in m_headIconDic)
        {
            m_headIconID = item.Key;
            break;
        }
        ChangeHeadIcon(m_module.GetHeadIconDataById(m_headIconID));
        // The panel stays active but is made invisible and unclickable through its CanvasGroup
        // until the account step succeeds.
        m_headIconPanel.GetComponent<CanvasGroup>().alpha = 0;
        m_headIconPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public override void LeaveUI()
    {
        base.LeaveUI();
    }

    public override void Close()
    {
        RemoveAllClickEvent();
        base.Close();
        
    }

    /// <summary>
    /// 注册所有点击事件
    /// </summary>
    private void RegisrtAllClickEvent()
    {
        m_joinInButton.onClick.AddListener(SignInJoinBtnClickEvent);
        m_confirmButton.onClick.AddListener(HeadIconConfirmBtnClickEvent);
    }

    /// <summary>
    /// 移除所有点击事件
    /// </summary>
    private void RemoveAllClickEvent()
    {
        m_joinInButton.onClick.RemoveAllListeners();
        m_confirmButton.onClick.RemoveAllListeners();
        m_infinityPackgeTool.updateChildrenDelegate = null;
    }

    private void SignInJoinBtnClickEvent()
    {
        // Checks run in this order and stop at the first failure, showing a single tip: empty
        // account, account length outside 6 to 12, either password empty, password length outside
        // 6 to 12, then a mismatch.
        if (string.IsNullOrEmpty(m_accountInput.text))
        {
            ShowTip("账号为空!");
            return;
        }
        if (m_accountInput.text.Length < 6 || m_accountInput.text.Length > 12)
        {
            ShowTip("请输入6-12位的账号!");
            return;
        }
        if (string.IsNullOrEmpty(m_passwordInput.text) || string.IsNullOrEmpty(m_confirmPasswordInput.text))
        {
            ShowTip("密码为空!");
            return;
        }
        if (m_passwordInput.text.Length < 6 || m_passwordInput.text.Length > 12)
        {
            ShowTip("请输入6-12位的密码!");
            return;
        }
        if (m_passwordInput.text != m_confirmPasswordInput.text)
        {
            ShowTip("两次输入的密码不一致!");
            return;
        }
        PlayerInfoModule.PlayerAccoutInfo accountInfo = new PlayerInfoModule.PlayerAccoutInfo();
        accountInfo.m_account = m_accountInput.text;
        accountInfo.m_password = m_passwordInput.text;
        m_module.SetPlayerAccountInfo(accountInfo);
        m_signInPanel.SetActive(false);
        m_headIconPanel.GetComponent<CanvasGroup>().alpha = 1;
        m_headIconPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    private void HeadIconConfirmBtnClickEvent()
    {
        m_module.SetHeadIcon(m_headIconID);
        Close();
    }

    void SetItem(int index, Transform t)
    {
        int headId = 0;
        int count = 0;
        // Walks the whole dictionary to find the key at position index. An index past the end
        // leaves headId at 0.
        foreach (var item in m_headIconDic)
        {
            if (count == index)
            {
                headId = item.Key;
            }
            count++;
        }
        // Old listeners are cleared so a transform that is filled again keeps only the handler for
        // its current icon.
        t.GetComponent<Button>().onClick.RemoveAllListeners();
        var data = m_module.GetHeadIconDataById(headId);
        // data is captured separately for each call, so each button selects the icon it was filled
        // with.
        t.GetComponent<Button>().onClick.AddListener(() => { ChangeHeadIcon(data); });
        t.GetChild(0).GetComponent<Image>().sprite = data.m_headIconSprite;
    }

    private void ChangeHeadIcon(HeadIconData data)
    {
        m_headIconImage.sprite = data.m_headIconSprite;
        m_headIconID = data.m_id;
    }

    private void ShowTip(string tipMess)
    {
        m_tipText.text = tipMess;
    }

    // 手机号验证
    static Regex _mobileregex = new Regex(@"^(13|15|18)[0-9]{9}$");
    // 邮箱验证
    static Regex _emailregex = new Regex(@"^[a-zA-Z0-9_.-]+@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*\.[a-zA-Z0-9]{2,6}$");
    // 姓名验证
    static Regex _nameregex = new Regex(@"^([\u4e00-\u9fa5]{1,20})$");
    //账号验证
    static Regex _accountgex = new Regex(@"^[\w]+$");
    //密码限制
    static Regex _passwordgex = new Regex(@"^(?![A-Za-z]+$)(?![A-Z\d]+$)(?![A-Z\W]+$)(?![a-z\d]+$)(?![a-z\W]+$)(?![\d\W]+$)\S{8,20}$");

    /// <summary>
    /// 如果字符串满足规定的正则表达式，为True，反之为False
    /// </summary>
    /// <param name="str"></param>
    /// <param name="regex"></param>
    /// <returns></returns>
    private bool CheckIsRegularText(string str, Regex regex)
    {
        // Null or empty text fails before the pattern is tried.
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        return regex.IsMatch(str);
    }
}
