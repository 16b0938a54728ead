/*
 * Plays a looping frame animation on an Image. InitManager finds or adds the Image, stores the
 * frame list and shows frame 0. Update then adds elapsed time and steps one frame each time the
 * total passes m_changeTime. A list with one frame or none, or a change time of zero or less,
 * stays on the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 人物帧动画：按切换时间轮流播放一个动作的图片，循环播放，
/// 换动作时调用 InitManager
/// </summary>
public class NpcAnim : MonoBehaviour
{
    //显示图片的Image
    private Image m_image;
    //当前播放的动作
    private PlayerAnimationInfo m_info;
    //当前帧
    private int m_frameIndex;
    //当前帧已经显示的时间
    private float m_frameTime;

    /// <summary>
    /// 开始播放一个动作，从第一帧开始
    /// </summary>
    /// <param name="info"></param>
    public void InitManager(PlayerAnimationInfo info)
    {
        if (m_image == null)
        {
            m_image = GetComponent<Image>();
            if (m_image == null)
            {
                m_image = gameObject.AddComponent<Image>();
            }
        }

        m_info = info;
        m_frameIndex = 0;
        m_frameTime = 0;
        ShowFrame();
    }

    void Update()
    {
        if (m_info == null || m_info.m_animation == null || m_info.m_animation.Count <= 1)
        {
            return;
        }
        //切换时间不对时只显示第一帧
        if (m_info.m_changeTime <= 0)
        {
            return;
        }

        m_frameTime += Time.deltaTime;
        // The loop catches up after a long frame. With m_changeTime 0.1 and a 0.25 s frame, it
        // steps twice and keeps 0.05 toward the next step. The modulo wraps the last frame back to
        // 0.
        while (m_frameTime >= m_info.m_changeTime)
        {
            m_frameTime -= m_info.m_changeTime;
            m_frameIndex = (m_frameIndex + 1) % m_info.m_animation.Count;
            ShowFrame();
        }
    }

    //显示当前帧
    private void ShowFrame()
    {
        if (m_image == null || m_info == null || m_info.m_animation == null || m_info.m_animation.Count == 0)
        {
            return;
        }
        Sprite sprite = m_info.m_animation[m_frameIndex];
        // A null entry leaves the previous sprite showing.
        if (sprite != null)
        {
            m_image.sprite = sprite;
        }
    }
}
