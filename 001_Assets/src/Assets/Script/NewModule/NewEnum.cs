//资源类型的路径
public enum PathEnum
{
    ui,
    uiicon,
    configureTXT,
    PerpetualTXT,
    aduio,
    uinum,
    uiAnimation,
    uiSeleteLevel,

    pfbLevel_01,
    level_02UI,

    soundPref,

    playerIconData,

}

public enum GameLevel : int
{
    simple,
    normal,
    hard,
}

public enum GameType : int
{
    Game_01,
    Game_02,
    Game_03,
    Game_04,
    Game_05,
    Game_06,
    Game_07,
    /// <summary>
    /// maxNum is 7, equal to the count of game members before it, and global follows at 8.
    /// </summary>
    maxNum,
    global,
}

public enum ShareWindow : int
{
    none,
    ranking,
    achievement,
    score,

}

public enum SharePlatformType : int
{
    none,
    sinaWeibo,
    wechatMoment,
    QQZone,
}

public enum LoginPlatformType : int
{
    none,
    QQ,
    weChat,
}

//音效mp3
public enum SoundType
{
    /// <summary>
    /// Values come in blocks: the shared sounds run from none at 0 to E_lostStar at 9,
    /// globalAudioEnd is fixed at 19, and each game's block starts at a fixed value from which the
    /// members after it count up by one.
    /// </summary>
    none,
    // 弹窗音效        
    E_click,                     // 点击
    E_cancel,                       // 关闭
    main_BGM,
    main_click,
    main_buttonClick,
    //玩法结束加载地图弹窗音效
    E_remainTime,                    // 倒计时
    E_scoreWindow,                      // 级数清算弹窗
    //平时得星成就地图音效
    E_getStar,                      // 获得星星
    E_lostStar,                   // 失去星星
    //--------------------------------------【全局音频】--------------------------------------

    globalAudioEnd = 19,

    //1号玩法---- 扎耳朵                                            
    g1_Bg1 = 20,
    g1_BGM1,                             // 玩法1背景音乐
    g1_BGM2,                           // 倒计时背景音乐
    g1_fakeHitSource,
    g1_headHitSource,
    g1_hitSource,
    g1_idleHitSource,
    g1_realHitSource,

    //2号玩法 ---- 垃圾分类
    g2_normalBg = 40,
    g2_infinityBg,
    g2_garbagefail,                           // 垃圾掉落失败
    g2_npcRevenge,                                // 炸弹袭击
    g2_playerAming,                               // 玩家瞄准
    g2_playerShoot,                                  // 玩家射击
    g2_playerShootGarbage,                          // 射击打中垃圾


    //3号玩法---- 小车维修【修车轱辘说话】
    g3_Bg1 = 60,
    g3_BGM1,                       // 玩法3背景音乐
    //工具碰撞小车音效
    AttackJ_01,
    AttackQ_01,
    AttackQ_02,
    AttackQ_03,
    //小车损坏音效
    CarDamage_01,
    //小车血条减完音效
    CarHeath_01,
    //轻微伤小车被打
    CarSlight_02,
    //使用大绝招
    ultimateSkill,


    //4号玩法--公交车 4.9 号前底部点击字符串
    g4_Bg1 = 80,
    g4_BGM3,
    //惩罚of不同位置音效
    g4_Punishment0,
    g4_Punishment1,
    g4_Punishment2,


    //5号玩法---- 小刺客【NPC被刺的声音】
    g5_Bg1 = 100,
    g5_BGM3,
    Hit_01,
    //任务失败
    Fail,
    //获得成就
    Success_1,
    //获得一星评价
    Success_2,
}

public enum BabyAniType
{
    Wait,
    Good_Happy,
    Bad_Cry,
    Bad_Fever,
    Bad_Vomiting,
}

public enum MessageID
{
    Event_Star,
    Event_ChangeSceen,
    Event_UnLockButton,
    Event_UnLockIllimited,
    Event_Null,
}

public enum NPCStateEnum
{
    fake,
    real,
    /// <summary>
    /// maximal is 2, equal to the count of the states before it.
    /// </summary>
    maximal,
}

public enum NPCMessageEnum
{
    checkGameOver,
    recordNum,
    changeState,
    addScore,
    gameOver,
}


public enum MapType
{
    Lock,
    UnLock,
}

public enum UIName
{
    LoginWindow,
    MainWindow,
    MainSetWindow,
    SetWindow,
    SeleteWindow,
    LookForwardWindow,
    AchievementWindow,
    IntroduceWindow,
    LoadingWindow,
    GameInfoWindow,
    MapWindow,
    StarWindow,
    ScoreBoardWindow,
    IntroductionWindow,
    SignUpWindow
}

/// <summary>
/// The first nine members line up by position with PivotPresets, so both use 0 to 8 for the same
/// corner, while the stretch presets start at 9.
/// </summary>
public enum AnchorPresets
{
    TopLeft,
    TopCenter,
    TopRight,

    MiddleLeft,
    MiddleCenter,
    MiddleRight,

    BottomLeft,
    BottonCenter,
    BottomRight,
    BottomStretch,

    VertStretchLeft,
    VertStretchRight,
    VertStretchCenter,

    HorStretchTop,
    HorStretchMiddle,
    HorStretchBottom,

    StretchAll
}

public enum PivotPresets
{
    TopLeft,
    TopCenter,
    TopRight,

    MiddleLeft,
    MiddleCenter,
    MiddleRight,

    BottomLeft,
    BottomCenter,
    BottomRight,
}

public enum UnLockStarType : int
{
    /// <summary>
    /// Count is the only member, so its value is 0.
    /// </summary>
    Count,
};

public enum LevelType
{
    GARBAGE,
    CAR,
    BUS,
    CINEMA,
}

public enum DataTpye
{
    Animation,
    AudioSource,
    Prefabs,
    Sprite,
    Texture,
    /// <summary>
    /// maxNum is 5, equal to the count of data kinds before it.
    /// </summary>
    maxNum,
}

//账号类型 
public enum AccountType
{
    ANONYMOUS,
    REGISTERED,
    SINA_WEIBO,
    QQ,
    QQ_WEIBO,
    ND91,
    WEIXIN,
    /// <summary>
    /// TYPE1 is fixed at 11, leaving 7 to 10 unassigned after WEIXIN at 6, and TYPE2 to TYPE10
    /// follow as 12 to 20.
    /// </summary>
    TYPE1 = 11,
    TYPE2,
    TYPE3,
    TYPE4,
    TYPE5,
    TYPE6,
    TYPE7,
    TYPE8,
    TYPE9,
    TYPE10,
}

/// <summary>
/// 使用归宿的name 划分
/// </summary>
public enum ChannelType
{
    /// <summary>
    /// android_others is 1 by counting on from android_test at 0, and ios jumps to 20.
    /// </summary>
    android_test, android_others, android_tapTap = 2, android_wdj = 3, ios = 20
}

public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE,
}
