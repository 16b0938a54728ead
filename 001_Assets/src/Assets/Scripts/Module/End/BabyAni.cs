/*
 * Plain data holder for one baby animation entry: id, frame count, animation type, texture name
 * list and a time, all set by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class BabyAni
{
    public int m_AniID;
    public int m_AniNum;
    public BabyAniType m_BabyType;
    public float m_AniTime;
    public List<string> m_AniTextureList = new List<string>();

    public BabyAni(int _index, int _num, BabyAniType _type, List<string> _list,float _time)
    {
        m_AniID = _index;
        m_AniNum = _num;
        m_BabyType = _type;
        // Keeps the caller's list itself, so later changes to it show here.
        m_AniTextureList = _list;
        m_AniTime = _time;
    }
}
