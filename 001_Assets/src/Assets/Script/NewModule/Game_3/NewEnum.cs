namespace CarName
{
    public delegate void CarSound();

    public enum CarGameAniType
    {
        idleAction,
        actack1Action,
        actack2Action,
        actack3Action,
        actack4Action,
        actack5Action,
        bigActack1,
        bigActack2,
    }

    public enum CarStateID
    {
        NullState,              // Use this state as default and to move back toInit State
        CarHealth,              // 小车状态
        SlightlyDamage,
        SevereDamage,
        CarDestory,
    }

    public enum CarTransition
    {
        NullStateTransition,        // Use this transition to represent a non-existing transition in your system
        ThreePres,              // 变成轻微
        FivePress,             // 变成中等
        EightPress,             // 变成重度 - 黑烟
        RefersCar,
    }

    public enum PlayerStateID
    {
        NullState,                // Use this state as default and to move back toInit State
        PlayerIdel,                // 玩家待机
        PlayerAttack,              // 玩家攻击
        PlaterBatter,              // 玩家被打
        PlayerLose,                // 玩家失败
        BigSkill,                  // 玩家绝杀
    }

    public enum PlayerTransition
    {
        NullTransition,                  // Use this transition to represent a non-existing transition in your system
        NothingPres,                    // 无动作
        TruePress,                      // 攻击命中
        TruePressBatter,
        MissingPress,                  // 攻击未命中
        RoundOver,                     // 小车死亡
        RoundStart,                    // 小车开始恢复
    }
}
