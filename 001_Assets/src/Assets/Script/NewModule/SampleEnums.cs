/// <summary>
/// Declares small enums with default numbering, except NeedleType, whose 0 and 1 are explicit.
/// GarbageType puts none last at 4, and G1PlayerAnim ends with actionNum at 8, the count of members
/// before it.
/// </summary>
public enum GarbageType
{
    Dry,
    Wet,
    Recyclable,
    Harmful,
    none,

}

public enum NeedleType
{
    GoodNeedle = 0,
    BadNeedle = 1,
}

public enum SelectType : int
{
    True,
    False,
    Normal,
}

public enum EmissionType : int
{
    Twelve,
    Three,
    Six,
    Nine,
    One_Fifteen,
    Four_Fifteen,
    Seven_Fifteen,
    Ten_Fifteen,
}

public enum G1PlayerAnim
{
    idleAction,
    RealAction,
    fakeAction,
    hitIdleSuccess,
    hitRealSuccess,
    hitFakeSuccess,
    hitHeadSuccess,
    hitRealFail,
    actionNum,
};

public enum MoveDisType
{
    right,
    left,
}
