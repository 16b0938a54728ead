/*
 * Reads the playerAni config text into a table keyed by each player element's num attribute. Each
 * child element of a player gives one action, with its sprite names split on semicolons, its
 * switch time and its G1PlayerAnim type. GetPlayerByType then hands back that player's action
 * table.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Globalization;

/// <summary>
/// 一个动作的图片名和切换时间
/// </summary>
public class G1AnimData
{
    public List<string> m_anis;
    public float m_changeTime;
}

/// <summary>
/// 玩法1一个人物的所有动作
/// </summary>
public class G1PlayerAnimInfo
{
    public Dictionary<G1PlayerAnim, G1AnimData> m_playerAnis = new Dictionary<G1PlayerAnim, G1AnimData>();
}

/// <summary>
/// 播放用的动画：图片和切换时间
/// </summary>
public class PlayerAnimationInfo
{
    public List<Sprite> m_animation = new List<Sprite>();
    public float m_changeTime;
}

/// <summary>
/// 玩法1人物动画配置 txt/playerAni
/// </summary>
public class PlayerModule : GameModule
{
    private Dictionary<int, G1PlayerAnimInfo> m_allPlayersAnis = new Dictionary<int, G1PlayerAnimInfo>();

    public G1PlayerAnimInfo GetPlayerByType(int playerID)
    {
        // An unknown id throws KeyNotFoundException rather than returning null.
        return m_allPlayersAnis[playerID];
    }

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        TextAsset asset = ResourceManager.Load<TextAsset>(xmlName.playerAni, PathEnum.configureTXT);
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(asset.text));
        foreach (XmlElement playerElem in doc.FirstChild.ChildNodes)
        {
            G1PlayerAnimInfo info = new G1PlayerAnimInfo();
            foreach (XmlElement aniElem in playerElem.ChildNodes)
            {
                G1AnimData data = new G1AnimData();
                // Split keeps empty names: "a;b;" gives a, b and an empty string.
                data.m_anis = new List<string>(aniElem.GetAttribute("ani").Split(';'));
                // Invariant culture, so "0.1" parses as 0.1 whatever the device's locale.
                data.m_changeTime = float.Parse(aniElem.GetAttribute("speed"), CultureInfo.InvariantCulture);
                // Case-sensitive; a type name not in G1PlayerAnim throws, and a type repeated
                // within one player throws on Add.
                G1PlayerAnim type = (G1PlayerAnim)System.Enum.Parse(typeof(G1PlayerAnim), aniElem.GetAttribute("type"));
                info.m_playerAnis.Add(type, data);
            }
            // The table is not cleared before loading, so a repeated num, or a second LoadConfig
            // call, throws on Add.
            m_allPlayersAnis.Add(int.Parse(playerElem.GetAttribute("num")), info);
        }
    }
}
