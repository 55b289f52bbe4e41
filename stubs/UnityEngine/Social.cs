// Stand-in for UnityEngine.Social and the UnityEngine.SocialPlatforms interfaces: every call is
// answered by the active platform; before one is active, by a platform that answers failure.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>A social service (sign-in, scores, achievements).</summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    public interface IUserProfile
    {
        string id { get; }

        string userName { get; }
    }

    /// <summary>The player on this device.</summary>
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);

        bool authenticated { get; }
    }

    /// <summary>One user's score on one leaderboard.</summary>
    public interface IScore
    {
        string leaderboardID { get; }

        long value { get; }

        string userID { get; }
    }

    /// <summary>The platform before any is active: nobody signs in, every call fails.</summary>
    internal sealed class NoSocialPlatform : ISocialPlatform, ILocalUser
    {
        internal static readonly NoSocialPlatform Instance = new NoSocialPlatform();

        public ILocalUser localUser
        {
            get { return this; }
        }

        public string id
        {
            get { return "0"; }
        }

        public string userName
        {
            get { return ""; }
        }

        public bool authenticated
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback?.Invoke(new IUserProfile[0]);
        }

        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }
    }
}

namespace UnityEngine
{
    /// <summary>The social API: each call goes to Social.Active.</summary>
    public static class Social
    {
        private static ISocialPlatform _active;

        /// <summary>The active platform; setting null goes back to none (every call fails).</summary>
        public static ISocialPlatform Active
        {
            get { return _active ?? NoSocialPlatform.Instance; }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Active.LoadUsers(userIDs, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        /// <summary>For the engine's reset between tests: no platform is active.</summary>
        internal static void Reset()
        {
            _active = null;
        }
    }
}
