using UnityEngine;

public class Level01Consts : MonoBehaviour
{
    /// <summary>
    /// 动作速度
    /// </summary>
    public static float ACTION_SPEED = 0.3f;
     /// <summary>
     /// 假动作数量
     /// </summary>
    public static int FAKE_ACTION_NUM = 4;
    /// <summary>
    /// 动作时常
    /// </summary>
    public static float REAL_TIME = 3.0f;
    /// <summary>
    /// 假动作数量范围（最小）
    /// </summary>
    public static int FAKE_MIN_COUNTS = 2;

    /// <summary>
    /// 现实动作比例
    /// </summary>
    public static float REAL_CHANCE = 80.0f;
    /// <summary>
    /// 其他动作比例
    /// </summary>
    public static float FTR_CHANCE=30.0f;
    /// <summary>
    /// 假动作数量范围（最大）
    /// </summary>
    public static int FAKE_MAX_COUNTS = 4;
    /// <summary>
    /// 新状态时间
    /// </summary>
    public static float NEW_STATE_TIME = 1.0f;
    public static float HONOR_SCORE = 20000.0f;

    /// <summary>
    /// 简单 状态 真实动作数量
    /// </summary>
	public static int SIMPLE_REAL_ACTION_NUM = 5;

    /// <summary>
    /// 简单 状态 NPC数量
    /// </summary>
    public static int SIMPLE_NPC_NUM = 4;

    /// <summary>
    /// 简单 状态 存在NPC数量
    /// </summary>
    public static int SIMPLE_EXISTS_NUM = 1;

	public static int NORMAL_REAL_ACTION_NUM = 12;
    public static int NORMAL_NPC_NUM = 4;
    public static int NORMAL_EXISTS_NUM = 2;

    public static int HARD_REAL_ACTION_NUM = 22;
    public static int HARD_NPC_NUM = 5;
    public static int HARD_EXISTS_NUM = 2;


    public static int SCORE = 1500;
    public static float[] MAXIMAL_SCORE = new float[] { 25000, 999999f, 999999f };
    public static float MAXIMAL_DURTATION_COUNT = 15.0f;
    public static float MAXIMAL_MIN_TIME = 0.1f;
    public static float MAXIMAL_MAX_TIME = 1.0f;
    public static Vector3 SCORE_MAX_SCALE= new Vector3(1.3f, 1.3f, 1);
    public static float SCORE_FLY_TIME = 0.5f;


}
