/*
 * Lets the player drag the object tagged "Baby" with the first touch and keeps the round score. On
 * press, a ray from the UI camera picks the object, the pointer-to-object offset is stored, and a
 * coroutine moves the object with the pointer every frame until release. Scores arrive from the
 * baby's injection event and from the manager's timer.
 */
using System.Collections;
using UnityEngine;

public class G7GameController : MonoBehaviour {

    public G7GameManager m_G7GameManager;
    public GameScoreWindow m_GameScoreWindow;

    public Camera m_UICmaera;   // UI上的摄像机
    public int m_GameScore;

    private RaycastHit m_HitQuad;   // 碰撞对象

    private Vector3 m_StartPostion = Vector3.zero;

    private Vector3 m_HitPostion = Vector3.zero;

    private Vector3 m_Offset = Vector3.zero;  // 目标和鼠标之间的偏移值

    /// <summary>
    /// Reference width used to scale pointer pixels into the UI's local coordinates.
    /// </summary>
    private float m_ScreenWidth = 1080;     // 屏幕标准宽度

    /// <summary>
    /// Reference width divided by the actual width; for example, a 540-pixel-wide screen gives 2,
    /// so pointer x 100 becomes 200.
    /// </summary>
    private float m_Ratio;

    /// <summary>
    /// Set while a drag is active, which keeps a second press from starting another follow
    /// coroutine.
    /// </summary>
    private bool m_IsHtiTarget;    // 是否点击目标

    public void InitCtrl()
    {
        m_Ratio = m_ScreenWidth / Screen.width;
        m_GameScore = 0;
        // Paired with the unsubscription in LeaveCtrl, so InitCtrl and LeaveCtrl must be called in
        // matching pairs.
        BabyGrid.instance.m_InjectionEvent += AddScore;
    }

    public void LeaveCtrl()
    {
        BabyGrid.instance.m_InjectionEvent -= AddScore;
    }

    void Update()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            // Only the first touch starts or ends a drag; other touches are ignored.
            if (i == 0)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    OnMouseButtonDown();
                }
                if (Input.touches[i].phase == TouchPhase.Ended ||
                    Input.touches[i].phase == TouchPhase.Canceled)
                {
                    OnMouseButtonUp();
                }
            }
        }
    }

    void OnMouseButtonDown()
    {
        // U3D触屏事件
        // 发射一条射线
        Ray ray = m_UICmaera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out m_HitQuad))
        {
            if (m_HitQuad.transform.tag == "Baby" && !m_IsHtiTarget)
            {
                Debug.Log("======>点击目标 + " + m_HitQuad.transform.name);
                m_HitPostion = m_HitQuad.transform.position;
                // 碰撞对象是可拖动对象
                m_IsHtiTarget = true;
                CalculateMousePointOffsetWithQuad();
                // Started by name so that OnMouseButtonUp can stop it with the string overload.
                StartCoroutine("MoveFallowMouse");
            }
        }
    }

    void OnMouseButtonUp()
    {
        if (!m_IsHtiTarget)
        {
            return;
        }

        StopCoroutine("MoveFallowMouse");

        m_IsHtiTarget = false;
    }

    private IEnumerator MoveFallowMouse()
    {
        while (true)
        {
            // The position keeps the stored offset so the object does not jump to the pointer.
            // Subtracting Vector3.back's z of -1 places it one unit nearer on z than where it
            // started, since the pointer z is 0.
            m_HitQuad.transform.localPosition = Input.mousePosition  * m_Ratio - m_Offset + Vector3.back;
            yield return null;
        }
    }
    /// <summary>
    /// 计算偏移值
    /// </summary>
    void CalculateMousePointOffsetWithQuad()
    {
        // 计算目标 和 鼠标之间的偏移量
        var hitPosMouse = Input.mousePosition * m_Ratio;
        // For example, with ratio 2, pointer (100, 50) and local position (150, 80, 0), the offset
        // is (50, 20, 0), which keeps that gap while dragging.
        m_Offset = hitPosMouse - m_HitQuad.transform.localPosition;
    }

    /// <summary>
    /// 加分数
    /// </summary>
    public void AddScore(int _score)
    {
        m_GameScore += _score;
        m_GameScoreWindow.DisplayScore(m_GameScore);
    }
}
