// Stand-in for the FreeWheel video-ad SDK bridge: no ad server is rebuilt. Offline a request fails; online
// a blank ad loads, plays and ends, each answer sent by SendMessage at the next frame.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every answer comes back as a message sent to the GameObject named in Init, its callback method
/// taking one string: REQUEST_STARTED, REQUEST_ENDED, REQUEST_FAILED, SLOT_LOADED, SHOW_STARTED, SHOW_ENDED, ERROR.
/// </summary>
public static class FreeWheel
{
    /// <summary>Whether the ad server runs a sponsor campaign for the game: the host's setting.</summary>
    public static bool sponsorCampaign;

    static string receiver, callback;
    static bool slotLoaded;

    /// <summary>Names the GameObject and its method that receive the SDK's messages.</summary>
    public static void Init(string gameObjectName, string callbackMethod)
    {
        receiver = gameObjectName;
        callback = callbackMethod;
    }

    /// <summary>Sets the ad server and the account, site section and video asset of the next requests.</summary>
    public static void SetServerInfo(string serverUrl, int networkId, string profile, string siteSection, string videoAssetId)
    {
        Debug.Log("FreeWheel: server " + serverUrl + ", section " + siteSection);
    }

    /// <summary>Requests ads; the answer is REQUEST_FAILED, or SLOT_LOADED once an ad is ready.</summary>
    public static void RequestAds()
    {
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        Answer.Send("REQUEST_STARTED");
        if (online)
        {
            Answer.Send("REQUEST_ENDED", () => slotLoaded = true);
            Answer.Send("SLOT_LOADED");
        }
        else
        {
            Answer.Send("REQUEST_FAILED");
        }
    }

    /// <summary>Whether a requested ad is loaded and can be shown now.</summary>
    public static bool IsReadyToPlayAds()
    {
        return slotLoaded;
    }

    /// <summary>Plays the loaded ad, a blank one: SHOW_STARTED, then SHOW_ENDED.</summary>
    public static void ShowAds()
    {
        if (!slotLoaded)
        {
            Answer.Send("ERROR");
            return;
        }
        slotLoaded = false;
        Answer.Send("SHOW_STARTED");
        Answer.Send("SHOW_ENDED");
    }

    /// <summary>Delivers the SDK's answers one a frame, as the native side calls back later.</summary>
    class Answer : MonoBehaviour
    {
        static Answer instance;
        readonly Queue<KeyValuePair<string, System.Action>> queue = new Queue<KeyValuePair<string, System.Action>>();

        public static void Send(string message, System.Action then = null)
        {
            if (instance == null)
            {
                instance = new GameObject("FreeWheel").AddComponent<Answer>();
                DontDestroyOnLoad(instance.gameObject);
            }
            instance.queue.Enqueue(new KeyValuePair<string, System.Action>(message, then));
        }

        void Update()
        {
            if (queue.Count == 0)
                return;
            var answer = queue.Dequeue();
            answer.Value?.Invoke();
            GameObject target = GameObject.Find(receiver);
            if (target != null)
                target.SendMessage(callback, answer.Key);
        }
    }
}
