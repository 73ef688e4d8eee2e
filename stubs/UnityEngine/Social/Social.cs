// Engine stand-in: the Social API and its platform interfaces; sign-in and the platform's answers come with the social issues.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get { throw new NotImplementedException(); } }

        public static ILocalUser localUser { get { throw new NotImplementedException(); } }

        public static void LoadAchievements(Action<IAchievement[]> callback) { throw new NotImplementedException(); }

        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { throw new NotImplementedException(); }

        public static void ShowAchievementsUI() { throw new NotImplementedException(); }

        public static void ShowLeaderboardUI() { throw new NotImplementedException(); }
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
