/*
 * Lets the player drag grid pieces with the first touch. A press raycasts from the UI camera and,
 * on a rubber piece, starts a coroutine that keeps the piece under the pointer. On release it
 * casts forward from the dragged piece, gives the piece to a non-garbage grid it lands on, then
 * destroys it. Pointer positions are scaled to a 1080-unit width by a ratio set in InitCtrl, which
 * must run before any drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DropGame
{
    public class G6DrapControllerManager : MonoBehaviour
    {
        public DropGameManager m_DropGameManager;
        public Camera m_UICmaera;
        public Transform m_Canvas;

        public int m_GameTime;
        public int m_GameScore;
        private Vector3 m_StartPostion           = Vector3.zero;
        private Vector3 m_HitPostion             = Vector3.zero;
        private RaycastHit m_HitQuad;

        private Vector3 m_Offset                    = Vector3.zero;
        /// <summary>
        /// Reference width. m_Ratio = 1080 / Screen.width, so on a 540-pixel screen it is 2 and
        /// pointer x 100 maps to 200.
        /// </summary>
        private float m_ScreenWidth              = 1080;
       
        private float m_Ratio;

        /// <summary>
        /// Stops a second drag from starting while one is active; release clears it.
        /// </summary>
        private bool m_IsHtiTarget = false;

        public void InitCtrl(DropGameManager _manager)
        {
            m_DropGameManager = _manager;
            m_Ratio = m_ScreenWidth / Screen.width;
        }

        public void LeaveCtrl()
        {

        }

        private void Update()
        {
            // Only the first touch is read, but the handlers take their position from
            // Input.mousePosition, not from the touch.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (i == 0)
                {
                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        OnMouseButtonDown();
                    }

                    if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
                    {
                        OnMouseButtonUp();
                    }
                }

            }
        }

        private void OnMouseButtonDown()
        {
            Ray _ray = m_UICmaera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(_ray, out m_HitQuad))
            {
                // Any non-floor object the ray hits must carry a G6Grid component.
                if (m_HitQuad.transform.name != "floor")
                {
                    if (m_HitQuad.transform.GetComponent<G6Grid>().GetImageType() == ImageType.RubberImage && !m_IsHtiTarget)
                    {
                        m_HitPostion = m_HitQuad.transform.position;
                        m_IsHtiTarget = true;
                        CalculateMousePointOffsetWithQuad();
                        StartCoroutine("MoveFallowMouse");
                    }
                }
            }
        }

        private void OnMouseButtonUp()
        {
            if (!m_IsHtiTarget)
            {
                return;
            }

            // m_HitQuad still holds the press hit, so the release logic acts on the piece being
            // dragged.
            StopCoroutine("MoveFallowMouse");
            m_IsHtiTarget = false;

            // Casts from the dropped piece along its forward axis to find the grid under it; the
            // direction's length has no effect because Ray normalizes it.
            Ray _ray = new Ray(m_HitQuad.transform.position, m_HitQuad.transform.forward * 100);

            RaycastHit hit;

            if (Physics.Raycast(_ray, out hit))
            {
                if (hit.transform.name != "floor" && m_HitQuad.transform.name !="floor")
                {
                    if (hit.transform.GetComponent<G6Grid>().GetImageType() != ImageType.GarbageImage)
                    {
                        hit.transform.GetComponent<G6Grid>().SetG6GridPos(m_HitQuad.transform.gameObject);
                    }
                }
            }

            // The dragged rubber piece is destroyed on release, whether or not a grid took it.
            if (m_HitQuad.transform.GetComponent<G6Grid>().GetImageType() == ImageType.RubberImage)
            {
                Destroy(m_HitQuad.transform.gameObject);
            }

        }

        void CalculateMousePointOffsetWithQuad()
        {
            Vector3 pos = Input.mousePosition * m_Ratio;
            // Keeps the gap between the scaled pointer and the piece, so the piece holds its grab
            // point instead of snapping its centre to the pointer.
            m_Offset = pos - m_HitQuad.transform.localPosition;
        }

        IEnumerator MoveFallowMouse()
        {
            while (m_HitQuad.transform.gameObject != null)
            {
                // The pointer's z is 0 and the offset stored minus the press-time z, so z becomes
                // the press-time z minus 1.
                m_HitQuad.transform.localPosition = Input.mousePosition * m_Ratio - m_Offset + Vector3.back;
                
                yield return null;
            }
        }

        
    }
}
