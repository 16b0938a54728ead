/*
 * Turns a pointer press on this object into a hit only while the round is running: it counts the
 * hit, plays a sound and refreshes the score.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace DoorGame
{
    public class G5HitNpc : MonoBehaviour, IPointerDownHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
            if (G5GameManager.instance.m_isStart)
            {
                G5GameManager.instance.OnHitClick();
                SoundManager.Instance().PlaySound(SoundType.Hit_01);
                G5GameManager.instance.GameScore();
            }
        }
    }
}
