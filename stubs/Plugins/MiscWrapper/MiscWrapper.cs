// Stand-in for the native device bridge MiscWrapper: answers permission questions as the host's device does and gives the build's version.
using UnityEngine;

/// <summary>Permission answers come back as "True" or "False", sent to the named GameObject's callback method.</summary>
public static class MiscWrapper
{
    /// <summary>Whether the device must ask the user for the permissions: the host's device setting.</summary>
    public static bool permissionNeeded;

    /// <summary>What the user answers when asked: the host's device setting.</summary>
    public static bool permissionGranted = true;

    /// <summary>The app's version name, such as "1.2.0": the build's setting.</summary>
    public static string versionName = "1.0.0";

    /// <summary>The app's version code, the build number: the build's setting.</summary>
    public static int versionCode = 1;

    public static string GetVersionName()
    {
        return versionName;
    }

    public static int GetVersionCode()
    {
        return versionCode;
    }

    /// <summary>Answers whether the app holds all the permissions (asking the user when it does not).</summary>
    public static void HasAndroidPermissions(string[] permissions, string gameObjectName, string callbackMethod)
    {
        Reply(gameObjectName, callbackMethod, permissionGranted);
    }

    /// <summary>Answers whether the app should ask the user for the permissions.</summary>
    public static void ShouldAskAndroidPermission(string[] permissions, string gameObjectName, string callbackMethod)
    {
        Reply(gameObjectName, callbackMethod, permissionNeeded);
    }

    /// <summary>The device's reply, sent as a message to the named GameObject.</summary>
    private static void Reply(string gameObjectName, string callbackMethod, bool answer)
    {
        GameObject target = GameObject.Find(gameObjectName);
        if (target != null)
            target.SendMessage(callbackMethod, answer ? "True" : "False");
    }
}
