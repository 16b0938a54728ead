/*
 * Drives the ad-to-unlock flow for one map area. InitAreaLockImage stores the mask object, area
 * index and callback, and wires the ad button. A click requests a reward video with UnLockArea as
 * its callback. UnLockArea hides the mask, unlocks the area in StarMapModule and then runs the
 * stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// 广告解锁
/// </summary>
public class AreaLockPanel : MonoBehaviour
{
    /// <summary>
    /// 黑幕
    /// </summary>
    public Image m_AreaLockImage;
    /// <summary>
    /// 看看广告按钮
    /// </summary>
    public Button m_AdButton;

    /// <summary>
    /// 遮罩窗口
    /// </summary>
    private GameObject m_MaskPanel;

    /// <summary>
    /// 需要解锁地区ID
    /// </summary>
    private int m_AreaID;


    private Action m_UnLockArea;

    public void InitAreaLockImage(GameObject _maskPanel, int _areaIndex, Action _action)
    {
        m_MaskPanel = _maskPanel;
        m_AreaID = _areaIndex;
        m_UnLockArea = _action;
        m_AdButton.onClick.AddListener(OnClickAdButton);
    }

    /// <summary>
    /// 看广告解锁区域
    /// </summary>
    public void OnClickAdButton()
    {
        TTAdManager.Instance.OnLoadRewardVideo(TTadConsts.TTAdConsts.m_RewardVideoUnLockAreaId, UnLockArea);
        // Clearing listeners stops repeat clicks from requesting more videos; a new
        // InitAreaLockImage call wires the button again.
        m_AdButton.onClick.RemoveAllListeners();
    }



    /// <summary>
    /// 解锁区域
    /// </summary>
    public void UnLockArea()
    {
        m_MaskPanel.SetActive(false);
        
        // The stored index is shifted by one, so index 0 is sent as 1.
        GameModuleManager.getInstance().GetModule<StarMapModule>().OnMapUnLockHandle(m_AreaID+1, true);
        m_UnLockArea();

    }


}
