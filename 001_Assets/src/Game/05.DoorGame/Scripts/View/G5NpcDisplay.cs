/*
 * Shows one of two objects by the parity of the hit count, so they alternate with each tap.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DoorGame
{
    public class G5NpcDisplay : MonoBehaviour
    {
        public List<GameObject> m_Obj = new List<GameObject>(2);

        public void Init()
        {
            m_Obj[0].SetActive(false);
            m_Obj[1].SetActive(false);
            // Subscribes through G5GameManager.instance, so the manager's Awake must have set it
            // first.
            G5GameManager.instance.m_hitEvent += ShowHitImage;
        }

        public void ShowHitImage(int hitNum)
        {
            m_Obj[0].SetActive(hitNum % 2 == 0);
            m_Obj[1].SetActive(hitNum % 2 == 1);
        }

    }
}
