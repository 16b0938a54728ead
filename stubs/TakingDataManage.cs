// Stand-in for TakingDataManage, the game's wrapper around the TalkingData analytics SDK.
// A plain stand-in, not the real SDK: nothing is sent anywhere; each call prints the event.
using System.Collections.Generic;
using UnityEngine;

public static class TakingDataManage
{
    public static void OnEvent(string eventId, Dictionary<string, object> parameters)
    {
        Debug.Log("[TakingData] event " + eventId + Describe(parameters));
    }

    public static void OpenFirstGame(string eventId, Dictionary<string, object> parameters)
    {
        Debug.Log("[TakingData] first open " + eventId + Describe(parameters));
    }

    public static void Login(string accountId, AccountType accountType)
    {
        Debug.Log("[TakingData] account " + accountId + " (" + accountType + ")");
    }

    public static string GetDeviceId()
    {
        return "local-device";
    }

    private static string Describe(Dictionary<string, object> parameters)
    {
        if (parameters == null) return "";
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, object> pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
        return " {" + string.Join(", ", pairs) + "}";
    }
}
