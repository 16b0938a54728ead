/*
 * Moves a thrown garbage object and settles what it hits. InitManagers stores the throwing
 * NpcItem, the infinity-time flag, scoring values and the manager, then starts a one-second hold
 * before Update starts moving the object. Hitting "floor" puts the thrower into its success state.
 * Hitting a grid whose type is not none scores the match and puts the thrower into its fail state.
 * Either hit destroys the garbage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DropGame
{
    public class GarbageItem : MonoBehaviour
    {
        //增加速度
        public float m_addSpeed;
        //移动速度
        public float m_moveSpeed;
        /// <summary>
        /// Starts as true, so the object stays still until ChangeState clears it after one second.
        /// </summary>
        private bool m_isBoom = true;
        private NpcItem m_item;
        private bool m_isinfinityTime;
        private float m_startY;
        private DifficultInfo m_DifficultInfo;
        private DropGameManager m_DropGameManager;
        public void InitManagers(NpcItem item, bool isInfinityTime, DifficultInfo _info, DropGameManager _manager)
        {
            m_isinfinityTime = isInfinityTime;
            m_item = item;
            m_DifficultInfo = _info;
            m_DropGameManager = _manager;
            StartCoroutine("ChangeState");

        }

        public IEnumerator ChangeState()
        {
            yield return new WaitForSeconds(1.0f);
            m_isBoom = false;
            StopCoroutine("ChangeState");
        }

        void Update()
        {
            if (!m_isBoom)
            {
                Debug.Log("进入坠落" + m_moveSpeed);
                // Moves by m_moveSpeed per second along local Y while the speed drops by
                // m_addSpeed per second: with speed 2 and m_addSpeed 4, it rises for 0.5 s and
                // then falls faster and faster.
                transform.localPosition += new Vector3(0, (m_moveSpeed * (Time.deltaTime / 1)), 0);
                m_moveSpeed -= (Time.deltaTime / 1) * m_addSpeed;
            }
        }

        void OnTriggerEnter(Collider d)
        {
            Debug.Log("撞到");

            if (d.name == "floor")
            {
                SoundManager.Instance().PlaySound(SoundType.g2_garbagefail);
                m_item.SetNpcStatus(NpcStatus.suscessAction, m_isinfinityTime);                
                GarBageBoom(this.transform.gameObject);
            }
            else
            {
                // Any collider that is not the floor must carry a G6Grid; otherwise this call
                // throws.
                GarbageType _type = d.transform.GetComponent<G6Grid>().GetGarbageType();

                if (_type != GarbageType.none)
                {
                    SoundManager.Instance().PlaySound(SoundType.g2_playerShootGarbage);
                    
                    // Matching types add m_AddScore and a mismatch subtracts m_DeductionScore;
                    // both cases switch the thrower to failAction and clear the grid afterwards.
                    if (this.transform.GetComponent<G6Grid>().GetGarbageType() == d.transform.GetComponent<G6Grid>().GetGarbageType())
                    {
                        m_DropGameManager.AddScore(m_DifficultInfo.m_AddScore);
                        m_item.SetNpcStatus(NpcStatus.failAction, m_isinfinityTime);
                    }
                    else
                    {
                        m_DropGameManager.AddScore(-m_DifficultInfo.m_DeductionScore);
                        m_item.SetNpcStatus(NpcStatus.failAction, m_isinfinityTime);
                    }

                    d.transform.GetComponent<G6Grid>().ResetInfo();
                    GarBageBoom(this.transform.gameObject);

                }
            }
        }

        void GarBageBoom(GameObject _obj)
        {
            Destroy(_obj);
        }

        void GerBageDrop()
        {
            GameObject _drop = G2_PoolClass.Instance.GetObjByType(ObjType.garbageDrop);
            _drop.transform.SetParent(G2_PoolClass.Instance.GetLayer);
            _drop.transform.localScale = Vector3.one;
            _drop.transform.position = transform.position;
            _drop.gameObject.SetActive(true);
        }

    }
}
