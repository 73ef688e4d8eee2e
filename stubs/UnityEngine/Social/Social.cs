// Engine stand-in: the Social API and its platform interfaces. No sign-in service is rebuilt: the local
// user is a player who is not signed in, the platform has no achievements, and its screens are logged.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; } = new Platform();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }

        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(new IAchievementDescription[0]); }

        public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }

        public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }

        /// <summary>The platform: a new achievement entry is blank until its id is set.</summary>
        class Platform : ISocialPlatform
        {
            public IAchievement CreateAchievement() { return new PlatformAchievement(); }
        }

        class PlatformAchievement : IAchievement
        {
            public string id { get; set; }
        }

        /// <summary>The player on this device: never signed in, so sign-in answers false.</summary>
        class LocalUser : ILocalUser
        {
            public string id { get { return "0"; } }
            public bool authenticated { get { return false; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        IAchievement CreateAchievement();
    }

    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }

        IUserProfile[] friends { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
    }

    public interface IAchievementDescription
    {
        string id { get; }
    }

    public interface IScore
    {
        string userID { get; }

        long value { get; }

        int rank { get; }
    }

    public interface ILeaderboard
    {
    }
}
