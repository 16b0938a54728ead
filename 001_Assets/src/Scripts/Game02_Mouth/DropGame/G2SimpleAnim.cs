/*
 * Plays a frame animation on a UI Image by moving through m_animList every m_animChangeTime
 * seconds. When the frame index wraps back to zero, the object goes back to the shared pool under
 * m_type. The exception is when isNotNeedDestroySelf marks it as a looping display animation.
 */
using DropGame;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DropGame
{
    public class G2SimpleAnim : MonoBehaviour
    {
        /// <summary>
        /// 存储物体类型
        /// </summary>
        public ObjType m_type;
        /// <summary>
        /// 动画图片
        /// </summary>
        public List<Sprite> m_animList;
        /// <summary>
        /// 图片切换时间
        /// </summary>
        public float m_animChangeTime;
        // 计时器
        private float m_animTimer;
        // 图片编号
        private int m_animNum;
        // 当前物体图片
        private Image m_image;
        /// <summary>
        /// 表现动画
        /// </summary>
        public bool isNotNeedDestroySelf;

        private void Start()
        {
            m_animNum = 0;
            m_animTimer = 0;
            m_image = GetComponent<Image>();
        }

        private void Update()
        {
            PlayAnim();
        }
        /// <summary>
        /// 表现动画
        /// </summary>
        private void PlayAnim()
        {
            m_animTimer += Time.deltaTime;
            if (m_animTimer >= m_animChangeTime)
            {
                // The modulo wraps the index: with 4 frames it goes 1, 2, 3, 0. An empty list
                // throws DivideByZeroException here.
                m_animNum = (m_animNum + 1) % m_animList.Count;
                if (m_animNum == 0 && !isNotNeedDestroySelf)
                {
                    DestroyObj();     // 销毁动画
                }
                m_image.sprite = m_animList[m_animNum];
                // Subtracting instead of resetting to zero keeps the leftover time, so frame
                // timing does not drift.
                m_animTimer -= m_animChangeTime;
            }
        }
        /// <summary>
        /// 销毁物体
        /// </summary>
        private void DestroyObj()
        {
            G2_PoolClass.Instance.AddToObjPool(this.gameObject, m_type);
        }
    }
}
