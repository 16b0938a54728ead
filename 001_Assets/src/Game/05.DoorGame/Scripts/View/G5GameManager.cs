/*
 * Runs one round of the tapping game: a three-step countdown, a reminder, then ten seconds of play
 * before the score board appears. Taps raise a hit counter, notify subscribers through m_hitEvent,
 * and set the score.
 */
using UnityEngine;
using System.Collections;

namespace DoorGame
{
    public class G5GameManager : MonoBehaviour
    {
        public OnHitHangle m_hitEvent;
        public static G5GameManager instance;
        public G5UIManager m_uiManager;

        public NumTool m_setNum;

        private int m_hitTime = 0;
        public int m_score;
        public bool m_isStart;
        public G5ScoreManager m_scoreWindow;
        public G5PlayEffect m_playEffect;

        void Awake()
        {
            // The singleton is set before the UI is initialised because the NPC display subscribes
            // to m_hitEvent through instance during Init.
            instance = this;
            m_uiManager.Init();
            m_isStart = false;
            StartCoroutine("CountDownTime");
        }
        IEnumerator CountDownTime()
        {
            SoundManager.Instance().PlaySound(SoundType.E_remainTime);
            // Shows digit sprites 0, 1 and 2, one per second.
            for (int i = 0; i < 3; i++)
            {
                m_uiManager.m_countDownWindow.DisplayCountNum(i);
                yield return new WaitForSeconds(1);
            }
            m_uiManager.m_countDownWindow.DisplayCountDownImage(false);
            m_uiManager.m_countDownWindow.DisplayRemiander(true);
            yield return new WaitForSeconds(1.5f);
            m_uiManager.m_countDownWindow.DisplayRemiander(false);
            StartGame();
            // Play lasts a fixed ten seconds after StartGame; GameOver then reads m_score.
            yield return new WaitForSeconds(10);
            m_scoreWindow.GameOver();
        }
        public void StartGame()
        {
            m_uiManager.m_AnimPlay.StartGame();
            m_isStart = true;
        }

        public void OnHitClick()
        {
            m_hitTime++;
            if (m_hitEvent != null)
            {
                m_hitEvent(m_hitTime);
            }
        }
        public void GameScore()
        {
            if (m_isStart)
            {
                // Score is recomputed from the hit count rather than added to, so 7 hits give
                // 7000.
                m_score = m_hitTime * 1000;
                m_setNum.SetNum(m_score);
                HitTimeEffect();
            }
        }
        void HitTimeEffect()
        {
            // The effect plays on every tenth hit: 10, 20, 30 and so on.
            if (m_hitTime%10 == 0)
            {
                m_playEffect.playEffect();
            }
        }
    }
}
