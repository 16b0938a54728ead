// Stand-in for ShareManager, the game's wrapper around the share / platform-login SDK (QQ, WeChat, Weibo).
// A plain stand-in, not the real SDK: sharing only prints what would be shared; login and
// cancelling authorization only print (no sign-in service).
using UnityEngine;

public class ShareManager
{
    private static readonly ShareManager s_instance = new ShareManager();

    public static ShareManager Instace { get { return s_instance; } }

    // content: the player's head icon (Sprite) from the score board, or an AchievementInfo.
    public void ShareMessage(ShareWindow window, SharePlatformType platform, object content)
    {
        string what = content is AchievementInfo info ? info.m_name
                    : content is Object obj ? obj.name
                    : content == null ? "nothing" : content.ToString();
        Debug.Log("[ShareManager] share " + window + " to " + platform + ": " + what);
    }

    public void LoginOnOhterPlatform(LoginPlatformType platform)
    {
        Debug.Log("[ShareManager] login on " + platform + " requested (no sign-in service)");
    }

    public void CancelAuthorize()
    {
        Debug.Log("[ShareManager] cancel authorization requested (no sign-in service)");
    }
}
