/*
 * Plain data holders: round settings keyed by integer with an index, and a node id paired with a
 * local position.
 */
using System.Collections.Generic;
using UnityEngine;

public class G4OverAllInfo
{
    public int m_InfoIndex;
    public Dictionary<int, G4RoundInfo> m_G4RoundInfoDic = new Dictionary<int, G4RoundInfo>();
}
public class G4NodeInfo
{
    public int nodeId;
    public Vector3 localPosition;
}
