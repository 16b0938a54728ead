/*
 * Displays one achievement as an icon button with a name label. Init stores the entry and the
 * click callback, then IsCheckUnLock picks one of three looks from two inputs: the module's unlock
 * check for m_id and the entry's own m_unlock flag. Only the two looks that show the real icon
 * wire the button to OnClickSelf, which hands the entry back to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    private ClickItem m_clickItem;
    public Button iconImage;
    public Text achieveName;
    public AchievementInfo currentInfo;

    public void Init(AchievementInfo info, ClickItem clickItem)
    {
        m_clickItem = clickItem;
        currentInfo = info;
        IsCheckUnLock();

    }

    public void OnClickSelf()
    {
        if (m_clickItem != null) m_clickItem(currentInfo);
    }

    /// <summary>
    /// 解锁与未解锁图标的设置
    /// </summary>
    public void IsCheckUnLock()
    {
        // Listeners are cleared first so that a repeated call does not stack a second OnClickSelf
        // listener.
        iconImage.onClick.RemoveAllListeners();
        bool nowLock = currentInfo.m_unlock == false;
        bool IsUnLock = GameModuleManager.getInstance().GetModule<AchievementModule>().CheckAchievementIsUnlock(currentInfo.m_id);
        ///是否解锁
        if (IsUnLock)
        {
            iconImage.GetComponent<Image>().color = Color.white;
            iconImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Sprites/Achievement1/achievements/" + currentInfo.m_icon);
            iconImage.onClick.AddListener(OnClickSelf);
            achieveName.text = currentInfo.m_name;
        }
        else
        {
            // Not unlocked and m_unlock false: a placeholder sprite and a fixed label, with no
            // click listener, so the button does nothing.
            if (nowLock)
            {
                iconImage.GetComponent<Image>().color = Color.white;
                iconImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Sprites/Achievement1/achievements/" + "CJ_wenhao2");
                achieveName.text = "尚未获得";
            }
            else
            {
                iconImage.GetComponent<Image>().color = Color.gray;
                iconImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Sprites/Achievement1/achievements/" + currentInfo.m_icon);
                iconImage.onClick.AddListener(OnClickSelf);
                achieveName.text = "尚未解锁";
            }
        }
    }

}
