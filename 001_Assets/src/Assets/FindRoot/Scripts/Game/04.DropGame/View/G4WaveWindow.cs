/*
 * Shows a wave badge by activating itself with the sprite at the given index; LeaveUI hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class G4WaveWindow : MonoBehaviour {

    public Image m_waveNum;
    public Sprite[] m_waveSprite;

    public void EnterUI(int index)
    {
        this.gameObject.SetActive(true);
        m_waveNum.sprite = m_waveSprite[index];
    }
    public void LeaveUI()
    {
        this.gameObject.SetActive(false);
    }
}
