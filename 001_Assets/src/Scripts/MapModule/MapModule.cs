/*
 * Loads the map layout from an XML text asset into a dictionary keyed by MapID and hands it back
 * as MapInfoOnce records. LoadConfig runs InitData, which fetches GameLevelModule before parsing,
 * because each level entry is resolved to its LevelMenuInfo during the parse. MapInfoOnce holds
 * one map's sprite, position and ordered level entries. LevelDifficultOnce holds one level's id,
 * menu info, difficulty id, button sprite and button position.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Linq;
/// <summary>
/// @功能 地图类
/// </summary>
public class MapModule : GameModule
{
    private GameLevelModule m_GameLevelModule = null;
    /// <summary>
    /// Filled through Dictionary.Add, so a repeated MapID in the XML throws instead of overwriting.
    /// </summary>
    private Dictionary<int, MapInfoOnce> m_MapInfoOnceList = new Dictionary<int, MapInfoOnce>();
    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        InitData();
    }

    public void InitData()
    {

        m_GameLevelModule = GetModule<GameLevelModule>();
        ClearData();
        LoadMapData();


    }

    public void ClearData()
    {
    }


    /// <summary>
    /// 把数据加载存储起来
    /// </summary>
    public void LoadMapData()
    {
        TextAsset mapInfoText = ResourceManager.Load<TextAsset>(xmlName.m_MapInfo, PathEnum.configureTXT);
        XmlDocument mDoc = new XmlDocument();
        mDoc.Load(new System.IO.StringReader(mapInfoText.text));

        //得到第一个节点 <MapInfos>
        XmlNodeList allnodes = mDoc.FirstChild.ChildNodes;
        foreach (XmlElement item in allnodes)
        {
            //得到 MapID
            int index = int.Parse(item.GetAttribute("MapID"));
            //得到 List<LevelDifficultOnce> 类型 LevelDifficultOnce 数据
            List<LevelDifficultOnce> tempDifficultlist = new List<LevelDifficultOnce>();
            foreach (XmlElement nodesItem in item.ChildNodes)
            {
                int levelID = int.Parse(nodesItem.GetAttribute("LevelID"));
                LevelMenuInfo info = m_GameLevelModule.GetLevelMenuInfoByID(int.Parse(nodesItem.GetAttribute("LevelID")));
                int levelDifficultID = int.Parse(nodesItem.GetAttribute("LevelDifficultID"));
                string sprite = nodesItem.GetAttribute("LevelSprite");
                string[] tPos = nodesItem.GetAttribute("LevelPos").Split(';');
                // LevelPos is "x;y" parsed as integers, for example "120;-40" gives (120, -40).
                Vector2 tvector = new Vector2(int.Parse(tPos[0]), int.Parse(tPos[1]));
                LevelDifficultOnce data = new LevelDifficultOnce(levelID,info, levelDifficultID, sprite, tvector);
                tempDifficultlist.Add(data);
            }
            string mapSprite = item.GetAttribute("MapSprite");
            // MapPos is parsed as floats and only the first two values are used, for example
            // "0;1500.5" gives (0, 1500.5).
            List<string> mapPosTexts = item.GetAttribute("MapPos").Split(';').ToList();
            List<float> mapPosValues = new List<float>();
            for (int i = 0; i < mapPosTexts.Count; i++)
            {
                mapPosValues.Add(float.Parse(mapPosTexts[i]));
            }
            Vector2 TempVector = new Vector2(mapPosValues[0], mapPosValues[1]);

            MapInfoOnce mapInfo = new MapInfoOnce(index, tempDifficultlist, mapSprite, TempVector);
            m_MapInfoOnceList.Add(index, mapInfo);
        }



    }


    /// <summary>
    /// 根据关卡 MapID 返回一个地图对象 MapInfoOnce
    /// </summary>
    /// <param name="_index">Index.</param>
    public MapInfoOnce GetMapInfoOnceByID(int _index)
    {
        // Scans the entries one by one for a matching key and, if none matches, logs a message and
        // returns null.
        Dictionary<int, MapInfoOnce>.Enumerator ator = m_MapInfoOnceList.GetEnumerator();
        while (ator.MoveNext())
        {
            if (_index == ator.Current.Key)
            {
                return ator.Current.Value;
            }
        }
        Debug.Log("此ID为空");
        return null;
    }

    public int GetDatalength()
    {
        // Returns the number of maps loaded, which callers use as the exclusive upper bound of map
        // indices.
        return m_MapInfoOnceList.Count;
    }
}

/// <summary>
/// 保存单个Map的索引和里面包含的关卡
/// </summary>
public class MapInfoOnce
{

    // 地图的索引
    public int m_MapID;
    // 地图的图片
    public string m_MapSprite;
    // 地图中包含关卡类型列表
    public List<LevelDifficultOnce> m_LeveDifficultList = new List<LevelDifficultOnce>();
    // 地图位置
    public Vector2 m_MapPostion = Vector2.zero;
    public MapInfoOnce(int _index,List<LevelDifficultOnce> _difficultlist,string _sprite,Vector2 _position)
    {
        m_MapID = _index;
        // Keeps the list that was passed in rather than the empty one created by the initializer.
        m_LeveDifficultList = _difficultlist;
        m_MapSprite = _sprite;
        m_MapPostion = _position;

    }
}

/// <summary>
/// 保存单个关卡对象
/// </summary>
public class LevelDifficultOnce
{
    //关卡ID
    public int m_LevelID;
    // 关卡信息
    public LevelMenuInfo m_LevelMenuInfo;
    // 关卡难度ID
    public int m_LevelDifficultID;
    //xml中关卡图片名字
    public string m_LevelButtonSprite = string.Empty;
    // xml中关卡图片位置
    public Vector2 m_LevelButtonPos = Vector2.zero;


    public LevelDifficultOnce(int _levelId, LevelMenuInfo _info, int _difficultId, string _sprite, Vector2 _position)
    {
        m_LevelID = _levelId;
        m_LevelMenuInfo = _info;
        m_LevelDifficultID = _difficultId;
        m_LevelButtonSprite = _sprite;
        m_LevelButtonPos = _position;

    }

}
