/*
 * Turns the items of an InfinityPackgeTool into pages that are stepped through with left and right
 * buttons. InitManager must run after the pages exist. It finds the list among the children or
 * siblings, stores the page count, size and direction, records the list's starting position once,
 * and wires the buttons. ShowPage then clamps the page, lays every page out at its offset, and
 * shows only the current one. It also shifts the list back by that offset, so the current page
 * sits where page 0 started.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 翻页工具：InfinityPackgeTool 的每个子项是一页，左右按钮翻页，只显示当前页
/// </summary>
public class ScrollPageTool : MonoBehaviour
{
    public Button m_leftButton;                 //上一页
    public Button m_rightButton;                //下一页
    private InfinityPackgeTool m_content;       //页的列表
    private int m_pageCount;
    private Vector2 m_pageSize;
    private bool m_isVertical;
    private int m_currentPage;
    private bool m_hasStartPos;
    private Vector3 m_contentStartPos;          //列表在第0页时的位置

    /// <summary>
    /// 初始化翻页
    /// </summary>
    /// <param name="pageCount">页数</param>
    /// <param name="pageSize">每页大小，相对于可视区域（one为一页占满）</param>
    /// <param name="isVertical">是否竖向翻页（否则横向）</param>
    /// <param name="startPage">起始页</param>
    public void InitManager(int pageCount, Vector2 pageSize, bool isVertical, int startPage)
    {
        m_content = FindContent();
        m_pageCount = pageCount;
        m_pageSize = pageSize;
        m_isVertical = isVertical;
        if (m_content != null && !m_hasStartPos)
        {
            m_contentStartPos = m_content.transform.localPosition;
            m_hasStartPos = true;
        }
        //注册翻页按钮（先移除，防止重复注册）
        if (m_leftButton != null)
        {
            m_leftButton.onClick.RemoveListener(OnLeftButtonClick);
            m_leftButton.onClick.AddListener(OnLeftButtonClick);
        }
        if (m_rightButton != null)
        {
            m_rightButton.onClick.RemoveListener(OnRightButtonClick);
            m_rightButton.onClick.AddListener(OnRightButtonClick);
        }
        ShowPage(startPage);
    }

    private void OnLeftButtonClick()
    {
        ShowPage(m_currentPage - 1);
    }

    private void OnRightButtonClick()
    {
        ShowPage(m_currentPage + 1);
    }

    /// <summary>
    /// 翻到某一页：列表移到该页，其他页隐藏，按钮到头不可点
    /// </summary>
    private void ShowPage(int page)
    {
        // A page count of 0 or 1 clamps every request to page 0, which leaves both buttons
        // disabled.
        m_currentPage = Mathf.Clamp(page, 0, Mathf.Max(0, m_pageCount - 1));
        if (m_content != null)
        {
            for (int i = 0; i < m_pageCount; i++)
            {
                Transform item = m_content.GetItem(i);
                if (item == null)
                {
                    continue;
                }
                item.localPosition = PageOffset(i);
                item.gameObject.SetActive(i == m_currentPage);
            }
            // For example, a view width of 800 and a page size x of 1 put page 2 at 1600, so the
            // list moves 1600 to the left of its start.
            m_content.transform.localPosition = m_contentStartPos - PageOffset(m_currentPage);
        }
        if (m_leftButton != null)
        {
            m_leftButton.interactable = m_currentPage > 0;
        }
        if (m_rightButton != null)
        {
            m_rightButton.interactable = m_currentPage < m_pageCount - 1;
        }
    }

    /// <summary>
    /// 第几页相对列表的位置
    /// </summary>
    private Vector3 PageOffset(int page)
    {
        // The view size is read on each call, so a resized view changes the offsets on the next
        // ShowPage.
        Vector2 viewSize = GetComponent<RectTransform>().sizeDelta;
        if (m_isVertical)
        {
            // Vertical pages run downward, hence the negative y.
            return new Vector3(0, -page * viewSize.y * m_pageSize.y, 0);
        }
        return new Vector3(page * viewSize.x * m_pageSize.x, 0, 0);
    }

    /// <summary>
    /// 找到页的列表：先找自己下面，再找同级
    /// </summary>
    private InfinityPackgeTool FindContent()
    {
        // The true argument also finds a list that is inactive.
        InfinityPackgeTool content = GetComponentInChildren<InfinityPackgeTool>(true);
        if (content == null && transform.parent != null)
        {
            content = transform.parent.GetComponentInChildren<InfinityPackgeTool>(true);
        }
        return content;
    }
}
