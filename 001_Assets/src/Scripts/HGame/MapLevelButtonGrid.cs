/*
 * Sets up one level button on a map. InitLevelButton loads the button's sprite, sizes and places
 * it, grays it out and disables it when locked, and fills in its earned stars. UnLockButton later
 * restores the normal look, and CloudOnce calls it once the area's cloud has faded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图按钮模块
/// </summary>
public class MapLevelButtonGrid : MonoBehaviour
{
    //关卡按钮
    public GameObject m_LevelButton;
    //关卡按钮资源
    Sprite m_LevelButtonSprite;
    //星星数量
    int m_StarNumber;
    //关卡按钮位置
    Vector2 m_LevelButtonVector2 = Vector2.zero;
    //是否解锁
    bool m_IsUnLock = false;
    //星星资源列表
    public List<Image> m_StarList = new List<Image>();

    /// <summary>
    /// 初始化设置按钮状态
    /// </summary>
    /// <param name="_vector2">按钮位置</param>
    /// <param name="_spriteString">按钮资源名称</param>
    /// <param name="_starNumber">星星数量</param>
    /// <param name="_isUnLock">是否解锁</param>
    public void InitLevelButton(Vector2 _vector2, string _spriteString, int _starNumber, bool _isUnLock)
    {

        m_LevelButtonVector2 = _vector2;

        Object m_LevelButtonObject = Resources.Load("ui/Sprites/Map/" + _spriteString, typeof(Sprite));

        // The named sprite must exist under ui/Sprites/Map, since its texture size is read next.
        m_LevelButtonSprite = Instantiate(m_LevelButtonObject) as Sprite;

        Vector2 m_SpriteSize = new Vector2(m_LevelButtonSprite.texture.width, m_LevelButtonSprite.texture.height);

        m_StarNumber = _starNumber;

        m_IsUnLock = _isUnLock;

        m_LevelButton.GetComponent<RectTransform>().sizeDelta = m_SpriteSize;

        m_LevelButton.GetComponent<RectTransform>().localPosition = m_LevelButtonVector2;

        m_LevelButton.GetComponent<Image>().sprite = m_LevelButtonSprite;
        if (_isUnLock == false)
        {
            Color color = new Color(0, 0, 0, 0);
            // Locked buttons get an opaque gray tint and cannot be clicked.
            ColorUtility.TryParseHtmlString("#909090FF", out color);
            m_LevelButton.GetComponent<Image>().color = color;
            m_LevelButton.GetComponent<Button>().interactable = false;
        }

        // Each of the first _starNumber images gets the star sprite, so m_StarList needs at least
        // that many entries; images past that keep whatever sprite they already had.
        for (int i = 0; i < m_StarNumber; i++)
        {
            Object m_StarObject = Resources.Load("ui/Sprites/Map/huangxingxing", typeof(Sprite));

            m_StarList[i].sprite = Instantiate(m_StarObject) as Sprite;
        }



    }
    /// <summary>
    /// 解锁按钮
    /// </summary>
    public void UnLockButton()
    {
        Color color = new Color(0, 0, 0, 0);
        // Opaque white removes the gray tint set for a locked button.
        ColorUtility.TryParseHtmlString("#FFFFFFFF", out color);
        m_LevelButton.GetComponent<Image>().color = color;
        m_LevelButton.GetComponent<Button>().interactable = true;
    }


}
