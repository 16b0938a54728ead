/*
 * Runs one stored callback as soon as a pointer presses this object, not on release. A new
 * callback replaces the old one, and with none set a press does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 按下即触发的按钮（不等抬起）
/// </summary>
public class ButtonTool : MonoBehaviour, IPointerDownHandler
{
    private UnityAction m_downAction;   //按下时执行的事件

    /// <summary>
    /// 设置按下时执行的事件（重复设置会替换）
    /// </summary>
    public void ButtonDownAction(UnityAction action)
    {
        m_downAction = action;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_downAction != null)
        {
            m_downAction();
        }
    }
}
