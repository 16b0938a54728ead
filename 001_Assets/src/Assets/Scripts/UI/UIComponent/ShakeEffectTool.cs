/*
 * Jitters a transform around its saved local position for a short time after StartShake, then puts
 * it back. StartShake first restores any shake in progress, picks a duration and amplitude from
 * the level, and records the target and its position. Update moves the target each frame by a
 * fading random offset until the time runs out. StopShake, or disabling the component, restores
 * the target.
 */
using UnityEngine;

/// <summary>
/// 震动效果：在一小段时间内抖动物体（默认抖动自己），结束后放回原位
/// </summary>
public class ShakeEffectTool : MonoBehaviour
{
    /// <summary>
    /// 震动等级
    /// </summary>
    public enum ShakeEffectLevel
    {
        none,       //不震动（停止震动）
        low,        //轻微震动
        normal,     //普通震动
        high        //强烈震动
    }

    /// <summary>
    /// 要抖动的物体，为空时抖动自己（由代码设置，不由场景设置）
    /// </summary>
    [System.NonSerialized]
    public Transform m_camTransform;

    //正在抖动的物体和它的原位置
    private Transform m_shakeTransform;
    private Vector3 m_originalPos;

    //震动总时间、剩余时间和幅度
    private float m_shakeDuration;
    private float m_shakeTime;
    private float m_shakeAmount;

    /// <summary>
    /// 开始震动，none 为停止震动
    /// </summary>
    /// <param name="level"></param>
    public void StartShake(ShakeEffectLevel level)
    {
        //先把上一次抖动的物体放回原位
        StopShake();

        switch (level)
        {
            case ShakeEffectLevel.low:
                m_shakeDuration = 0.2f;
                m_shakeAmount = 5f;
                break;
            case ShakeEffectLevel.normal:
                m_shakeDuration = 0.4f;
                m_shakeAmount = 10f;
                break;
            case ShakeEffectLevel.high:
                m_shakeDuration = 0.6f;
                m_shakeAmount = 20f;
                break;
            default:
                // none, or any other value, returns after the restore with no target set, so
                // Update does nothing.
                return;
        }

        m_shakeTransform = m_camTransform != null ? m_camTransform : transform;
        // The position is captured after the earlier restore, so overlapping shakes do not drift
        // the origin.
        m_originalPos = m_shakeTransform.localPosition;
        m_shakeTime = m_shakeDuration;
    }

    /// <summary>
    /// 停止震动，物体放回原位
    /// </summary>
    public void StopShake()
    {
        if (m_shakeTransform != null)
        {
            m_shakeTransform.localPosition = m_originalPos;
        }
        m_shakeTransform = null;
        m_shakeTime = 0;
    }

    void Update()
    {
        if (m_shakeTransform == null)
        {
            return;
        }

        if (m_shakeTime > 0)
        {
            //幅度随时间减小
            float amount = m_shakeAmount * (m_shakeTime / m_shakeDuration);
            Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * amount;
            m_shakeTransform.localPosition = m_originalPos + offset;
            //游戏暂停（结算）时也要停下来，所以用真实时间
            m_shakeTime -= Time.unscaledDeltaTime;
        }
        else
        {
            StopShake();
        }
    }

    void OnDisable()
    {
        StopShake();
    }
}
