/*
 * Shows a two-button dialog that stores a callback and an argument for each button. A click passes
 * that button's stored argument to its callback once. CloseDialog hides the object and detaches
 * the listeners ShowDialog attached.
 */
using UnityEngine;
using UnityEngine.UI;
public class MsgBoxWindow : MonoBehaviour
{
    //--------ui----------
    public Button m_rightBtn;
    public Button m_leftBtn;

    //--------数据---------
    public object m_rightO;
    public object m_leftO;
    public ClickButton m_rightClick;
    public ClickButton m_leftClick;
    
    public void ShowDialog(ClickButton rightBtn, object rightO, ClickButton leftBtn, object leftO)
    {
        gameObject.SetActive(true);
        m_rightClick = rightBtn;
        m_leftClick = leftBtn;
        m_rightO = rightO;
        m_leftO = leftO;
        m_rightBtn.onClick.AddListener(ClickRightBtn);
        m_leftBtn.onClick.AddListener(ClickLeftBtn);
    }
    private void ClickLeftBtn()
    {
        if (m_leftClick != null)
        {
            m_leftClick.Invoke(m_leftO);
            // Clearing both means later clicks on this button do nothing until ShowDialog stores a
            // new callback.
            m_leftClick = null;
            m_leftO = null;
        }
    }
    private void ClickRightBtn()
    {
        if (m_rightClick != null)
        {
            m_rightClick.Invoke(m_rightO);
            m_rightClick = null;
            m_rightO = null;
        }
    }
    public void CloseDialog()
    {
        gameObject.SetActive(false);
        // Removing here stops listeners from piling up across repeated ShowDialog and CloseDialog
        // pairs.
        m_rightBtn.onClick.RemoveListener(ClickRightBtn);
        m_leftBtn.onClick.RemoveListener(ClickLeftBtn);
    }
}
