/*
 * A cloud covering one locked map area. A click first lets SetArea unlock the following area once
 * every star of this area is earned. It then either shows the mask, passing MoveCloud as what to
 * run next, or starts the cloud moving at once. While moving, Update slides and fades the cloud
 * each frame; once it is nearly invisible, it hides the cloud and unlocks every level button of
 * the area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 云
/// CloudGrid的下级
/// </summary>
public class CloudOnce : MonoBehaviour
{
    //主要ID
    public int m_AraeID;

    //云
    public Image m_Cloud;

    //云的按钮
    public Button m_CloudButton;

    //方向必要参数
    public MoveDisType m_MoveDisType = MoveDisType.left;

    //移动速度
    public float m_MoveSpeed;

    public Action<int, Action> m_ShowMask;

    //是否解锁
    public bool m_IsUnLock;

    //控制类
    private StarMapModule m_StarMapModule;

    private MapModule m_MapModule;

    //是否移动
    bool m_IsMove = false;

    List<MapLevelButtonGrid> m_MapLevelButtonGridList = new List<MapLevelButtonGrid>();

    //移动方向
    Vector3 m_MoveDis = Vector3.zero;

    //初始化
    public void InitCloudOnce(int _index, bool _IsUnLock, List<MapLevelButtonGrid> _mapLevelButtonGridList, Action<int, Action> _showMask)
    {
        // An area that is already unlocked just hides its cloud: no modules are fetched and no
        // click listener is added.
        if (_IsUnLock == true)
        {
            gameObject.SetActive(false);
            return;
        }
        m_StarMapModule = GameModuleManager.getInstance().GetModule<StarMapModule>();
        m_MapModule = GameModuleManager.getInstance().GetModule<MapModule>();

        m_MapLevelButtonGridList = _mapLevelButtonGridList;
        //区域ID
        m_AraeID = _index;
        //遮罩
        m_ShowMask = _showMask;
        m_IsUnLock = _IsUnLock;
        //按钮点击事件
        m_CloudButton.onClick.AddListener(OnClickCloudButton);
    }

    /// <summary>
    /// 离开窗口
    /// </summary>
    public void LeaveCloudOnce()
    {
        m_CloudButton.onClick.RemoveListener(OnClickCloudButton);
    }
    /// <summary>
    /// 设置方向
    /// </summary>
    public void MoveCloud()
    {
        // Only left and right set a direction; any other value keeps the previous direction, which
        // starts as zero.
        switch (m_MoveDisType)
        {
            case MoveDisType.left:
                m_MoveDis = Vector3.left;
                break;
            case MoveDisType.right:
                m_MoveDis = Vector3.right;
                break;
        }

        m_IsMove = true;
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="_dis">移动方向</param>
    public void Move(Vector3 _dis)
    {
        m_Cloud.transform.localPosition += _dis * m_MoveSpeed;
        m_Cloud.transform.GetComponent<CanvasGroup>().alpha -= 0.01f;
    }

    private void Update()
    {
        //若当前可以移动
        if (m_IsMove == true)
        {
            // Alpha drops by 0.01 per frame, so a fully opaque cloud moves for about 99 frames
            // before it hides.
            if (m_Cloud.transform.GetComponent<CanvasGroup>().alpha >= 0.02f)
            {
                Move(m_MoveDis);
            }
            else
            {
                this.gameObject.SetActive(false);
                m_IsMove = false;

                for (int i = 0; i < m_MapLevelButtonGridList.Count; i++)
                {
                    m_MapLevelButtonGridList[i].UnLockButton();
                }
            }
        }
    }

    public void OnClickCloudButton()
    {
        SetArea(m_AraeID);

        bool m_UnLock = false;

        // Only areas below 5 check the next area's lock. For area 5 and above m_UnLock stays
        // false, so the mask is always shown.
        if (m_AraeID < 5)
        {
            m_UnLock = m_StarMapModule.GetMapUnLockByID(m_AraeID + 1);

        }

        if (m_UnLock == false)
        {
            m_ShowMask(m_AraeID, MoveCloud);
            return;
        }
        MoveCloud();
    }

    /// <summary>
    /// 星星满足时解锁区域
    /// </summary>
    public void SetArea(int _index)
    {
        int m_AllStar = m_StarMapModule.GetAreaAllStarByID(_index);

        // Three stars per level: an area with 4 levels needs 12 stars, and 12 earned gives 12/12 =
        // 1, which unlocks area _index + 1.
        int m_LevelCount = m_MapModule.GetMapInfoOnceByID(_index).m_LeveDifficultList.Count * 3;
        //判定当前区域是否为解锁
        if (((float)(m_AllStar) / (float)m_LevelCount) >= 1)
        {
            GameModuleManager.getInstance().GetModule<StarMapModule>().OnMapUnLockHandle(_index + 1, true);
        }

    }

}
