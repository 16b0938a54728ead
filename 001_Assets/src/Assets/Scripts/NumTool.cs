/*
 * Shows a non-negative integer with one Image per digit, the most significant digit on the left.
 * SetNum splits the number with ScoreTool and makes sure enough images exist, either by collecting
 * child Images or by adding new ones. It then sets each digit sprite by the name prefix plus the
 * digit, and hides unused images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用数字图片显示一个数（剩余个数、分数等）
/// </summary>
public class NumTool : MonoBehaviour
{
    /// <summary>
    /// 数字图片，从左到右（场景设置；为空时取子物体上的Image，位数不够时补上）
    /// </summary>
    public List<Image> m_numList = new List<Image>();

    /// <summary>
    /// 数字图片名的前缀，图片在 ui/Sprites/num/ 下，如 JM_fenshu0 ~ JM_fenshu9
    /// </summary>
    public string m_numName = "JM_fenshu";

    /// <summary>
    /// 显示数字，高位在左；负数显示为0
    /// </summary>
    /// <param name="num"></param>
    public void SetNum(int num)
    {
        if (num < 0)
        {
            num = 0;
        }

        //个位在前
        List<int> nums = ScoreTool.SplitNumber(num);
        InitNumImage(nums.Count);

        for (int i = 0; i < m_numList.Count; i++)
        {
            Image image = m_numList[i];
            if (image == null)
            {
                continue;
            }
            if (i < nums.Count)
            {
                image.gameObject.SetActive(true);
                // Digits arrive units first, so image i takes the digit at Count-1-i; for 507 the
                // images show 5, 0 and 7.
                image.sprite = ResourceManager.Load<Sprite>(m_numName + nums[nums.Count - 1 - i], PathEnum.uinum);
                image.SetNativeSize();
            }
            else
            {
                //多余的位不显示
                image.gameObject.SetActive(false);
            }
        }
    }

    //准备好足够的数字图片
    private void InitNumImage(int count)
    {
        if (m_numList.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Image image = transform.GetChild(i).GetComponent<Image>();
                if (image != null)
                {
                    m_numList.Add(image);
                }
            }
        }

        for (int i = m_numList.Count; i < count; i++)
        {
            // Added digit objects are parented without keeping world position; their size is set
            // by SetNativeSize once SetNum gives them a sprite.
            GameObject numObj = new GameObject("num" + i, typeof(Image));
            numObj.transform.SetParent(transform, false);
            m_numList.Add(numObj.GetComponent<Image>());
        }
    }
}
