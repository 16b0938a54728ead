/*
 * Controls the map's mask overlay. InitMask wires the close button and hides the mask unless
 * Consts.IS_FIRST_GAME is set. Closing records first-game data through StarMapModule. ShowMask
 * reuses the overlay as an ad-unlock prompt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遮罩模块
/// </summary>
public class MapMask : MonoBehaviour
{
    //关闭遮罩
    public Button m_MaskButton;
    //备注-遮罩第一个界面
    public Image m_FirstImage; 
    //广告解锁
    public AreaLockPanel m_AreaLockImage;

    /// <summary>
    /// 初始化遮罩
    /// </summary>
    public void InitMask()
    {


        m_MaskButton.onClick.AddListener(OnClickCloseMask);

        if (Consts.IS_FIRST_GAME == false)
        {
            gameObject.SetActive(false);
        }
    }

    public void LeaveMask()
    {


        m_MaskButton.onClick.RemoveListener(OnClickCloseMask);
    }

    /// <summary>
    /// 关闭遮罩
    /// </summary>
    public void OnClickCloseMask()
    {
        //切换第一次游戏数值
        GameModuleManager.getInstance().GetModule<StarMapModule>().SaveFirstGameData();
        gameObject.SetActive(false);
    }

   public void ShowMask(int _areaIndex,System.Action _action)
   {
        // Passing this object lets AreaLockPanel.UnLockArea hide the whole mask after a successful
        // unlock.
        m_AreaLockImage.InitAreaLockImage(this.gameObject, _areaIndex,_action);
        //关闭第一界面
        m_FirstImage.gameObject.SetActive(false);
        //开启广告解锁界面
        m_AreaLockImage.gameObject.SetActive(true);
   }
}
