/*
 * Reads the drop game's per-level settings from an XML text asset into a dictionary keyed by level
 * number, and answers lookups by level and by animation type. LoadDropConfig must run before
 * GetLevelDataByLevel, because the level dictionary is only created there. A lookup for a key that
 * is not present logs a debug message and returns null instead of throwing. ContinueGame passes
 * the call on to whatever handler is stored in m_ContinueDropGameEvent.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Each string constant is an attribute name read from every level element. An attribute that is
/// absent or not numeric makes its Parse call throw, which aborts the whole load.
/// </summary>
public class DropGameModule : GameModule
{
    ///继续游戏回调
    public ContinueDropGameEvent m_ContinueDropGameEvent;

    /// <summary>
    /// 配置表字段 关卡数量
    /// </summary>
    private const string LEVEL_NUM = "level";

    /// <summary>
    /// 垃圾坠落速度
    /// </summary>
    private const string GARBAGE_SPPED = "garbageSpeed";

    /// <summary>
    /// 真正能掉出的垃圾数量
    /// </summary>
    private const string REAL_DROP_NPC_NUM = "realDropNpcNum";

    /// <summary>
    /// 最多能掉出的垃圾数量
    /// </summary>
    private const string MAX_NPC_NUM = "maxNpcNum";

    /// <summary>
    /// 垃圾最小进入速度
    /// </summary>
    private const string NPC_INS_MIN_SPEED = "npcInstanceMinSpeed";

    /// <summary>
    /// 垃圾最大进入速度
    /// </summary>
    private const string NPC_INS_MAX_SPEED = "npcInstanceMaxSpeed";

    /// <summary>
    /// 无限分数
    /// </summary>
    private const string INFINITY_TIME_SCORE = "infinityTimeScrore";

    /// <summary>
    /// 是否单次无限时间，为0 时 间隔一定距离调入，为1时单次调入
    /// </summary>
    private const string IS_INFINITY_TIME_RUN_ONCE = "isInfinityTimeRunOnce";

    /// <summary>
    /// 间隔调入无限时间垃圾，垃圾数量
    /// </summary>
    private const string NEXT_INFINITY_TIME_DES = "nextInfinityTimeDis";

    /// <summary>
    /// 多少分数后进入下一关
    /// </summary>
    private const string NEXT_LEVEL_SCORE = "nextLevelScore";

    /// <summary>
    /// 无限时间最大垃圾数
    /// </summary>
    private const string INFINITY_TIME_ALL_NPC_NUM = "infinityTimeInsMaxNum";

    /// <summary>
    /// 无限时间真正可以掉出来的数量
    /// </summary>
    private const string INFINITY_TIME_REAL_DROP_NUM = "infinityTimaRealDropNpcNum";

    /// <summary>
    /// 无限时间垃圾最小速度
    /// </summary>
    private const string INFINITY_TIME_INS_MIN_SPEED = "infinityTimeInsMinSpeed";

    /// <summary>
    /// 无限时间垃圾最大速度
    /// </summary>
    private const string INFINITY_TIME_INS_MAX_SPEED = "infinityTimeInsMaxSpeed";

    /// <summary>
    /// 根据玩家回复到多少血量
    /// </summary>
    private const string PLAYER_HP = "playerHp";

    /// <summary>
    /// 动画速度参数
    /// </summary>
    private const string ANIM_SPEED = "speed";

    /// <summary>
    /// 动画图片
    /// </summary>
    private const string ANIM_LIST = "ani";

    /// <summary>
    /// 动画类型
    /// </summary>
    private const string ANIM_TYPE = "type";

    /// <summary>
    /// 分隔符
    /// </summary>
    private const char SPLIT_CHAR = ';';

    /// <summary>
    /// 关卡 保存每关数据
    /// </summary>
    private Dictionary<int, DropGame.LevelData> levelDataDic;

    /// <summary>
    /// 保存动画数据
    /// </summary>
    private Dictionary<DropGame.AnimType, DropGame.AnimData> animDataDic;

    public override void LoadConfig()
    {
    }

    public override void InitEvent()
    {
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame()
    {
        // Calling a null delegate would throw, so nothing happens when no handler is registered.
        if (m_ContinueDropGameEvent != null)
        {
            m_ContinueDropGameEvent();
        }
    }

    /// <summary>
    /// 读取配置表
    /// </summary>
    public void LoadDropConfig()
    {
        // A new dictionary is made on every call, so calling it again drops the levels loaded
        // before.
        levelDataDic = new Dictionary<int, DropGame.LevelData>();
        TextAsset textAsset = ResourceManager.Load<TextAsset>(xmlName.g2_levlData, PathEnum.configureTXT);
        XmlDocument doc = new XmlDocument();
        // The asset's text is parsed in memory through a StringReader; malformed XML throws here.
        doc.Load(new System.IO.StringReader(textAsset.text));
        levelDataDic.Clear();
        // The foreach casts each child of "root" to XmlElement, so a comment or text node directly
        // under root throws InvalidCastException.
        foreach (XmlElement item in doc.SelectSingleNode("root").ChildNodes)
        {
            DropGame.LevelData data = new DropGame.LevelData();

            data.m_levelNum = int.Parse(item.GetAttribute(LEVEL_NUM));
            // Floats use the invariant culture, so "1.5" reads the same on any device locale;
            // integers use the default Parse overload.
            data.m_garbageSpeed = float.Parse(item.GetAttribute(GARBAGE_SPPED), CultureInfo.InvariantCulture);
            data.m_realDropNpcNum = int.Parse(item.GetAttribute(REAL_DROP_NPC_NUM));
            data.m_maxNpcNum = int.Parse(item.GetAttribute(MAX_NPC_NUM));
            data.m_npcInstanceMinSpeed = float.Parse(item.GetAttribute(NPC_INS_MIN_SPEED), CultureInfo.InvariantCulture);
            data.m_npcInstanceMaxSpeed = float.Parse(item.GetAttribute(NPC_INS_MAX_SPEED), CultureInfo.InvariantCulture);
            data.m_infinityTimeScore = int.Parse(item.GetAttribute(INFINITY_TIME_SCORE));
            // Only the exact value 1 gives true; 0 or any other integer gives false.
            data.m_isInfinityTimeRunOnce = int.Parse(item.GetAttribute(IS_INFINITY_TIME_RUN_ONCE)) == 1;
            data.m_nextInfinityTimeDis = int.Parse(item.GetAttribute(NEXT_INFINITY_TIME_DES));
            data.m_nextLevelScore = int.Parse(item.GetAttribute(NEXT_LEVEL_SCORE));
            data.m_infinityTimeAllNpcNum = int.Parse(item.GetAttribute(INFINITY_TIME_ALL_NPC_NUM));
            data.m_infinityTimaRealDropNpcNum = int.Parse(item.GetAttribute(INFINITY_TIME_REAL_DROP_NUM));
            data.m_infinityTimeInsMinSpeed = float.Parse(item.GetAttribute(INFINITY_TIME_INS_MIN_SPEED), CultureInfo.InvariantCulture);
            data.m_infinityTimeInsMaxSpeed = float.Parse(item.GetAttribute(INFINITY_TIME_INS_MAX_SPEED), CultureInfo.InvariantCulture);
            data.m_playerHp = int.Parse(item.GetAttribute(PLAYER_HP));
            // Dictionary.Add throws on a repeated level number, so each level element needs a
            // unique "level" value.
            levelDataDic.Add(data.m_levelNum, data);
        }
    }

    /// <summary>
    /// 通过关卡数查询当前关卡信息
    /// </summary>
    /// <param name="num"></param>
    public DropGame.LevelData GetLevelDataByLevel(int num)
    {
        // If LoadDropConfig has not run yet, levelDataDic is null and this check throws.
        if (levelDataDic.ContainsKey(num))
        {
            return levelDataDic[num];
        }
        else
        {
            LogWrapper.LogDebug(string.Format(" DropGameModule -> GetLevelDataByLevel  not found level {0} data ", num.ToString()));
            return null;
        }
    }

    public DropGame.AnimData GetAnimDataByType(DropGame.AnimType type)
    {
        // If no animation dictionary has been assigned, this check throws, the same way the level
        // lookup does.
        if (animDataDic.ContainsKey(type))
        {
            return animDataDic[type];
        }
        else
        {
            LogWrapper.LogDebug(string.Format(" DropGameModule -> GetAnimDataByType not found animData ,type is {0}", type.ToString()));
            return null;
        }
    }
}
