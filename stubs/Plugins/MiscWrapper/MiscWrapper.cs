// Stand-in for the native device bridge MiscWrapper: answers permission questions as the host's device does.
using System;
using UnityEngine;

/// <summary>Permission answers come back as "True" or "False", sent to the named GameObject's callback method.</summary>
public static class MiscWrapper
{
    /// <summary>Whether the device must ask the user for the permissions: the host's device setting.</summary>
    public static bool permissionNeeded;

    /// <summary>What the user answers when asked: the host's device setting.</summary>
    public static bool permissionGranted = true;

    /// <summary>The app's version name, such as "1.2.0".</summary>
    public static string GetVersionName()
    {
        throw new NotImplementedException();
    }

    /// <summary>The app's version code, the build number.</summary>
    public static int GetVersionCode()
    {
        throw new NotImplementedException();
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
