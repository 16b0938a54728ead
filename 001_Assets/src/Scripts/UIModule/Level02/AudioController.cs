/*
 * A two-state toggle for one sound setting. Init stores the current value (0 or 1), a callback and
 * a button type. After that, each click flips the value, reports it through the callback and moves
 * the cursor and button sprite to match. Each Init must be balanced by LeaveWindow, because a
 * second Init would otherwise add the click listener and the callback again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public Button m_btn;
    public RectTransform m_cursor;
    public RectTransform[] m_switchPoint;

    public int m_currentValume;


    private AudioControllerHangle m_AudioControllerEvent;
    private int m_ButtonType;//哪种类型的按钮
    private int m_ButtonStatus = 1;
    /// 初始化
    /// 
    public void Init(int currentValume, AudioControllerHangle audioControllerHangle,int _type)
    {
        m_ButtonStatus *= -1;
        m_ButtonType = _type;
        m_AudioControllerEvent += audioControllerHangle;
        m_currentValume = currentValume;
        SetCursorPoint();
        m_btn.onClick.AddListener(ChangeValume);
    }

    /// <summary>
    /// 改变音量
    /// </summary>
    public void ChangeValume()
    {
        // Pre-increment followed by modulo 2 flips the value: 0 becomes 1, and 1 becomes 2 and
        // then 0.
        m_currentValume = ++m_currentValume % 2;
        if (m_AudioControllerEvent != null)
        {
            m_AudioControllerEvent(m_currentValume);
        }
        SetCursorPoint();
    }

    /// <summary>
    /// 离开界面
    /// </summary>
    public void LeaveWindow()
    {
        m_AudioControllerEvent = null;
        m_btn.onClick.RemoveListener(ChangeValume);
    }
    //初始化标记点
    private void SetCursorPoint()
    {
        // The value indexes m_switchPoint directly, so it must be 0 or 1 and the array needs two
        // points.
        m_cursor.anchoredPosition = m_switchPoint[m_currentValume].anchoredPosition;
        // 0 : off  1: on
        if (m_currentValume == 0)
        {
            m_ButtonStatus = 1;
        }
        if (m_currentValume == 1)
        {
            m_ButtonStatus = -1;
        }
        ChangeButtonStatus();
    }
    private void OnDestroy()
    {
        m_AudioControllerEvent = null;
        m_btn.onClick.RemoveListener(ChangeValume);
    }
    void ChangeButtonStatus()
    {
        Object spriteAsset = null;
        Sprite sprite = null;
        string stringPathLabel = "yinliang";

        // Type 0 and any unknown type use the yinliang path label; type 1 uses yinyue.
        if (m_ButtonType == 0) { stringPathLabel = "yinliang"; }
        if (m_ButtonType == 1) { stringPathLabel = "yinyue"; }
        switch (m_ButtonStatus)
        {
            case -1:
                // Status -1, set for value 1, loads the _kaiguan sprite; status 1, set for value
                // 0, loads _guan.
                spriteAsset = Resources.Load("ui/Sprites/Setting/"+ stringPathLabel + "_kaiguan", typeof(Sprite)); //kai
                sprite = spriteAsset as Sprite;
                m_btn.transform.GetComponent<Image>().sprite = sprite;
                break;
            case 1:
                spriteAsset = Resources.Load("ui/Sprites/Setting/"+ stringPathLabel + "_guan", typeof(Sprite));//guan
                sprite = spriteAsset as Sprite;
                m_btn.transform.GetComponent<Image>().sprite = sprite;
                break;
            default:
                break;
        }
        m_ButtonStatus *= -1;
    }
}
