/*
 * Passes any 2D trigger entry on this object to one callback; RegistOnBullethit replaces the
 * handler instead of adding to it, so only the latest one fires.
 */
using DropGame;
using UnityEngine;

namespace DropGame
{
    public class G2OnHitNpc : MonoBehaviour
    {
        public delegate void OnBulletHit();
        private OnBulletHit bulletHitEvent;

        public void RegistOnBullethit(OnBulletHit e)
        {
            bulletHitEvent = null;
            bulletHitEvent += e;
        }

        void OnTriggerEnter2D(Collider2D d)
        {
            if (bulletHitEvent != null)
            {
                bulletHitEvent();
            }
        }
    }
}
