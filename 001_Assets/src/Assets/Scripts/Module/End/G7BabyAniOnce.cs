/*
 * Groups one baby's animations keyed by type, so each BabyAniType maps to exactly one BabyAni.
 */
using System.Collections.Generic;

public class G7BabyAniOnce {

    public int m_BabyID;
    public Dictionary<BabyAniType, BabyAni> m_BabyAniDic = new Dictionary<BabyAniType, BabyAni>();

    public G7BabyAniOnce(int _index, Dictionary<BabyAniType, BabyAni> _dic)
    {
        m_BabyID = _index;
        m_BabyAniDic = _dic;
    }
}
