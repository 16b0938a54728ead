/*
 * Handles the player's slingshot. A press starts a loading coroutine that moves the sling to stage
 * 1 at half of m_loadingTime and to stage 2 at the full time, then turns on aiming. This happens
 * only if the pointer has not been released or moved off in between. While aiming, horizontal
 * mouse movement rotates the sling within m_maxRotateAngle of vertical, and releasing the mouse
 * button fires a pooled bullet toward the sight.
 */
using DropGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DropGame
{
    /// <summary>
    /// 弹弓，玩家交互类
    /// </summary>
    public class SlingshotItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        //dropGame 管理者对象
        public DropGameManager m_gameManager;
        /// <summary>
        /// 子弹预制物
        /// </summary>
        public GameObject m_bulletPref;
        /// <summary>
        /// 瞄准预制物
        /// </summary>
        public GameObject m_sightObj;
        /// <summary>
        /// 瞄准后多久可以发射子弹
        /// </summary>
        public float m_loadingTime;
        /// <summary>
        /// 子弹发射速度
        /// </summary>
        public float m_bulletSpeed;
        /// <summary>
        /// 旋转弹弓的倍数
        /// </summary>
        public float m_rotateMulitplyNum;
        /// <summary>
        /// 弹弓旋转的最大角度
        /// </summary>
        public float m_maxRotateAngle;

        /// <summary>
        /// 弹弓位置
        /// </summary>
        public Image m_ropeImage;
        /// <summary>
        /// 手位置
        /// </summary>
        public Image m_holdImage;
        /// <summary>
        /// 弹弓旋转目标
        /// </summary>
        public Transform m_rotateTar;

        /// <summary>
        /// 弹弓状态列表
        /// </summary>
        public List<Sprite> m_ropeSpriteList;
        /// <summary>
        /// 定位用transList
        /// </summary>
        public List<Transform> m_holdTramList;
        /// <summary>
        /// 手状态列表
        /// </summary>
        public List<Sprite> m_holdSprite;

        /// <summary>
        /// 子弹状态列表
        /// </summary>
        public List<Sprite> m_bullectList;

        /// <summary>
        /// 子弹位置Trans列表
        /// </summary>
        public List<Transform> m_bulletTransList;


        /// <summary>
        /// True from the end of loading until the mouse button is released; it controls both
        /// rotation and firing in Update.
        /// </summary>
        private bool m_isAiming;
        /// <summary>
        /// True while the pointer is held on the sling; pointer up or exit clears it, so a load in
        /// progress stops advancing.
        /// </summary>
        private bool m_isLoadingBullet;
        /// <summary>
        /// Mouse position from the previous aiming frame, used to turn horizontal movement into a
        /// rotation.
        /// </summary>
        private Vector2 m_lastPos;
        private Coroutine m_norRunCoroutine;

        void Start()
        {
            InitManager();
        }

        public void InitManager()
        {
            m_isAiming = false;
            ChangeDanGongAnim(0);
        }

        void Update()
        {
            if (m_isAiming)
            {
                // 鼠标弹起发射
                if (Input.GetMouseButtonUp(0))
                {
                    m_isAiming = false;
                    Shoot();
                }

                Vector2 v = Input.mousePosition;

                // The trial rotation is the sling's current rotation plus the mouse delta: a
                // 10-pixel move with multiplier 0.5 turns it 5 degrees about Z.
                m_rotateTar.rotation = transform.rotation;
                m_rotateTar.Rotate(0, 0, (v.x - m_lastPos.x) * m_rotateMulitplyNum);
                m_lastPos = v;

                // If the trial tips the up axis further than m_maxRotateAngle from vertical, it is
                // dropped and the sling keeps its previous rotation.
                if (Vector2.Angle(m_rotateTar.up, Vector2.up) > m_maxRotateAngle)
                {
                    return;
                }

                transform.rotation = m_rotateTar.rotation;
            }
        }
        /// <summary>
        /// 发射子弹
        /// </summary>
        private void Shoot()
        {

            SoundManager.Instance().PlaySound(SoundType.g2_playerShoot);

            GameObject _bullet = G2_PoolClass.Instance.GetObjByType(ObjType.bullet);

            _bullet.SetActive(true);
            _bullet.transform.position = m_bulletPref.transform.position;
            _bullet.transform.rotation = m_bulletPref.transform.rotation;

            _bullet.GetComponent<BoxCollider2D>().enabled = true;

            // The direction is the normalised vector from the loaded bullet to the sight: an
            // offset of (3, 4, 0) gives (0.6, 0.8, 0).
            Vector3 v = m_sightObj.transform.position - m_bulletPref.transform.position;
            v = v.normalized;

            _bullet.GetComponent<BullectItem>().InitManger(m_bulletSpeed, v);
            // Resets the sling to stage 0 and hides the loaded-bullet image until the next load.
            ChangeDanGongAnim(0);
            m_bulletPref.SetActive(false);
        }
        /// <summary>
        /// 触发事件，按下屏幕
        /// </summary>
        /// <param name="eventData"></param>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            // A new press stops any earlier load, so two coroutines cannot both advance the sling.
            if (m_norRunCoroutine != null)
            {
                StopCoroutine(m_norRunCoroutine);
            }

            m_norRunCoroutine = StartCoroutine("StartAiming", m_loadingTime);
            m_isLoadingBullet = true;
        }

        private IEnumerator StartAiming(float time)
        {
            SoundManager.Instance().PlaySound(SoundType.g2_playerAming);
            // Loading is split into two equal halves, and each half checks that the pointer is
            // still held before moving to the next stage.
            yield return new WaitForSeconds(time / 2);

            if (m_isLoadingBullet)
            {
                ChangeDanGongAnim(1);
            }
            yield return new WaitForSeconds(time / 2);
            if (m_isLoadingBullet)
            {
                ChangeDanGongAnim(2);
                m_isAiming = true;
                m_bulletPref.SetActive(true);
                // Starts m_lastPos at the current mouse position, so the first aiming frame does
                // not rotate by an old delta.
                m_lastPos = Input.mousePosition;
            }
        }
        /// <summary>
        /// 鼠标移出事件
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerExit(PointerEventData eventData)
        {
            m_isLoadingBullet = false;
            // Leaving the sling cancels only a load; once aiming has started, the shot waits for
            // the mouse release in Update.
            if (!m_isAiming)
            {
                ChangeDanGongAnim(0);
                if (m_norRunCoroutine != null)
                {
                    StopCoroutine(m_norRunCoroutine);
                }
            }
        }

        private void OnGameOver()
        {
            m_isAiming = false;
            ChangeDanGongAnim(0);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            m_isLoadingBullet = false;
            if (!m_isAiming)
            {
                ChangeDanGongAnim(0);
                if (m_norRunCoroutine != null)
                {
                    StopCoroutine(m_norRunCoroutine);
                }
            }
        }
        /// <summary>
        /// 状态切换
        /// </summary>
        /// <param name="index"></param>
        private void ChangeDanGongAnim(int index)
        {
            // All five lists are indexed by the same stage, so each one needs at least three
            // entries for stages 0 to 2.
            m_ropeImage.sprite = m_ropeSpriteList[index];
            m_holdImage.sprite = m_holdSprite[index];
            m_holdImage.gameObject.transform.position = m_holdTramList[index].position;
            m_bulletPref.GetComponent<Image>().sprite = m_bullectList[index];
            m_bulletPref.transform.position = m_bulletTransList[index].position;
        }
    }
}
