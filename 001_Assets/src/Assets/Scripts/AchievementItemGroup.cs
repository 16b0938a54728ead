/*
 * Fills one achievement page by matching the child AchievementItem components, inactive ones
 * included, to the page's info list by index. Missing items are cloned from the first existing
 * one, or built empty when none exist. Extra items are hidden, and each shown item is initialised
 * with its info and the shared click handler.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 成就的一页：一组 AchievementItem，按本页的成就信息刷新
/// </summary>
public class AchievementItemGroup : MonoBehaviour
{
    /// <summary>
    /// 用本页的成就信息刷新成就项，不够的生成，多的隐藏
    /// </summary>
    public void Init(List<AchievementInfo> infoList, ClickItem clickItem)
    {
        List<AchievementItem> items = new List<AchievementItem>(GetComponentsInChildren<AchievementItem>(true));
        for (int i = items.Count; i < infoList.Count; i++)
        {
            items.Add(CreateItem(items, i));
        }
        for (int i = 0; i < items.Count; i++)
        {
            bool show = i < infoList.Count;
            items[i].gameObject.SetActive(show);
            if (show)
            {
                items[i].Init(infoList[i], clickItem);
            }
        }
    }

    /// <summary>
    /// 生成一个成就项：有现成的就复制第一个，没有就新建
    /// </summary>
    private AchievementItem CreateItem(List<AchievementItem> items, int index)
    {
        GameObject go;
        if (items.Count > 0)
        {
            // The clone is placed under the same parent as the first item, so it takes the same
            // place in the layout.
            go = Instantiate(items[0].gameObject, items[0].transform.parent);
        }
        else
        {
            go = new GameObject();
            go.transform.SetParent(transform, false);
            go.AddComponent<AchievementItem>();
        }
        go.name = "AchievementItem" + index;
        return go.GetComponent<AchievementItem>();
    }
}
