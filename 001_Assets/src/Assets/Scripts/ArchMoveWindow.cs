/*
 * Shows a temporary banner with a name and an achievement icon by sliding it down onto the canvas,
 * holding it, and sliding it back. Init must run first: it parents the object to the
 * CanvasTarget's canvas, places it at the start position, starts Show and schedules destruction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArchMoveWindow : MonoBehaviour
{
    public Image m_icon;
    public Text m_name;
    /// <summary>
    /// The banner rests here and slides 267 units down to the target, e.g. y 1087 to 820.
    /// </summary>
    Vector2 m_startPos = new Vector2(0, 1087f);
    Vector2 m_targetPos = new Vector2(0, 820f);

    public void Init(string name,string icon)
    {
        transform.SetParent(FindObjectOfType<CanvasTarget>().transform);
        transform.GetComponent<RectTransform>().localScale = Vector3.one;
        GetComponent<RectTransform>().anchoredPosition = m_startPos;
        m_icon.sprite = Resources.Load<Sprite>("ui/Sprites/Achievement1/achievements/" + icon);
        m_name.text = name;
        StartCoroutine(Show());
        // 2.5 seconds matches Show's total: 0.5 in, 1.5 hold, 0.5 out.
        Invoke("DestroyObject",2.5f);
    }

    IEnumerator Show()
    {
        yield return move(m_targetPos);
        yield return new WaitForSeconds(1.5f);
        yield return move(m_startPos);
    }

    IEnumerator move(Vector2 targetPos)
    {
        Vector2 startPos = GetComponent<RectTransform>().anchoredPosition;
        //time记录已经过去的时间
        float currentTime = 0.0f;
        //移动过程，知道到达目标位置
        while (true)
        {
            //已经过去的时间累计
            currentTime += Time.deltaTime;
            //已经过去的时间占总时间的比例
            //Lerp求出当前的位置（根据起始位置、currentTime/time的比例）
            GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(startPos, targetPos, currentTime / 0.5f);
            //当位置与目标位置相同时候，说明到达目标位置，跳出循环
            if (GetComponent<RectTransform>().anchoredPosition == targetPos)
            {
                // Lerp clamps its fraction at 1, and Vector2 equality is approximate, so the loop
                // ends after about 0.5 seconds.
                break;
            }
            //每过一帧再执行之后的操作
            yield return null;
        }
    }

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
