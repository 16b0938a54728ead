/*
 * Drives one star of a score display: InitOnce gives it a score threshold and an off/on sprite
 * pair, and ChangeStarStatus lights it the first time a reported score reaches that threshold.
 * Lighting goes through the IsTurnOn setter, which swaps the sprite, plays a sound, shows a
 * one-second effect and sets m_CanWave. While m_CanWave is set, Update runs StarWaveAction each
 * frame to make the star grow, hold and shrink back to scale one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarOnce : MonoBehaviour
{
    /// <summary>
    /// 星级效果物体控制
    /// </summary>
    public GameObject m_StarEffectObj;
    /// <summary>
    /// 星级显示控制
    /// </summary>
    public Image m_Star;
    /// <summary>
    /// 星级ID,为星级办理秒序进前三为0，后三为1
    /// </summary>
    public int m_StarID;
    /// <summary>
    /// 星级分数限制
    /// </summary>
    public int m_StarScore;
    /// <summary>
    /// 星级分数等待计时
    /// </summary>
    public float m_StarWaveCache;
    /// <summary>
    /// 星级伸缩缩放倍数
    /// </summary>
    public float m_StarWaveScale = 1.6f;
    public float m_StarWaveSpeed = 0.1f;
    public float m_StarWaveWait = 0.3f;

    /// <summary>
    /// 星星启动探知
    /// </summary>
    public bool m_StarZoom;
    /// <summary>
    /// 星级效果探知
    /// </summary>
    public bool m_CanWave;
    /// <summary>
    /// 星级启动探知
    /// </summary>
    public bool m_IsTurnOn;
    /// <summary>
    /// 用于星级GetStar和LostStar效果声音播放的，探知
    /// </summary>
    public bool m_WasTurnOn;
    /// <summary>
    /// 星级显示序列
    /// </summary>
    public List<Sprite> m_StarSpriteList = new List<Sprite>();

    /// <summary>
    /// Each set replays its side effects, even if the value is unchanged. Index 0 of
    /// m_StarSpriteList is the off sprite and index 1 the on sprite, so the list needs at least two
    /// entries.
    /// </summary>
    public bool IsTurnOn
    {
        get { return m_IsTurnOn; }
        set
        {
            m_IsTurnOn = value;
            switch (m_IsTurnOn)
            {
                case false:
                    m_Star.sprite = m_StarSpriteList[0];
                    SoundManager.Instance().PlaySound(SoundType.E_lostStar);
                    break;
                case true:
                    m_Star.sprite = m_StarSpriteList[1];
                    StarEffectShow();
                    StarWave();
                    SoundManager.Instance().PlaySound(SoundType.E_getStar);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 单个星级初始化
    /// </summary>
    /// <param name="_index">满足序列</param>
    /// <param name="_score">积分限制</param>
    /// <param name="_list">序列集合</param>
    public void InitOnce(int _index,int _score,List<Sprite> _list)
    {
        m_StarID = _index;
        m_StarScore = _score;
        // The list reference is stored as given, and element 0 is shown at once, so the star
        // starts off.
        m_StarSpriteList = _list;
        m_Star.sprite = m_StarSpriteList[0];
    }

    /// <summary>
    /// 星级变化
    /// </summary>
    /// <param name="_score"></param>
    public void ChangeStarStatus(int _score)
    {
        // Lights the star only once. With m_StarScore 300, a score of 299 does nothing, 300 turns
        // it on and reports 1 to StarMapModule, and a later 500 is ignored because m_IsTurnOn is
        // already true.
        if (_score >= m_StarScore && m_IsTurnOn == false)
        {
            IsTurnOn = true;
            GameModuleManager.getInstance().GetModule<StarMapModule>().OnStarMapCache(1);
        }
    }
    /// <summary>
    /// 启动星级特效
    /// </summary>
    public void StarEffectShow()
    {
        m_StarEffectObj.SetActive(true);
        // The coroutine is started by name so that StarEffectHide can stop itself by the same
        // name.
        StartCoroutine("StarEffectHide");
    }

    public IEnumerator StarEffectHide()
    {
        // Real time lets the effect hide after one second even while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);
        m_StarEffectObj.SetActive(false);
        StopCoroutine("StarEffectHide");
    }

    public void StarWave()
    {
        m_CanWave = true;
    }

    void Update()
    {
        if (m_CanWave)
        {
            StarWaveAction();
        }
    }
    /// <summary>
    /// 设置星级移动、伸展效果
    /// </summary>
    public void StarWaveAction()
    {
        // Hold phase: once both axes are within 0.1 of the target, frame time accumulates until
        // m_StarWaveWait has passed, and then the shrink begins.
        if (transform.localScale.x >= m_StarWaveScale - 0.1f && transform.localScale.y >= m_StarWaveScale - 0.1f)
        {
            m_StarWaveCache += Time.deltaTime;
            if (m_StarWaveCache >= m_StarWaveWait)
            {
                m_StarZoom = true;
            }
        }
        // Snaps to exactly one and ends the pulse, because Lerp only approaches its target and
        // never reaches it.
        if (m_StarZoom && transform.localScale.x < 1.01f && transform.localScale.y < 1.01f)
        {
            transform.localScale = Vector3.one;
            m_CanWave = false;
            m_StarZoom = false;
            return;
        }
        if (m_StarZoom == false)
        {
            // Each frame covers a quarter of the remaining gap (0.1 × 2.5 with the defaults).
            // Growing from 1.0 toward 1.6, the first frame gives 1.15, and the 1.5 hold threshold
            // is passed on the seventh frame.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(m_StarWaveScale, m_StarWaveScale, 1), m_StarWaveSpeed * 2.5f);
        }
        else
        {
            if (m_StarWaveCache != 0)
            {
                // Resetting the wait here lets the next pulse hold for the full wait again.
                m_StarWaveCache = 0;
            }
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, m_StarWaveSpeed * 2.5f);
        }
    }
}
