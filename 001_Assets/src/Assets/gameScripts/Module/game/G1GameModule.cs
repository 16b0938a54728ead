/*
 * Reads game 1's per-level NPC settings from the XML text resource "txt/g1_Levelinfo" into a
 * dictionary keyed by LevelID. Each level entry holds its own dictionary of elements keyed by
 * ElementID, carrying NPC count, hard real and existing counts, and NPC change time. InitModule
 * clears and then reloads, so it can be called more than once. GetG1LevelInfoOnceByID returns one
 * level's entry, or null when the ID is absent. InitEvent and LoadConfig do nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class G1GameModule : GameModule
{

    private Dictionary<int, G1LevelInfoOnce> m_G1LevelInfoOnceDic = new Dictionary<int, G1LevelInfoOnce>();
    public G1GameModule()
    {

    }
    public override void InitEvent()
    {
        return;
    }

    public override void LoadConfig()
    {
        return;
    }

    public void InitModule()
    {
        // Clearing first matters because Dictionary.Add throws on a key that is already present,
        // so a second load into a filled dictionary would fail on the first level.
        ClearData();
        LoadData();
    }

    private void ClearData()
    {
        m_G1LevelInfoOnceDic.Clear();
    }

    private void LoadData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("txt/g1_Levelinfo");
        XmlDocument document = new XmlDocument();
        document.Load(new StringReader(textAsset.text));
        // Each child of the document's first node describes one level, and each child of a level
        // describes one element.
        XmlNodeList XMlList = document.FirstChild.ChildNodes;
        foreach (XmlElement item in XMlList)
        {
            int infoID = int.Parse(item.GetAttribute("LevelID"));
            int npcIndex = int.Parse(item.GetAttribute("NpcIndex"));
            Dictionary<int, G1LevelInfoElement> G1LevelInfoElementDic = new Dictionary<int, G1LevelInfoElement>();
            foreach (XmlElement element in item)
            {
                int elementID = int.Parse(element.GetAttribute("ElementID"));
                int NPCNumber = int.Parse(element.GetAttribute("NPCNumber")); ;
                int HardRealNum = int.Parse(element.GetAttribute("HardRealNum"));
                int HardExistsNum = int.Parse(element.GetAttribute("HardExistsNum"));
                float ChangeNpcTime = float.Parse(element.GetAttribute("ChangeNpcTime"));
                G1LevelInfoElement temp = new G1LevelInfoElement(elementID, NPCNumber, HardRealNum, HardExistsNum, ChangeNpcTime);
                // Two elements with the same ElementID inside one level make Add throw
                // ArgumentException, which ends the load.
                G1LevelInfoElementDic.Add(elementID, temp);
            }

            G1LevelInfoOnce levelInfoOnce = new G1LevelInfoOnce(infoID, npcIndex, G1LevelInfoElementDic);
            // A repeated LevelID also throws here. Levels parsed before it stay in the dictionary,
            // and later ones are not loaded.
            m_G1LevelInfoOnceDic.Add(infoID, levelInfoOnce);
        }
        Debug.Log("======>G1数据长度 ： " + m_G1LevelInfoOnceDic.Count);

    }


    /// <summary>
    /// Walks every entry comparing keys, which gives the same result as a direct key lookup. For an
    /// ID with no entry, for example 3 when only levels 1 and 2 were loaded, it logs and returns
    /// null, so callers must check for null.
    /// </summary>
    public G1LevelInfoOnce GetG1LevelInfoOnceByID(int _index)
    {
        Dictionary<int, G1LevelInfoOnce>.Enumerator itor = m_G1LevelInfoOnceDic.GetEnumerator();
        while (itor.MoveNext())
        {
            if (_index == itor.Current.Key)
            {
                return itor.Current.Value;
            }
        }
        Debug.Log("此ID为空");
        return null;
    }


}

public class G1LevelInfoOnce
{
    public int m_InfoID;
    public int m_NpcIndex;
    public Dictionary<int, G1LevelInfoElement> m_G1LevelInfoElementDic = new Dictionary<int, G1LevelInfoElement>();

    public G1LevelInfoOnce(int _index, int _npcIndex, Dictionary<int, G1LevelInfoElement> _dic)
    {
        m_InfoID = _index;
        m_NpcIndex = _npcIndex;
        // Stores the caller's dictionary reference itself, replacing the empty dictionary created
        // by the field initializer.
        m_G1LevelInfoElementDic = _dic;
    }
}

public class G1LevelInfoElement
{
    public int m_ElementID;
    /// <summary>
    /// 显示的NPC的组数
    /// </summary>
    public int m_NpcNumber;
    public int m_HardRealNum;
    public int m_HardExistsNum;
    public float m_ChangeNpcTime;

    public G1LevelInfoElement(int _index, int _npcNumber, int _hardRealNum, int _hardExistsNum, float _changeTime)
    {
        m_ElementID = _index;
        m_NpcNumber = _npcNumber;
        m_HardRealNum = _hardRealNum;
        m_HardExistsNum = _hardExistsNum;
        m_ChangeNpcTime = _changeTime;
    }
}
