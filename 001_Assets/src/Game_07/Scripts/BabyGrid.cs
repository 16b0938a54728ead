/*
 * Plays frame animations on the baby's material and forwards injection scores to subscribers.
 * InitBaby loads one texture list per animation type from the given data and starts a looping
 * coroutine. ChangeBabyBad and ChangeBabyGood switch the current type, which the running loop
 * detects and restarts from frame 0. Each sequence ends by falling back to the Wait animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void InjectionEvent(int _score);
public class BabyGrid : MonoBehaviour {

    public InjectionEvent m_InjectionEvent;

    public G7GameManager m_G7GameManager;

    private Dictionary<BabyAniType, List<Texture>> m_BabyAniTextureDic = new Dictionary<BabyAniType, List<Texture>>();

    private BabyAniType m_BabyAniType;

    private G7BabyAniOnce m_G7BabyAniOnce;

    private int m_AniIndex;

    private Material m_BabyMaterial;

    /// <summary>
    /// Set in the constructor, so the most recently constructed instance is the one other classes
    /// reach.
    /// </summary>
    public static BabyGrid instance;

    public BabyGrid()
    {
        instance = this;
    }

    void Update()
    {
        if (m_G7GameManager.m_IsPausl)
        {
            return;
        }
    }

    public void ClearData()
    {
        m_G7BabyAniOnce = null;
        m_BabyMaterial = null;
        // Also drops the loaded textures, so InitBaby must run again before playback can resume.
        m_BabyAniTextureDic.Clear();
        StopPlayAni();
    }

    public void InjectionEvent(int _score)
    {
         m_InjectionEvent(_score);
    }

    public void InitBaby(G7BabyAniOnce _once)
    {
        m_G7BabyAniOnce = _once;
        // Reading .material gives this renderer its own material instance, so texture swaps affect
        // only this object.
        m_BabyMaterial = transform.GetComponent<Renderer>().material;
        SetBabyAni();
    }

    private void SetBabyAni()
    {
        m_BabyAniTextureDic.Clear();
        Dictionary<BabyAniType, BabyAni>.Enumerator _enumerator = m_G7BabyAniOnce.m_BabyAniDic.GetEnumerator();
        while (_enumerator.MoveNext())
        {
            List<Texture> _list = new List<Texture>();
            for(int i = 0; i < _enumerator.Current.Value.m_AniTextureList.Count; i++)
            {
                // Texture lists are keyed by animation type, in the same order as the data's
                // texture names.
                _list.Add(G7GameTool.GetTextureByString(m_G7BabyAniOnce.m_BabyID, _enumerator.Current.Key, _enumerator.Current.Value.m_AniTextureList[i]));
            }
            m_BabyAniTextureDic.Add(_enumerator.Current.Key, _list);
        }
        StartPlayAni();
    }

    public void StartPlayAni()
    {
        m_AniIndex = 0;
        // Stops any running loop by name before starting, so only one PlayAni runs after a
        // restart.
        StopPlayAni();
        StartCoroutine("PlayAni");
    }

    public void StopPlayAni()
    {
        StopCoroutine("PlayAni");
    }

    IEnumerator PlayAni()
    {
        // Captures the type at start so that a later change can be detected by CheckBabyType.
        BabyAniType _type = m_BabyAniType;
        // Shows frames 0 to m_AniNum minus 2, each after waiting m_AniTime; for example, m_AniNum
        // 5 shows frames 0, 1, 2 and 3.
        while ((m_AniIndex < m_G7BabyAniOnce.m_BabyAniDic[_type].m_AniNum - 1))
        {
            yield return new WaitForSeconds(m_G7BabyAniOnce.m_BabyAniDic[_type].m_AniTime);
            m_BabyMaterial.mainTexture = m_BabyAniTextureDic[_type][m_AniIndex];
            m_AniIndex++;
            if(!CheckBabyType(_type))
            {
                // When the type changed mid-sequence, playback restarts from frame 0 with the new
                // type.
                StartPlayAni();
            }
        }
        // After a full sequence the baby returns to the Wait animation, which then loops.
        m_BabyAniType = BabyAniType.Wait;
        StartPlayAni();
      
    }

    bool CheckBabyType(BabyAniType _type)
    {
        if(_type != m_BabyAniType)
        {
            return false;
        }
        return true;
    }

    public void ChangeBabyBad()
    {
        // The integer Random.Range(0, 3) yields 0, 1 or 2, so the default branch is not reached by
        // this range.
        int _index = Random.Range(0, 3);
        switch(_index)
        {
            case 0:
                m_BabyAniType = BabyAniType.Bad_Cry;
                break;
            case 1:
                m_BabyAniType = BabyAniType.Bad_Fever;
                break;
            case 2:
                m_BabyAniType = BabyAniType.Bad_Vomiting;
                break;
            default:
                m_BabyAniType = BabyAniType.Wait;
                break;
        }
    }

    public void ChangeBabyGood()
    {
        m_BabyAniType = BabyAniType.Good_Happy;
    }

}
