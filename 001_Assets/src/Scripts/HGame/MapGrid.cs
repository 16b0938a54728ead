/*
 * Sets up one map area image from a MapInfoOnce: it copies the id and position, collects the level
 * menu info of each difficulty, and loads the map sprite from Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图界面
/// </summary>
public class MapGrid : MonoBehaviour
{
    //地图ID
    public int m_ID;
    //地图资源
    public Image m_MapImage;
    //地图不同等级按钮
    public List<Button> m_MapButtonList;
    //地图类型
    public MapType m_MapType;
    //每个地图的难度资源信息

    public List<LevelMenuInfo> m_MapLevelMenuInfoList = new List<LevelMenuInfo>();
    //地图位置
    public Vector2 m_MapPostion = new Vector2(0, 0);

    /// <summary>
    /// 初始化地图状态
    /// </summary>
    /// <param name="_index">地图ID</param>
    /// <param name="_once">地图模块的内容</param>
    public void InitMapGrid(int _index, MapInfoOnce _once)
    {
        m_ID = _once.m_MapID;
        for (int i = 0; i < _once.m_LeveDifficultList.Count; i++)
        {
            // Appends to the list without clearing it first.
            m_MapLevelMenuInfoList.Add(_once.m_LeveDifficultList[i].m_LevelMenuInfo);
        }
        m_MapPostion = _once.m_MapPostion;
        UnityEngine.Object m_sprite = Resources.Load("ui/Sprites/Map/" + _once.m_MapSprite, typeof(Sprite));
        if (m_sprite != null)
        {
            // The image is sized to the pixel width and height of the sprite's texture.
            m_MapImage.sprite = Instantiate(m_sprite) as Sprite;
            Vector2 m_ImageSize = new Vector2(m_MapImage.sprite.texture.width, m_MapImage.sprite.texture.height);
            m_MapImage.GetComponent<RectTransform>().sizeDelta = m_ImageSize;
        }
        else
        {
            // A missing sprite leaves the image fully transparent, and the position below is still
            // applied.
            m_MapImage.color = new Color(0, 0, 0, 0);
        }
        m_MapImage.GetComponent<RectTransform>().localPosition = m_MapPostion;
    }
}
