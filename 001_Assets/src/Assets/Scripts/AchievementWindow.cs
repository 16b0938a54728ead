/*
 * Lists all achievements as pages. EnterUI clears leftover nodes, wires the close button and
 * builds the page data. InitAchieveItem splits the module's achievement values into lists of
 * m_pageItemCount entries, and m_packgeTool then calls SetItem with a page index and a transform
 * to fill an AchievementItemGroup. The click callback handed to each group opens IntroduceWindow
 * with the clicked entry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementWindow : UIWindow
{
    public Button closeButton;
    public Button RightButton;
    public Button LeftButton;
    public RectTransform[] AchievePage;
    Button achieveItemButton;
    public GameObject m_item;
    public InfinityPackgeTool m_packgeTool;
    public ScrollPageTool m_pageTool;
    public int m_pageItemCount;
    private List<GameObject> achieveNodes = new List<GameObject>();
    List<List<AchievementInfo>> m_ahievementData;

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        DestoryAllItem();
        //注册关闭按钮单击时间
        closeButton.onClick.AddListener(OnCloseButtonClick);
        InitAchieveItem();
    }

    public override void LeaveUI()
    {
        // Removes the listener EnterUI added, so reopening the window does not register it twice.
        closeButton.onClick.RemoveListener(OnCloseButtonClick);
        DestoryAllItem();
        base.LeaveUI();
    }

    public void DestoryAllItem()
    {
        if (achieveNodes.Count > 0)
        {
            for (int i = 0; i < achieveNodes.Count; i++)
            {
                Destroy(achieveNodes[i]);
            }
            achieveNodes.Clear();
        }
    }


    private void OnCloseButtonClick()
    {
        Close();
    }

    /// <summary>
    /// Paging example: with m_pageItemCount 3 and 7 entries, count wraps to 0 on the 4th and 7th
    /// entries. Each wrap bumps page and adds a list, giving pages of 3, 3 and 1. m_pageItemCount
    /// must be positive, since zero makes the modulo throw.
    /// </summary>
    private void InitAchieveItem()
    {
        Dictionary<int, AchievementInfo> achieveIfo = this.GetModule<AchievementModule>().getAchievementDic();
        m_ahievementData = new List<List<AchievementInfo>>();
        int count = 0;
        int page = 0;
        foreach (AchievementInfo entry in achieveIfo.Values)
        {
            if (count >= m_pageItemCount)
            {
                count %= m_pageItemCount;
                page++;
            }
            if (count == 0)
            {
                m_ahievementData.Add(new List<AchievementInfo>());
            }
            m_ahievementData[page].Add(entry);
            count++;
        }
        // Resetting the delegate before adding keeps exactly one SetItem subscription across
        // repeated entries.
        m_packgeTool.updateChildrenDelegate = null;
        m_packgeTool.updateChildrenDelegate += SetItem;
        m_packgeTool.SetAmount(m_ahievementData.Count, false);
        m_pageTool.InitManager(m_ahievementData.Count, Vector2.one, false, 0);
    }
    private void SetItem(int index, Transform trans)
    {
        // index is a page index into m_ahievementData.
        trans.GetComponent<AchievementItemGroup>().Init(m_ahievementData[index], ClickAchievementItem);
    }
    private void CreateAchievementItem(List<AchievementInfo> achievInfoList)
    {
        for (int i = 0; i < achievInfoList.Count; i++)
        {
            GameObject go = Instantiate(m_item);
            go.SetActive(true);
            go.transform.SetParent(AchievePage[achievInfoList[i].m_page]);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<AchievementItem>().Init(achievInfoList[i], ClickAchievementItem);
            achieveNodes.Add(go);
        }
    }

    private void ClickAchievementItem(AchievementInfo currentInfo)
    {
        DisplayWindow(UIName.IntroduceWindow, currentInfo);
    }
}
