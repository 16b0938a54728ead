/*
 * Declares the DropGame enums for animations, object kinds, NPC status and shot results. NpcStatus
 * repeats the AnimType names after an added none, so each shared name is one higher there.
 */
namespace DropGame
{
    public enum AnimType
    {
        fakeAction,
        realAction,
        dropOverAction,
        idleAction,
        revengeAction,
        sucessAction,
    }

    public enum ObjType
    {
        garbage,
        garbageBoom,
        garbageDrop,
        bullet,
    }

    public enum NpcStatus
    {
        none,
        fakeAction,
        realAction,
        dropOverAction,
        idleAction,
        revengeAction,
        suscessAction,
        failAction,
    }

    public enum ShootType
    {
        shootSucess,
        shootRevenge,
        shootFail,
    }
}
