/*
 * Rebuilds a row of digit images for a score under this transform.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class scoreItem : MonoBehaviour
{

    public GameObject m_scorePref;

    /// <summary>
    /// 初始化分数
    /// </summary>
    /// <param name="score"></param>
    public void InitScores(int score)
    {
        // Only active children are destroyed, so an inactive template child survives.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        List<int> digitList = new List<int>();
        // Zero or a negative score shows a single 0.
        if (score <= 0)
        {
            digitList.Add(0);
        }
        while (score > 0)
        {
            int num = score % 10;
            digitList.Add(num);
            score /= 10;
        }
        // Digits are extracted units first, so reversing puts them in reading order. For example,
        // 407 gives 7, 0, 4, then 4, 0, 7, with one instance each carrying the matching sprite.
        digitList.Reverse();
        for (int j = 0; j < digitList.Count; j++)
        {
            GameObject scoreItemObj = Instantiate(m_scorePref);
            scoreItemObj.SetActive(true);
            scoreItemObj.transform.SetParent(transform);
            scoreItemObj.GetComponent<RectTransform>().localScale = Vector3.one;
            scoreItemObj.transform.localPosition = Vector3.zero;
            scoreItemObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Sprites/num/JM_fenshu" + digitList[j]);
        }
    }

    
}
