// Stand-in for the TouTiao (Pangle) ad SDK wrapper TTAdManager and its ad-slot ids TTadConsts.
// A plain stand-in, not the real SDK: nothing is fetched, shown or paid. Each request is printed;
// a rewarded video "plays" at once and then calls the caller's reward callback, so the game's
// continue/unlock path runs.
using System;
using UnityEngine;

public class TTAdManager : MonoBehaviour
{
    private static TTAdManager s_instance;

    // The component on the DontDestroy object of scene main; made on first use if no scene has one.
    public static TTAdManager Instance
    {
        get
        {
            if (s_instance == null) s_instance = FindObjectOfType<TTAdManager>();
            if (s_instance == null)
            {
                GameObject go = new GameObject("TTAdManager");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<TTAdManager>();
            }
            return s_instance;
        }
    }

    public void InitTTAdSDK()
    {
        Debug.Log("[TTAdManager] InitTTAdSDK (stand-in, no ad SDK)");
    }

    // Interstitial ad after a level: printed only.
    public void OnLoadExpressAd(string codeId)
    {
        Debug.Log("[TTAdManager] interstitial ad " + codeId + " requested (not shown)");
    }

    // Rewarded video: "plays", then grants the reward through the caller's callback.
    public void OnLoadRewardVideo(string codeId, Action onRewarded)
    {
        Debug.Log("[TTAdManager] rewarded video " + codeId + " played, reward given");
        if (onRewarded != null) onRewarded();
    }
}

public static class TTadConsts
{
    public static class TTAdConsts
    {
        public const string m_InteractionId = "stand-in-interaction";
        public const string m_RewardVideoAddTimeId = "stand-in-reward-add-time";
        public const string m_RewardVideoFHId = "stand-in-reward-revive";
        public const string m_RewardVideoUnLockAreaId = "stand-in-reward-unlock-area";
    }
}
