/*
 * Handles drag-and-drop sorting in the drop game. The first touch picks up a garbage item under
 * the pointer, and a coroutine keeps it under the pointer. On release, a ray cast from the item
 * looks for a lid. A matching lid gives 10 points, a wrong lid takes 3, and no lid gives 0; each
 * outcome snaps the item back, and all but the last spawn a new item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class G6contrallerManager : MonoBehaviour
{
    public ImageBack m_ImageBack;
    public ImageZoomUp m_ImageZoomUp;
    public ImageZoomOut m_ImageZoomOut;
    [SerializeField]
    private G6GameManager m_G6GameManager;
    [SerializeField]
    private G6UIManager m_G6UIManager;
    [SerializeField]
    private GameScoreWindow m_GameScoreWindow;
    [SerializeField]
    private G6SoundManager m_G6SoundManager;
    public ShakeEffectTool m_ShakeEffectTool;
    public Camera m_UICmaera;
    public Transform m_Canvas;

    public int m_GameTime;
    public int m_GameScore;

    private RaycastHit m_HitQuad;
    private Vector3 m_StartPostion = Vector3.zero;
    private Vector3 m_HitPostion = Vector3.zero;
    private Vector3 m_Offset = Vector3.zero;
    private float m_Ratio;
    private float m_ScreenWidth = 1080;
    private bool m_IsHtiTarget = false;
    public void InitContraller()
    {
        m_StartPostion = m_G6UIManager.m_GarbageImage.transform.localPosition;
        m_G6UIManager.m_ImageWave += ImageWave;
        // Pointer positions are scaled by 1080 over the real width; on a 540-pixel screen the
        // ratio is 2, so pointer x 270 maps to 540.
        m_Ratio = m_ScreenWidth / Screen.width;
    }
    public void LeaveContraller()
    {
        m_G6UIManager.m_ImageWave -= ImageWave;
    }
    public void ImageWave(GameObject _obj)
    {
    }

    void Update()
    {
        // Only touch 0 is acted on, and both press and release are skipped while the game manager
        // reports a pause.
        for (int i = 0; i < Input.touches.Length; i++)
        {
            if (i == 0)
            {
                if (Input.touches[i].phase == TouchPhase.Began && !m_G6GameManager.m_IsPausl)
                {
                    OnMouseButtonDown();
                }
                if ((Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled))
                {
                    if (!m_G6GameManager.m_IsPausl)
                    {
                        OnMouseButtonUp();
                    }
                }
            }

        }
    }
    void OnMouseButtonDown()
    {
        m_ShakeEffectTool.StopShake();
        // The ray is built from Input.mousePosition through the UI camera; the hit object is
        // expected to carry a G6Grid, and m_IsHtiTarget blocks a second pickup during a drag.
        Ray _ray = m_UICmaera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(_ray, out m_HitQuad) && m_HitQuad.transform.GetComponent<G6Grid>().GetImageType() == ImageType.GarbageImage
            && m_IsHtiTarget == false)
        {
            m_ImageZoomUp(m_HitQuad.transform);
            m_HitPostion = m_HitQuad.transform.position;
            m_IsHtiTarget = true;
            CalculateMousePointOffsetWithQuad();
            StartCoroutine("MoveFallowMouse");
        }
    }
    void OnMouseButtonUp()
    {
        if(!m_IsHtiTarget)
        {
            return;
        }
        m_ImageZoomOut.Invoke(m_HitQuad.transform);
        StopCoroutine("MoveFallowMouse");
        m_IsHtiTarget = false;
        // Casts along the item's forward axis from its position; only a hit carrying the lid image
        // type counts as a drop target.
        Ray _ray = new Ray(m_HitQuad.transform.position, m_HitQuad.transform.forward * 10);
        RaycastHit _hit;
        if (Physics.Raycast(_ray, out _hit) && ((_hit.transform.GetComponent<G6Grid>()).GetImageType() == ImageType.LidImage))
        {
           
            if (IsGarbageType(_hit.transform))
            {
                // On a match the lid itself shakes lightly, whereas FailShake shakes the whole
                // canvas.
                m_ShakeEffectTool.m_camTransform = _hit.transform;
                SuccessShake();
                AddScore(10, SelectType.True);
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1004, 1);
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(1005, 1);
            }
            else
            {
                AddScore(-3, SelectType.False);
                FailShake();
            }
        }
        else
        {
            Debug.Log("丢到地上了");
            // A drop onto no lid scores 0 and, being Normal, keeps the same item instead of
            // spawning another.
            AddScore(0, SelectType.Normal);
            FailShake();
        }
    }
    void SuccessShake()
    {
        m_ShakeEffectTool.StartShake(ShakeEffectTool.ShakeEffectLevel.low);
    }
    void FailShake()
    {
        m_ShakeEffectTool.m_camTransform = m_Canvas;
        m_ShakeEffectTool.StartShake(ShakeEffectTool.ShakeEffectLevel.normal);
    }
    private void ShakePhone(long[] _mpattern, int _index)
    {
        // Calls StartShock on the current Android activity through the Unity player class, passing
        // the pattern and index; this needs an Android build with that method.
        AndroidJavaClass _jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _currentActivity = _jc.GetStatic<AndroidJavaObject>("currentActivity");
        _currentActivity.Call("StartShock", _mpattern, _index);
    }
    void CalculateMousePointOffsetWithQuad()
    {
        Vector3 _mousePointer = Input.mousePosition * m_Ratio;
        // Offset keeps the grab point: a scaled pointer at 500 over an item at 450 gives 50, so
        // the item then stays 50 units left of the pointer.
        m_Offset = _mousePointer - m_HitQuad.transform.localPosition;
    }

    IEnumerator MoveFallowMouse()
    {
        while (true)
        {
            // Runs every frame until OnMouseButtonUp stops it; Vector3.back lowers z by one from
            // the pointer-derived value.
            m_HitQuad.transform.localPosition = Input.mousePosition * m_Ratio - m_Offset + Vector3.back;
            yield return null;
        }
    }

    bool IsGarbageType(Transform _obj)
    {
        GarbageType _Type = _obj.GetComponent<G6Grid>().GetGarbageType();
        // Compares the lid's garbage type with the held item's, and plays a random success or fail
        // sound along the way.
        if (_Type == m_HitQuad.transform.GetComponent<G6Grid>().GetGarbageType())
        {
            Debug.Log("丢对了");
            m_G6SoundManager.RandomSuccessSound();
            return true;
        }
        else
        {
            m_G6SoundManager.RandomFailSound();
            Debug.Log("丢错了");
            return false;
        }

    }

    void AddScore(int _score, SelectType _type)
    {
        m_GameScore += _score;
        m_G6UIManager.m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent(m_GameScore);
        m_GameScoreWindow.DisplayScore(m_GameScore);
        m_ImageBack.Invoke(m_StartPostion);
        // For example, at 20 points a wrong lid gives 17 and a new item, while a floor drop leaves
        // 20 and returns the same item.
        if (_type != SelectType.Normal)
        {
            m_G6GameManager.RandomGarbageOnce();
        }
    }
}
