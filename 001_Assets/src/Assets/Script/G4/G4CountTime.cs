/*
 * Shows or hides this countdown overlay; each EnterUI call activates it and swaps the number image
 * to the sprite named for the given second.
 */
using UnityEngine;
using UnityEngine.UI;

public class G4CountTime : MonoBehaviour
{
    public Image m_LightImg;
    public Image m_CountImg;

    public void Init()
    {
        LeaveUI();
    }
    public void EnterUI(int second)
    {
        this.gameObject.SetActive(true);
        m_CountImg.sprite = Resources.Load<Sprite>("ui/Game_01/JM_daojishishu" + second);
    }

    public void LeaveUI()
    {
        this.gameObject.SetActive(false);
    }
}
