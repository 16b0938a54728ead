/*
 * Builds and caches, per player id, the sprite sequences and frame change time for each animation
 * type. The sprites for a player are loaded on the first request for that player, from the
 * animation data held by G4PlayerModule.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Order matters: code casts integers to these values, so 0 to 4 are idle, ready and the three
/// actions.
/// </summary>
public enum G4AnimType
{
    idleAction,
    ReadyAction,
    Action1,
    Action2,
    Action3,
    HitAction,
    FailAction
}
public class G4PlayerAnimation
{
    public int m_playerID;
    public Dictionary<G4AnimType, PlayerAnimationInfo> m_animationList = new Dictionary<G4AnimType, PlayerAnimationInfo>();
}
public class G4PlayerAnimationModule : MonoBehaviour
{
    private Dictionary<int, G4PlayerAnimation> m_allPlayerAction = new Dictionary<int, G4PlayerAnimation>();
    //获得动画数量
    public int getPlayerNum()
    {
        // One more than the player count, so as an exclusive Random.Range bound it covers ids 1 up
        // to the count.
        return GameModuleManager.getInstance().GetModule<G4PlayerModule>().getPlayerNum()+1;
    }

    public PlayerAnimationInfo getAnimation(int playerId, G4AnimType playerAni)
    {
        InitPlayerAnimation(playerId);
        return m_allPlayerAction[playerId].m_animationList[playerAni];
    }


    private void InitPlayerAnimation(int playerID)
    {
        if (m_allPlayerAction.ContainsKey(playerID))
        {
            return;
        }
        G4PlayerAnimation playerAnimation = new G4PlayerAnimation();
        playerAnimation.m_playerID = playerID;
        G4PlayerAnimInfo playerInfo = GameModuleManager.getInstance().GetModule<G4PlayerModule>().GetPlayerByType(playerID);
        // Only the first five types, idleAction through Action3, are built, so getAnimation finds
        // entries only for those, and each player's configuration must define all five.
        for (int i = 0; i < 5; i++)
        {
            PlayerAnimationInfo info = PlayerAnimationinfo((G4AnimType)i, playerInfo);
            playerAnimation.m_animationList.Add((G4AnimType)i, info);
        }
        m_allPlayerAction.Add(playerID, playerAnimation);
    }

    public PlayerAnimationInfo PlayerAnimationinfo(G4AnimType animType,G4PlayerAnimInfo playerInfo)
    {
        PlayerAnimationInfo info = new PlayerAnimationInfo();
        info.m_changeTime = playerInfo.m_playerAnis[animType].m_changeTime;
        List<string> anis = playerInfo.m_playerAnis[animType].m_anis;
        for (int i = 0; i < anis.Count; i++)
        {
            // Sprites are loaded in the configured order, which becomes the frame order.
            Sprite change = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_04, DataTpye.Sprite, anis[i]));
            info.m_animation.Add(change);
        }
        return info;
    }
}
