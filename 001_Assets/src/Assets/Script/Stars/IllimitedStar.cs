/*
 * Shows the endless-mode lives as three star images that go dark from the right as mistakes add
 * up. InitIllimitedStar must run first: it resets the count, hides the whole bar in map mode,
 * collects or creates the star images, and captures their lit sprites once. After that,
 * CountHpEvent and ResetHpEvent only change the remaining count and repaint through ShowHp. ShowHp
 * swaps each image between its own lit sprite and the shared dark sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无限模式的三条命（三颗星）：每错一次灭一颗，
/// 错满三次由调用方（各游戏的分数模块）结束游戏
/// </summary>
public class IllimitedStar : MonoBehaviour
{
    //一共几条命
    private const int MAX_HP = 3;

    /// <summary>
    /// 命的图片，从左到右（场景设置；为空时取子物体上的Image，不够时补上）
    /// </summary>
    public List<Image> m_hpList = new List<Image>();

    //每颗星亮着的图片和灭了的图片
    private List<Sprite> m_onSpriteList = new List<Sprite>();
    private Sprite m_offSprite;

    //剩下的命
    private int m_hp = MAX_HP;

    /// <summary>
    /// 初始化：无限模式显示三颗亮着的星，地图模式不显示
    /// </summary>
    public void InitIllimitedStar()
    {
        m_hp = MAX_HP;

        //地图模式没有命
        if (Consts.IS_MAPTYPE)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        InitHpImage();
        ShowHp();
    }

    /// <summary>
    /// 错了一次：传入的是这次之前已经错的次数（0、1、2……），
    /// 错第一次剩两颗，错第三次全灭
    /// </summary>
    /// <param name="index"></param>
    public void CountHpEvent(int index)
    {
        // Prior mistakes of 0, 1 and 2 give 2, 1 and 0 lives; the clamp keeps larger or negative
        // counts inside 0 to 3.
        m_hp = Mathf.Clamp(MAX_HP - (index + 1), 0, MAX_HP);
        ShowHp();
    }

    /// <summary>
    /// 复活（看广告继续游戏）：还回一条命，调用方把错误次数设为2
    /// 开局时调用不减少命
    /// </summary>
    public void ResetHpEvent()
    {
        // This raises the count only when it is zero, to one; a call at full health leaves three
        // lives.
        m_hp = Mathf.Max(m_hp, 1);
        ShowHp();
    }

    //找到三颗星的图片
    private void InitHpImage()
    {
        if (m_hpList.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Image image = transform.GetChild(i).GetComponent<Image>();
                if (image != null)
                {
                    m_hpList.Add(image);
                }
            }
        }

        //场景里没有时补上
        for (int i = m_hpList.Count; i < MAX_HP; i++)
        {
            GameObject star = new GameObject("Star" + (i + 1), typeof(Image));
            star.transform.SetParent(transform, false);
            m_hpList.Add(star.GetComponent<Image>());
        }

        //只在第一次记下亮着的图片（再次初始化时有的星已经灭了）
        if (m_onSpriteList.Count == m_hpList.Count)
        {
            return;
        }
        // Lit sprites are kept per star so ShowHp can restore a sprite set in the scene after it
        // was swapped for the dark one; the loaded sprite is only a fallback.
        Sprite onSprite = Resources.Load<Sprite>("ui/Sprites/Map/huangxingxing");
        m_offSprite = Resources.Load<Sprite>("ui/Sprites/Map/weidianliang");
        m_onSpriteList.Clear();
        for (int i = 0; i < m_hpList.Count; i++)
        {
            //场景给的图片就是亮着的图片
            Sprite sprite = m_hpList[i] != null ? m_hpList[i].sprite : null;
            m_onSpriteList.Add(sprite != null ? sprite : onSprite);
        }
    }

    //显示剩下的命，从右往左灭
    private void ShowHp()
    {
        for (int i = 0; i < m_hpList.Count && i < m_onSpriteList.Count; i++)
        {
            if (m_hpList[i] == null)
            {
                continue;
            }
            // Indexes below m_hp stay lit, so with m_hp at 1 only the leftmost star is lit.
            m_hpList[i].sprite = i < m_hp ? m_onSpriteList[i] : m_offSprite;
        }
    }
}
