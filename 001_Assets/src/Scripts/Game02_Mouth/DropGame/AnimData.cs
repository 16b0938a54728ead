/*
 * Pairs a string list with a float, both set by the two-argument constructor; the parameterless
 * one leaves them null and zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DropGame{
	public class AnimData {
        public List<string> m_animList;
        public float m_changeTime;
        public AnimData()
        {

        }

        public AnimData(List<string> animList ,float changeTime)
        {
            m_animList = animList;
            m_changeTime = changeTime;
        }
    }
}
