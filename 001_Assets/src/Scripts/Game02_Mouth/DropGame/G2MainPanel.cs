/*
 * Controls the drop game's start screen. Start hides the countdown panel, starts the game through
 * DropGameManager and plays the countdown sound. StartRemain shows one countdown sprite per second
 * and then starts the game. ShowImage shows a chosen countdown frame.
 */
using DropGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class G2MainPanel : MonoBehaviour
{
    /// <summary>
    /// 倒计时动画图片
    /// </summary>
    public List<Sprite> m_remainTimerSpriteList;
    /// <summary>
    /// 倒计时图片
    /// </summary>
    public Image m_remainTimeImage;
    /// <summary>
    /// 倒计时界面
    /// </summary>
    public GameObject m_remainPanel;
    /// <summary>
    /// 游戏设置界面
    /// </summary>
    public SetWindow m_setWindow;
    public DropGameManager m_manager;

    private float m_timer;

    private void Start()
    {
        GameStart();
        SoundManager.Instance().PlaySound(SoundType.E_remainTime);
    }

    private IEnumerator StartRemain(int time)
    {
        while (time > 0)
        {
            // The index is time - 1, so a count from 3 shows elements 2, 1, 0, and the list needs
            // at least time entries.
            m_remainTimeImage.sprite = m_remainTimerSpriteList[time - 1];
            yield return new WaitForSeconds(1.0f);
            time--;
        }

        GameStart();
    }

    public void GameStart()
    {
        m_remainPanel.SetActive(false);
        m_manager.GameStart();
    }

    public void ShowImage(int second)
    {
        if (second >= 3)
        {
            m_remainPanel.SetActive(false);
        }
        else
        {
            m_remainPanel.SetActive(true);
            // Maps second 2 to index 0, 1 to 1 and 0 to 2; a value of 3 or more hides the panel
            // instead.
            m_remainTimeImage.sprite = m_remainTimerSpriteList[2 - second];
        }
    }
}
