// Stand-in for the FreeWheel video-ad SDK bridge: requests and shows ads, answering by SendMessage.
using System;

/// <summary>
/// Every answer comes back as a message sent to the GameObject named in Init, its callback method
/// taking one string: REQUEST_STARTED, REQUEST_ENDED, REQUEST_FAILED, SLOT_LOADED, SHOW_STARTED, SHOW_ENDED, ERROR.
/// </summary>
public static class FreeWheel
{
    /// <summary>Names the GameObject and its method that receive the SDK's messages.</summary>
    public static void Init(string gameObjectName, string callbackMethod)
    {
        throw new NotImplementedException();
    }

    /// <summary>Sets the ad server and the account, site section and video asset of the next requests.</summary>
    public static void SetServerInfo(string serverUrl, int networkId, string profile, string siteSection, string videoAssetId)
    {
        throw new NotImplementedException();
    }

    /// <summary>Requests ads; the answer is REQUEST_FAILED, or SLOT_LOADED once an ad is ready.</summary>
    public static void RequestAds()
    {
        throw new NotImplementedException();
    }

    /// <summary>Whether a requested ad is loaded and can be shown now.</summary>
    public static bool IsReadyToPlayAds()
    {
        throw new NotImplementedException();
    }

    /// <summary>Plays the loaded ad: SHOW_STARTED, then SHOW_ENDED.</summary>
    public static void ShowAds()
    {
        throw new NotImplementedException();
    }
}
