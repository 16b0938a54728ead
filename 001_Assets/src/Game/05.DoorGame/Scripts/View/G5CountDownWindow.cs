/*
 * Countdown overlay for the door game that swaps the digit sprite, toggles the digit panel, and
 * shows a reminder together with a lock layer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DoorGame
{
    public class G5CountDownWindow : MonoBehaviour
    {
        public Image m_LightImg;
        public Image m_Remiander;
        public Image m_LockUI;
        public List<Sprite> m_CountNumList;

        public void Init()
        {
            // The reminder call also turns the lock off, so the lock is switched back on
            // afterwards to start locked.
            DisplayRemiander(false);
            m_LockUI.gameObject.SetActive(true);
        }

        public void DisplayCountNum(int index)
        {
            m_LightImg.sprite = m_CountNumList[index];
        }
        public void DisplayCountDownImage(bool active)
        {
            // Toggles the digit image's parent, so the whole digit panel hides, not only the
            // sprite.
            this.m_LightImg.transform.parent.gameObject.SetActive(active);
        }
        public void DisplayRemiander(bool active)
        {
            this.m_Remiander.gameObject.SetActive(active);
            m_LockUI.gameObject.SetActive(active);
        }

        public void DisplayObject(bool active)
        {
            this.gameObject.SetActive(active);
        }
    }
}
