// Stand-in for the native device bridge MiscWrapper: app version and Android permission questions.
using System;

/// <summary>Permission answers come back as "True" or "False", sent to the named GameObject's callback method.</summary>
public static class MiscWrapper
{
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
        throw new NotImplementedException();
    }

    /// <summary>Answers whether the app should ask the user for the permissions.</summary>
    public static void ShouldAskAndroidPermission(string[] permissions, string gameObjectName, string callbackMethod)
    {
        throw new NotImplementedException();
    }
}
