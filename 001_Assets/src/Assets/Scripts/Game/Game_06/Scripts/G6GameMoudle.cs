/*
 * Loads the garbage catalogue from the XML text resource "txt/G6Garbage" into a dictionary keyed
 * by garbage ID, then serves lookups by ID and the entry count. LoadConfig calls InitData, which
 * calls LoadData, and LoadData empties the dictionary before filling it. ContinueGame raises the
 * continue callback only when a handler is attached.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public delegate void ContinueG6GameEvent();
public class G6GameMoudle : GameModule
{
    public ContinueG6GameEvent m_ContinueG6GameEvent;
    Dictionary<int, GarbageOnce> m_GarbageDic = new Dictionary<int, GarbageOnce>();

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        InitData();
    }
    /// <summary>
    /// 初始化表格数据
    /// </summary>
    public void InitData()
    {
        LoadData();
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearData()
    {
        m_GarbageDic.Clear();
    }
    /// <summary>
    /// 游戏继续
    /// </summary>
    public void ContinueGame()
    {
        if (m_ContinueG6GameEvent != null)
        {
            m_ContinueG6GameEvent();
        }
    }

    public void LoadData()
    {
        // Emptying first lets LoadData run again without Add throwing on IDs kept from the last
        // load.
        ClearData();
        TextAsset G6Text = Resources.Load<TextAsset>("txt/G6Garbage");
        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources referenced by the document are not fetched.
        doc.XmlResolver = null;
        doc.Load(new System.IO.StringReader((G6Text.text)));

        // The root element must be the document's first node, and every child of it must be an
        // element, because the loop casts each one to XmlElement.
        XmlNodeList listNode = doc.FirstChild.ChildNodes;
        foreach (XmlElement el in listNode)
        {
            // int.Parse throws FormatException when the attribute is missing or not a number.
            int _id = int.Parse(el.GetAttribute("GarbageID"));
            string _name = el.GetAttribute("GarbageName");
            string _path = el.GetAttribute("GarbagePath");
            int _type = int.Parse(el.GetAttribute("GarbageType"));
            GarbageOnce _once = new GarbageOnce(_id, _name, _path, _type);
            // Add throws ArgumentException if the XML repeats a GarbageID.
            m_GarbageDic.Add(_once.m_GarbageID, _once);
        }

        Debug.Log("m_GarbageDic======>" + m_GarbageDic.Count);

    }

    /// <summary>
    /// Scans keys one by one and indexes only on a match, so an unknown ID logs a message and
    /// returns null instead of throwing.
    /// </summary>
    public GarbageOnce GetGarbageByID(int _id)
    {
        Dictionary<int, GarbageOnce>.Enumerator _enumerator = m_GarbageDic.GetEnumerator();
        while (_enumerator.MoveNext())
        {
            if (_enumerator.Current.Key == _id)
            {
                return m_GarbageDic[_id];
            }
        }

        Debug.Log("无此数据!");
        return null;
    }


    public int GetDataLangth()
    {
        return m_GarbageDic.Count;
    }
}


public class GarbageOnce
{
    public int m_GarbageID;

    public string m_GarbageName = string.Empty;

    public string m_GarbagePath = string.Empty;

    public GarbageType m_GarbageType;

    public GarbageOnce(int _id, string _name, string _path, int _type)
    {
        m_GarbageID = _id;
        m_GarbageName = _name;
        m_GarbagePath = _path;
        // The int is cast with no range check, so a value outside GarbageType is kept as it is.
        m_GarbageType = (GarbageType)_type;
    }
}
