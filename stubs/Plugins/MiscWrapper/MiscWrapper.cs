// Stand-in for the native device bridge MiscWrapper: answers permission questions as the host's device does, and gives this build's version.
using System;
using UnityEngine;

/// <summary>Permission answers come back as "True" or "False", sent to the named GameObject's callback method.</summary>
public static class MiscWrapper
{
    /// <summary>Whether the device must ask the user for the permissions: the host's device setting.</summary>
    public static bool permissionNeeded;

    /// <summary>What the user answers when asked: the host's device setting.</summary>
    public static bool permissionGranted = true;

    /// <summary>The installed app's version name and code (the build number), as the device reports them: this build's.</summary>
    public static string versionName = "1.0";
    public static int versionCode = 1;

    /// <summary>The app's version name, such as "1.2.0".</summary>
    public static string GetVersionName()
    {
        return versionName;
    }

    /// <summary>The app's version code, the build number.</summary>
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
