/*
 * Lays out a row of reused child items. SetAmount grows the pool from a template, places the first
 * count items side by side at multiples of the template width, hides the rest, and hands each
 * shown item to the refresh delegate. The starting local position is recorded on the first call so
 * that later calls can snap the list back. GetItem gives other code, such as the page tool, access
 * to the pooled items by index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 列表排列工具：按数量生成（复用）子项，排成一行，每个子项用委托刷新
/// </summary>
public class InfinityPackgeTool : MonoBehaviour
{
    //刷新子项的委托（子项索引，子项）
    public delegate void UpdateChildrenDelegate(int index, Transform trans);

    public UpdateChildrenDelegate updateChildrenDelegate;
    public GameObject m_item;                                   //子项模板（预制体，或者本物体下隐藏的模板子物体）
    private List<Transform> m_items = new List<Transform>();    //已生成的子项
    private bool m_hasStartPos;
    private Vector3 m_startPos;                                 //列表的起始位置

    /// <summary>
    /// 设置子项数量：不够的生成，多的隐藏，显示的逐个刷新
    /// </summary>
    /// <param name="count">子项数量</param>
    /// <param name="keepPosition">是否保持当前位置（否则回到开头）</param>
    public void SetAmount(int count, bool keepPosition)
    {
        if (!m_hasStartPos)
        {
            m_startPos = transform.localPosition;
            m_hasStartPos = true;
        }
        if (!keepPosition)
        {
            transform.localPosition = m_startPos;
        }
        //去掉已被销毁的子项
        m_items.RemoveAll(t => t == null);
        GameObject template = GetTemplate();
        for (int i = m_items.Count; i < count; i++)
        {
            if (template == null)
            {
                Debug.LogError("InfinityPackgeTool 没有子项模板: " + name);
                break;
            }
            GameObject go = Instantiate(template, transform);
            go.name = template.name + i;
            m_items.Add(go.transform);
        }
        // The width comes from the template's RectTransform; item i sits at i times that width, so
        // item 3 is at 300 for a template 100 wide.
        Vector2 cellSize = template != null ? template.GetComponent<RectTransform>().sizeDelta : Vector2.zero;
        for (int i = 0; i < m_items.Count; i++)
        {
            Transform item = m_items[i];
            bool show = i < count;
            if (show)
            {
                item.localPosition = new Vector3(i * cellSize.x, 0, 0);
            }
            item.gameObject.SetActive(show);
            if (show && updateChildrenDelegate != null)
            {
                updateChildrenDelegate(i, item);
            }
        }
    }

    /// <summary>
    /// 取第几个子项，没有返回null
    /// </summary>
    public Transform GetItem(int index)
    {
        if (index < 0 || index >= m_items.Count)
        {
            return null;
        }
        return m_items[index];
    }

    /// <summary>
    /// 子项模板：没有指定就用第一个子物体，模板子物体本身隐藏
    /// </summary>
    private GameObject GetTemplate()
    {
        if (m_item == null && transform.childCount > 0)
        {
            m_item = transform.GetChild(0).gameObject;
        }
        if (m_item != null && m_item.transform.parent == transform)
        {
            // A template that is a child is hidden so it never shows as an extra item; it is never
            // added to m_items.
            m_item.SetActive(false);
        }
        return m_item;
    }
}
