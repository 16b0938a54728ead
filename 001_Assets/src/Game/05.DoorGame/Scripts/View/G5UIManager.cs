/*
 * Collects the door game's view components, initialises each in turn, starts the background music,
 * and drives the countdown panel from a step number.
 */
using UnityEngine;

namespace DoorGame
{
    public class G5UIManager : MonoBehaviour
    {

        public G5LightChange m_lightChange;
        public G5CountDownWindow m_countDownWindow;
        public G5AnimPlay m_AnimPlay;
        public SetWindow m_setWidnow;
        public G5NpcDisplay m_npcDisplay;
        public G5ImageRightLoad m_imageRight;
        public G5ImageLeftLoad m_imageLeft;
        public G5PlayEffect m_effect;

        public void Init()
        {
            m_lightChange.Init();
            m_countDownWindow.Init();
            m_AnimPlay.Init();
            m_setWidnow.Init(0,0);
            m_npcDisplay.Init();
            m_imageRight.Init();
            m_imageLeft.Init();
            m_effect.Init();
            SoundManager.Instance().PlaySound(SoundType.g5_BGM3);
        }

        public void DisplayCountDown(int countDown)
        {
            m_countDownWindow.DisplayCountDownImage(true);
            // Steps 0 to 2 show the matching digit; 3 or more hides the panel that was just
            // switched on above.
            if (countDown < 3)
            {
                m_countDownWindow.DisplayCountNum(countDown);
            }
            else
            {
                m_countDownWindow.DisplayCountDownImage(false);
            }
        }
    }
}
