/*
 * Holds the clouds over each map area. Init receives the mask callback and the map-grid
 * dictionary. InitCloudGrid passes one area's level buttons and lock state to that area's
 * CloudOnce, and LeaveCloudGrid detaches every cloud's click listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 云朵区域
/// </summary>
public class CloudGrid : MonoBehaviour
{
    public List<CloudOnce> m_CloudOnce = new List<CloudOnce>();

    public Dictionary<int, GameObject> m_AreaGridDic = new Dictionary<int, GameObject>();

    public Action<int, Action> m_ShowMask;


    public void Init(Action<int, Action> _action, Dictionary<int, GameObject> _objDic)
    {
        m_ShowMask = _action;
        m_AreaGridDic = _objDic;
    }

    public void InitCloudGrid(int _index, bool _isUnLock)
    {
        // Map grids are keyed from 1 while clouds are indexed from 0, so _index 0 reads grid key 1
        // and configures m_CloudOnce[0].
        List<Button> m_mapButtonList = m_AreaGridDic[_index + 1].GetComponent<MapGrid>().m_MapButtonList;
        List<MapLevelButtonGrid> m_MapLevelButtonGridList = new List<MapLevelButtonGrid>();

        for (int i = 0; i < m_mapButtonList.Count; i++)
        {
            MapLevelButtonGrid m_MlevelButton = m_mapButtonList[i].gameObject.GetComponent<MapLevelButtonGrid>();
            m_MapLevelButtonGridList.Add(m_MlevelButton);
        }
        
        m_CloudOnce[_index].InitCloudOnce(_index, _isUnLock, m_MapLevelButtonGridList, m_ShowMask);
    }

    public void LeaveCloudGrid()
    {
        for (int i = 0; i < m_CloudOnce.Count; i++)
        {
            m_CloudOnce[i].LeaveCloudOnce();
        }
    }
}
