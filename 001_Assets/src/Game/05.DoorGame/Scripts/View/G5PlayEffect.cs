/*
 * Creates one hidden copy of an effect prefab under this object in Init, then shows it for one
 * second of scaled time on each playEffect call.
 */
using UnityEngine;
using System.Collections;

public class G5PlayEffect : MonoBehaviour
{
    public GameObject g5Effect;
    private GameObject m_ef;

    public void Init()
    {
        m_ef = GameObject.Instantiate(g5Effect,transform.position,transform.rotation);
        m_ef.transform.parent = gameObject.transform;
        m_ef.transform.SetAsLastSibling();
        m_ef.SetActive(false);
    }
    public void playEffect()
    {
        m_ef.SetActive(true);
        StartCoroutine("setEffectfalse");
    }
    IEnumerator setEffectfalse()
    {
        yield return new WaitForSeconds(1);
        m_ef.SetActive(false);
    }
}
