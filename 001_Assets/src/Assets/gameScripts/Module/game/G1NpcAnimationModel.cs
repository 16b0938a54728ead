/*
 * Loads and caches the sprite animations of game 1's players. getAnimation lazily calls
 * InitPlayerAnimation. The first time a player ID is seen, that method fetches the player's
 * animation description from PlayerModule and, for each action, loads the listed sprites through
 * DynamicResources into a PlayerAnimationInfo with its change time. Later requests for the same ID
 * come from the cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1PlayerAnimation
{
    public int m_playerID;
    public Dictionary<G1PlayerAnim, PlayerAnimationInfo> m_animationList = new Dictionary<G1PlayerAnim, PlayerAnimationInfo>();
}

public class NPCAdimationModule : MonoBehaviour
{
    private Dictionary<int, G1PlayerAnimation> m_allPlayerAction = new Dictionary<int, G1PlayerAnimation>();

    public NPCAdimationModule() { }

    public PlayerAnimationInfo getAnimation(int playerId, G1PlayerAnim playerAni)
    {
        // Lazy initialisation means callers need not warm the cache, but the first request per
        // player pays for loading all of that player's sprites.
        InitPlayerAnimation(playerId);
        return m_allPlayerAction[playerId].m_animationList[playerAni];
    }
    /// <summary>
    /// 初始化一个人物全部动作
    /// </summary>
    /// <param name="playerID"></param>
    public void InitPlayerAnimation(int playerID)
    {
        if (m_allPlayerAction.ContainsKey(playerID))
        {
            return;
        }
        G1PlayerAnimation playerAction = new G1PlayerAnimation();
        playerAction.m_playerID = playerID;
        G1PlayerAnimInfo info = GameModuleManager.getInstance().GetModule<PlayerModule>().GetPlayerByType(playerID);
        // Covers the enum values 0 through actionNum − 1, so any action declared after actionNum
        // is never loaded and looking it up in getAnimation throws KeyNotFoundException.
        for (int i = 0; i < (int)G1PlayerAnim.actionNum; i++)
        {
            PlayerAnimationInfo tempAniInfo = PlayerAnimationinfo((G1PlayerAnim)i, info);
            playerAction.m_animationList.Add((G1PlayerAnim)i, tempAniInfo);
        }
        m_allPlayerAction.Add(playerID, playerAction);
    }
    /// <summary>
    /// 初始化一个动作
    /// </summary>
    /// <param name="animType"></param>
    /// <param name="playerInfo"></param>
    /// <returns></returns>
    public PlayerAnimationInfo PlayerAnimationinfo(G1PlayerAnim animType, G1PlayerAnimInfo playerInfo)
    {
        PlayerAnimationInfo info = new PlayerAnimationInfo();
        info.m_changeTime = playerInfo.m_playerAnis[animType].m_changeTime;
        List<string> anims = playerInfo.m_playerAnis[animType].m_anis;
        for (int i = 0; i < anims.Count; i++)
        {
            // Sprites are appended in the order of m_anis, which sets the frame order of the
            // animation.
            Sprite sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_01, DataTpye.Sprite, anims[i]));
            info.m_animation.Add(sprite);
        }
        return info;
    }

    /// <summary>
    /// Has an empty body; LevelManager01.Init still calls it, and all loading happens lazily per
    /// player.
    /// </summary>
    public void Init()
    {

    }
}
