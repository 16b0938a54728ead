/*
 * Shows one countdown step: EnterUI activates the object and loads the light and number sprites
 * whose names end in the given second; Init and LeaveUI hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level01CutdownWindow : MonoBehaviour
{
    public Image m_LightImg;
    public Image m_CountImg;

    public void Init()
    {
        LeaveUI();
    }

    public void EnterUI(int second)
    {
        gameObject.SetActive(true);
        m_LightImg.sprite = Resources.Load<Sprite>("ui/Game_01/" + "JM_daojishi" + second);
        m_CountImg.sprite = Resources.Load<Sprite>("ui/Game_01/" + "JM_daojishishu" + second);
    }

    public void LeaveUI()
    {
        gameObject.SetActive(false);
    }
}
