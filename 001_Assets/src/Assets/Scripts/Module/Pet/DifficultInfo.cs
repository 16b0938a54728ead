/*
 * Data record for one difficulty setting: its ID, description, name, level time, total score, a
 * list of score values, added and deducted scores, and area and level IDs, all filled in by the
 * constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultInfo
{
    public int m_DifficultID;
    public string m_Description = string.Empty;
    public string m_Name = string.Empty;
    public int m_LevelTime;
    public int m_TotalScore;
    public List<int> m_DifficultScoreList = new List<int>();
    public int m_AddScore;
    public int m_DeductionScore;
    public int m_AreaID;
    public int m_LevelID;

    public DifficultInfo(int _index,string _description,string _name,int _time,int _score,List<int> _list,int _addScore,int _cutScore,int _areaID,int _levelID)
    {
        m_DifficultID = _index;
        m_Description = _description;
        m_Name = _name;
        m_LevelTime = _time;
        m_TotalScore = _score;
        // Keeps the caller's list itself, so the empty default list is discarded and later changes
        // by the caller show here.
        m_DifficultScoreList = _list;
        m_AddScore = _addScore;
        m_DeductionScore = _cutScore;
        m_AreaID = _areaID;
        m_LevelID = _levelID;
    }
}
