/*
 * Parses the player animation configuration into a table of players, each mapping animation types
 * to sprite names and a frame change time, which G4PlayerAnimationModule reads to build sprite
 * sequences.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;

public class G4AnimData
{
    public G4AnimType m_anitype;
    public List<string> m_anis;
    public float m_changeTime;
}

public class G4PlayerAnimInfo
{
    public int m_playerID;
    public Dictionary<G4AnimType,G4AnimData> m_playerAnis=new Dictionary<G4AnimType, G4AnimData>();
}


public class G4PlayerModule : GameModule
{
    /// <summary>
    /// Keyed by the num attribute; GetPlayerByType throws KeyNotFoundException for an id that is
    /// not in the file.
    /// </summary>
    private Dictionary<int, G4PlayerAnimInfo> allPlayersAnis = new Dictionary<int, G4PlayerAnimInfo>();
    public G4PlayerAnimInfo GetPlayerByType(int playerID)
    {
        return allPlayersAnis[playerID];
    }

    public override void InitEvent()
    {
    }
    public int getPlayerNum()
    {
        return allPlayersAnis.Count;
    }
    public override void LoadConfig()
    {
        TextAsset theasset = ResourceManager.Load<TextAsset>(xmlName.g4_playerAni, PathEnum.configureTXT);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(new System.IO.StringReader(theasset.text));
        // Expects a root element named root whose children are players and whose grandchildren are
        // animations.
        XmlNode rootNode = doc.SelectSingleNode("root");
        XmlNodeList xmlNodeList = rootNode.ChildNodes;
        foreach (XmlElement xmlPlayerId in xmlNodeList)
        {
            XmlNodeList playerdataList = xmlPlayerId.ChildNodes;
            G4PlayerAnimInfo _g4PlayerAniInfo = new G4PlayerAnimInfo();
            _g4PlayerAniInfo.m_playerID = int.Parse(xmlPlayerId.GetAttribute("num"));
            foreach (XmlElement ani in playerdataList)
            {
                G4AnimData data = new G4AnimData();
                // The type attribute must name a G4AnimType member, such as Action1, or Enum.Parse
                // throws; a repeated type within one player makes Add throw.
                data.m_anitype = (G4AnimType)System.Enum.Parse(typeof(G4AnimType), ani.GetAttribute("type"));
                var anisString = ani.GetAttribute("ani");
                // For example, a;b;c gives three sprite names, and a trailing semicolon adds an
                // empty name.
                var anisStringArr = anisString.Split(';');
                data.m_anis = new List<string>(anisStringArr);
                // speed is parsed with the invariant culture, so a decimal point is expected
                // regardless of the device locale.
                data.m_changeTime = float.Parse(ani.GetAttribute("speed"), CultureInfo.InvariantCulture);
                _g4PlayerAniInfo.m_playerAnis.Add(data.m_anitype, data);
            }
            allPlayersAnis.Add(_g4PlayerAniInfo.m_playerID, _g4PlayerAniInfo);
        }
    }
}
