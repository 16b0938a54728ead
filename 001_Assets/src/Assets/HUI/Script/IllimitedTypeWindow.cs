/*
 * Shows an info panel whose close button removes its own listeners and hides the panel, so
 * InitIllimitedWindow must run again on each opening.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无尽模式介绍界面
/// </summary>
public class IllimitedTypeWindow : MonoBehaviour {

    /// <summary>
    /// 关闭窗口按钮
    /// </summary>
    public Button m_CloseButton;




    public void InitIllimitedWindow()
    {
      
            m_CloseButton.onClick.AddListener(OnClickCloseButton);
        
    }
    public void OnClickCloseButton()
    {
        m_CloseButton.onClick.RemoveAllListeners();
        this.gameObject.SetActive(false);
    }
}
