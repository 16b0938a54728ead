/*
 * Holds one difficulty level's tuning: garbage speed, spawn intervals, action caps, infinity-time
 * limits and player HP, read by DropGameManager.
 */
using UnityEngine;

namespace DropGame
{
    public class LevelData
    {
        public int m_levelNum;

        public float m_garbageSpeed;

        public int m_realDropNpcNum;
        public int m_maxNpcNum;
        public float m_npcInstanceMinSpeed;
        public float m_npcInstanceMaxSpeed;

        public int m_infinityTimeScore;

        public bool m_isInfinityTimeRunOnce; 
        public int m_nextInfinityTimeDis;
        public int m_nextLevelScore;

        /// <summary>
        /// Number of spawns after which infinity time switches off.
        /// </summary>
        public int m_infinityTimeAllNpcNum;
        public int m_infinityTimaRealDropNpcNum;
        public float m_infinityTimeInsMinSpeed;
        public float m_infinityTimeInsMaxSpeed;
        public int m_playerHp;
    }
}
