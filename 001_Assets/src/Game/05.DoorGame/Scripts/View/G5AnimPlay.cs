/*
 * Cycles an image through a sprite list as a looping animation. When pressed, it reports a hit to
 * G5GameManager, plays the hit sound, swaps the two hit images and hides itself. Init must run
 * before StartGame, since it fetches the Image that both use.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DoorGame
{
    public class G5AnimPlay : MonoBehaviour, IPointerDownHandler
    {

        public GameObject HitImage;
        public GameObject HitImage1;
        private Image m_image;
        public List<Sprite> m_sprit = new List<Sprite>(3);

        public void Init()
        {
            m_image = this.GetComponent<Image>();
        }

        public void StartGame()
        {
            m_image.gameObject.SetActive(true);
            StartCoroutine("AnimationPlay");
        }
        IEnumerator AnimationPlay()
        {
            while (m_sprit.Count > 0)
            {
                for (int i = 0; i <= m_sprit.Count - 1; i++)
                {
                    m_image.sprite = m_sprit[i];
                    yield return new WaitForSeconds(0.25f);
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            G5GameManager.instance.OnHitClick();
            SoundManager.Instance().PlaySound(SoundType.Hit_01);
            G5GameManager.instance.GameScore();

            HitImage.SetActive(true);
            HitImage1.SetActive(false);
            // m_image sits on this same object, so hiding it also stops the AnimationPlay
            // coroutine.
            m_image.gameObject.SetActive(false);
        }
    }

}
