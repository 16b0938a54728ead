/*
 * Makes an image blink by swapping its sprite every m_waitTime seconds until the coroutine or
 * object stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class G5LightChange : MonoBehaviour {

    public Sprite[] m_lightSprites;
    public float m_waitTime;
    public Image m_image;
    private int m_index;

    public void Init()
    {
        m_image = this.GetComponent<Image>();
        StartCoroutine("ChangeSprite");
    }

    IEnumerator ChangeSprite()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_waitTime);
            m_image.sprite = m_lightSprites[m_index];
            // The index cycles 0, 1, 0, 1, so only the first two sprites are used and the array
            // needs at least two.
            m_index = (m_index + 1) % 2;
            m_image.SetNativeSize();
            yield return null;
        }
    }
}
