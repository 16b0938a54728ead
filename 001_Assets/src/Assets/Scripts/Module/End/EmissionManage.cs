/*
 * Describes one weighted needle group: its ID, repeat count, needle types, emission type, a
 * minimum and maximum speed and a weight, all passed to the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class NeedleGroupOnce 
{
    public int m_NeedleGroupID;
    public int m_NeedleTimes;
    public List<NeedleType> m_NeedleTypeList = new List<NeedleType>();
    public EmissionType m_EmissionType;
    public float m_EmissionMinSpeed;
    public float m_EmissionMaxSpeed;
	public int m_Weight;
    public NeedleGroupOnce(int _id,int _num,List<NeedleType> _needleType,EmissionType _emissionType,float _minSpeed,float _maxSpeed,int _weight)
    {
        m_NeedleGroupID = _id;
        m_NeedleTimes = _num;
        // Stores the caller's list itself, so the empty list from the initializer is dropped and
        // later changes to the caller's list show here.
        m_NeedleTypeList = _needleType;
        m_EmissionType = _emissionType;
        m_EmissionMinSpeed = _minSpeed;
        m_EmissionMaxSpeed = _maxSpeed;
		m_Weight = _weight;
	}
}
