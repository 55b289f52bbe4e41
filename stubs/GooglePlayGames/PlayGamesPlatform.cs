// Stand-in for Google Play Games' PlayGamesPlatform: a local sign-in service with one player that
// keeps reported scores and achievement progress for the run and answers every call at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>What GetAchievement answers: an achievement's stored state.</summary>
    public class PlayGamesAchievement
    {
        internal PlayGamesAchievement(string id, int currentSteps, bool isUnlocked)
        {
            this.id = id;
            this.currentSteps = currentSteps;
            this.isUnlocked = isUnlocked;
        }

        public string id { get; private set; }

        public int currentSteps { get; private set; }

        public bool isUnlocked { get; private set; }
    }

    /// <summary>
    /// The Google Play Games platform. Sign-in succeeds at once with one local player unless the host
    /// sets RefuseSignIn. Scores, steps and unlocks are static: they last the run (Reset clears them).
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>Host switch: when true, Authenticate answers false (and signs out).</summary>
        public static bool RefuseSignIn;

        internal const string LocalUserId = "local";
        internal const string LocalUserName = "Player One";

        private static PlayGamesPlatform _instance;
        private static bool _signedIn;

        // Leaderboard id -> user id -> best score; ids in the order first reported.
        private static readonly Dictionary<string, Dictionary<string, long>> Boards = new Dictionary<string, Dictionary<string, long>>();
        private static readonly List<string> BoardOrder = new List<string>();

        // Achievement id -> steps and unlock; ids in the order first reported.
        private static readonly Dictionary<string, AchievementState> Achievements = new Dictionary<string, AchievementState>();
        private static readonly List<string> AchievementOrder = new List<string>();

        private readonly LocalUser _localUser = new LocalUser();

        static PlayGamesPlatform()
        {
            // The engine's reset between tests puts this back too (once the class has been used).
            Engine.ResetServices += Reset;
        }

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }
                return _instance;
            }
        }

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>For the engine's reset between tests: signed out, nothing stored, no platform active.</summary>
        internal static void Reset()
        {
            RefuseSignIn = false;
            _signedIn = false;
            _instance = null;
            Boards.Clear();
            BoardOrder.Clear();
            Achievements.Clear();
            AchievementOrder.Clear();
            Social.Reset();
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>The stored state of the achievement, or null when signed out or never reported.</summary>
        public PlayGamesAchievement GetAchievement(string achievementId)
        {
            AchievementState state;
            if (!_signedIn || achievementId == null || !Achievements.TryGetValue(achievementId, out state))
            {
                return null;
            }
            return new PlayGamesAchievement(achievementId, state.Steps, state.Unlocked);
        }

        /// <summary>Raises the achievement's steps to at least steps.</summary>
        public void SetStepsAtLeast(string achievementId, int steps, Action<bool> callback)
        {
            if (!_signedIn || string.IsNullOrEmpty(achievementId))
            {
                callback?.Invoke(false);
                return;
            }
            AchievementState state = GetOrAddAchievement(achievementId);
            state.Steps = Math.Max(state.Steps, steps);
            callback?.Invoke(true);
        }

        /// <summary>Progress 100 (or more) unlocks the achievement; less only makes it known.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_signedIn || string.IsNullOrEmpty(achievementID))
            {
                callback?.Invoke(false);
                return;
            }
            AchievementState state = GetOrAddAchievement(achievementID);
            if (progress >= 100.0)
            {
                state.Unlocked = true;
            }
            callback?.Invoke(true);
        }

        /// <summary>Keeps the local player's best score on the board.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_signedIn || string.IsNullOrEmpty(board))
            {
                callback?.Invoke(false);
                return;
            }
            Dictionary<string, long> scores;
            if (!Boards.TryGetValue(board, out scores))
            {
                scores = new Dictionary<string, long>();
                Boards.Add(board, scores);
                BoardOrder.Add(board);
            }
            long best;
            if (!scores.TryGetValue(LocalUserId, out best) || score > best)
            {
                scores[LocalUserId] = score;
            }
            callback?.Invoke(true);
        }

        /// <summary>The stored scores of the board, best first (at most rowCount of them when it is positive).</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            if (callback == null)
            {
                return;
            }
            if (!_signedIn)
            {
                callback(new LeaderboardScoreData(false, ResponseStatus.NotAuthorized, new IScore[0]));
                return;
            }
            IScore[] scores = SortedScores(leaderboardId);
            if (rowCount > 0 && scores.Length > rowCount)
            {
                scores = scores.Take(rowCount).ToArray();
            }
            callback(new LeaderboardScoreData(true, ResponseStatus.Success, scores));
        }

        /// <summary>The profiles of the asked ids that exist: only the local player does.</summary>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            if (callback == null)
            {
                return;
            }
            if (!_signedIn || userIDs == null || !userIDs.Contains(LocalUserId))
            {
                callback(new IUserProfile[0]);
                return;
            }
            callback(new IUserProfile[] { _localUser });
        }

        /// <summary>Prints each stored achievement, one line each.</summary>
        public void ShowAchievementsUI()
        {
            if (!_signedIn)
            {
                Engine.Print("[Google Play] not signed in: no achievements shown");
                return;
            }
            if (AchievementOrder.Count == 0)
            {
                Engine.Print("[Google Play] no achievements yet");
                return;
            }
            foreach (string id in AchievementOrder)
            {
                AchievementState state = Achievements[id];
                string what = state.Unlocked ? "unlocked" : state.Steps.ToString(CultureInfo.InvariantCulture) + " steps";
                Engine.Print("[Google Play] achievement " + id + ": " + what);
            }
        }

        /// <summary>Prints each stored leaderboard's scores, best first, one line each.</summary>
        public void ShowLeaderboardUI()
        {
            if (!_signedIn)
            {
                Engine.Print("[Google Play] not signed in: no leaderboard shown");
                return;
            }
            if (BoardOrder.Count == 0)
            {
                Engine.Print("[Google Play] no leaderboard scores yet");
                return;
            }
            foreach (string board in BoardOrder)
            {
                IScore[] scores = SortedScores(board);
                for (int i = 0; i < scores.Length; ++i)
                {
                    Engine.Print("[Google Play] leaderboard " + board + ": " + (i + 1).ToString(CultureInfo.InvariantCulture) + ". "
                        + UserName(scores[i].userID) + " " + scores[i].value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        private static IScore[] SortedScores(string board)
        {
            Dictionary<string, long> scores;
            if (board == null || !Boards.TryGetValue(board, out scores))
            {
                return new IScore[0];
            }
            return scores.OrderByDescending(pair => pair.Value)
                .Select(pair => (IScore)new Score(board, pair.Key, pair.Value))
                .ToArray();
        }

        private static AchievementState GetOrAddAchievement(string id)
        {
            AchievementState state;
            if (!Achievements.TryGetValue(id, out state))
            {
                state = new AchievementState();
                Achievements.Add(id, state);
                AchievementOrder.Add(id);
            }
            return state;
        }

        private static string UserName(string userId)
        {
            return userId == LocalUserId ? LocalUserName : userId;
        }

        private sealed class AchievementState
        {
            public int Steps;
            public bool Unlocked;
        }

        private sealed class Score : IScore
        {
            public Score(string leaderboardID, string userID, long value)
            {
                this.leaderboardID = leaderboardID;
                this.userID = userID;
                this.value = value;
            }

            public string leaderboardID { get; private set; }

            public string userID { get; private set; }

            public long value { get; private set; }
        }

        /// <summary>The one player; Authenticate signs in unless RefuseSignIn is set.</summary>
        private sealed class LocalUser : ILocalUser
        {
            public string id
            {
                get { return LocalUserId; }
            }

            public string userName
            {
                get { return LocalUserName; }
            }

            public bool authenticated
            {
                get { return _signedIn; }
            }

            public void Authenticate(Action<bool> callback)
            {
                _signedIn = !RefuseSignIn;
                callback?.Invoke(_signedIn);
            }
        }
    }
}
