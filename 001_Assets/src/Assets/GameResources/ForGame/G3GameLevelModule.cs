/*
 * Loads each level's key counts from an XML text resource into a dictionary keyed by level ID, and
 * returns them by ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 文件名：G3GameLevelModule.cs
/// 功能：驾驶摩托车三级关卡读取；
/// </summary>
public class G3GameLevelModule : GameModule
{
    public Dictionary<int, G3LevelOnce> m_G3LevelInfo = new Dictionary<int, G3LevelOnce>();
  
    public override void InitEvent()
    {
       
    }

    public override void LoadConfig()
    {
       
    }
    public void LoadData()
    {
        ClearData();
        TextAsset _asset = Resources.Load<TextAsset>("txt/G3LevelInfo");
        XmlDocument _xml = new XmlDocument();
        // With a null resolver, no external entities or DTDs are fetched while parsing.
        _xml.XmlResolver = null;
        _xml.Load(new StringReader(_asset.text));
        // FirstChild must be the element that holds the level entries. A leading XML declaration
        // would be the first child instead and would produce no levels.
        XmlNodeList _result = _xml.FirstChild.ChildNodes;
        // Every child must be an element; a comment or text node here throws on the cast.
        foreach (XmlElement item in _result)
        {
            int _id = int.Parse(item.GetAttribute("ID"));
            string G3KeyList = item.GetAttribute("LevelKeyInfo");
            // For example, "3;5;8" becomes [3,5,8]. An empty or non-numeric part makes int.Parse
            // throw.
            string[] _onceKeyNum = G3KeyList.Split(';');
            List<int> _onceKeyIntList = new List<int>();
            for (int i = 0; i < _onceKeyNum.Length; i++)
            {
                _onceKeyIntList.Add(int.Parse(_onceKeyNum[i]));
            }
            G3LevelOnce _onceKeyInfo = new G3LevelOnce(_id, _onceKeyIntList);
            // A repeated ID makes Add throw, which leaves the load partly done.
            m_G3LevelInfo.Add(_id, _onceKeyInfo);
        }
    }

    public G3LevelOnce GetG3LevelOnceByID(int _id)
    {
        // Looks through the entries one by one. A missing ID is logged and returns null, so
        // callers must check the result.
        Dictionary<int, G3LevelOnce>.Enumerator em = m_G3LevelInfo.GetEnumerator();
        while (em.MoveNext())
        {
            if (em.Current.Key == _id)
            {
                return em.Current.Value;
            }
        }
        Debug.Log("此ID不存在");
        return null;
    }

    public void ClearData()
    {
        m_G3LevelInfo.Clear();
    }
}

/// <summary>
/// 单个关卡的按键信息
/// </summary>
public class G3LevelOnce
{
    public int m_Id;
    public List<int> m_KeyInfoList = new List<int>();

    public G3LevelOnce(int _id, List<int> _keyList)
    {
        m_Id = _id;
        // Keeps the given list itself rather than a copy.
        m_KeyInfoList = _keyList;
    }
}
