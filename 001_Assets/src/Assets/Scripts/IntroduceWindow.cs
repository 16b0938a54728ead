/*
 * Shows the detail view of one achievement. EnterUI expects an AchievementInfo argument, fills the
 * icon, title and texts, and asks AchievementModule whether the entry is unlocked. That single
 * flag shows the unlock date and enables all three share buttons, each of which calls Share with
 * its platform and the current entry. LeaveUI removes the listeners EnterUI added, so reopening
 * does not double them.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroduceWindow : UIWindow
{
    public Image TitleImage;
    public Text TitleText;
    public Text DesText;
    public Text UnLockDesText;
    public Button closeButton;

    /// <summary>
    /// 成就解锁的日期
    /// </summary>
    public Text dataText;
    public GameObject datatextO;
    /// <summary>
    /// 解锁成就的稀有程度
    /// </summary>
    public int rarity;

    public Button m_shareWechatBtn;
    public Button m_shareQQBtn;
    public Button m_shareSinaBtn;

    private AchievementInfo m_infoData;

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        // Any other argument type makes this cast throw InvalidCastException.
        m_infoData = (AchievementInfo)o;
        closeButton.onClick.AddListener(CloseIntroduce);
        string blankStr = "        ";
        TitleImage.sprite = Resources.Load<Sprite>("ui/Sprites/Achievement1/achievements/" + m_infoData.m_icon);
        TitleText.text = m_infoData.m_name;
        // The blank prefix indents the first line of the description.
        DesText.text = blankStr + m_infoData.m_des;
        UnLockDesText.text = m_infoData.m_unlockdes;
        bool nowUnLock = GameModuleManager.getInstance().GetModule<AchievementModule>().CheckAchievementIsUnlock(m_infoData.m_id);
        if (nowUnLock)
        {
            PersonalAchievementInfo pInfo = GameModuleManager.getInstance().GetModule<AchievementModule>().GetPersonalAchievementInfoByID(m_infoData.m_id);
            // The date text joins the year, month and day of the personal record, with a unit
            // character after each.
            dataText.text = pInfo.year.ToString() + "年" + pInfo.month + "月" + pInfo.day + "日";
        }
        else
        {
            dataText.text = string.Empty;
        }
        // The date row and the share buttons follow the same unlock flag, so a locked entry cannot
        // be shared.
        datatextO.SetActive(nowUnLock);
        m_shareWechatBtn.interactable = nowUnLock;
        m_shareSinaBtn.interactable = nowUnLock;
        m_shareQQBtn.interactable = nowUnLock;
        m_shareWechatBtn.onClick.AddListener(ShareWechat);
        m_shareQQBtn.onClick.AddListener(ShareQQ);
        m_shareSinaBtn.onClick.AddListener(ShareSina);
    }

    public override void LeaveUI()
    {
        base.LeaveUI();
        m_shareWechatBtn.onClick.RemoveAllListeners();
        m_shareQQBtn.onClick.RemoveAllListeners();
        m_shareSinaBtn.onClick.RemoveAllListeners();
        closeButton.onClick.RemoveListener(CloseIntroduce);
    }

    public void CloseIntroduce()
    {
        UnDisplayWindow(UIName.IntroduceWindow);
    }

    void ShareQQ()
    {
        Share(SharePlatformType.QQZone);
    }

    void ShareWechat()
    {
        Share(SharePlatformType.wechatMoment);
    }

    void ShareSina()
    {
        Share(SharePlatformType.sinaWeibo);
    }

    void Share(SharePlatformType type)
    {
        ShareManager.Instace.ShareMessage(ShareWindow.achievement, type, m_infoData);
    }
}
