/*
 * Shared static tuning values for the drop game: level bounds, hit limit, NPC sprite group count,
 * action durations and score factors.
 */
namespace  DropGame{
	public class G2Consts{
        public static int minLevel = 0;
        public static int maxLevel = 3;
        public static int infinityTimeMaxRunNum = 15;
        /// <summary>
        /// GetNpcImageDic picks a sprite group from 1 to this value inclusive.
        /// </summary>
        public static int npcGroupNumber = 5;
        /// <summary>
        /// The remaining-hits display starts here and drops by one for each counted hit.
        /// </summary>
        public static int gameOverHitNpcNum = 20;
        public static float infinityTimeScoreMultiplyNum = 0.5f;

        public const int MAX_CONTINUETY_FAKE_ACTION_NUM = 3;
        public static int revengeScore = 2200;
        public static int normalScoreA = -3;
        public static int normalScoreB = 2500;
        public static int minScore = 100;

        public static float fakeActionMinTime = 1f;
        public static float fakeActionMaxTime = 2.2f;
        public static float realActionTime = 0.1f;
        public static float revengeActionTime = 0.75f;
        public static float suscessActionTime = 0.75f;
        public static float failActionTime = 0.75f;
    }
}
