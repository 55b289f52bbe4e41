// Stand-in for Google Play Games' GooglePlayGames.BasicApi leaderboard types and GooglePlayGames.OurUtils.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores,
        PlayerCentered,
    }

    public enum LeaderboardCollection
    {
        Public,
        Social,
    }

    public enum LeaderboardTimeSpan
    {
        Daily,
        Weekly,
        AllTime,
    }

    /// <summary>
    /// This stub has three statuses; the Google Play Games plugin's ResponseStatus also has others,
    /// such as SuccessWithStale and Timeout.
    /// </summary>
    public enum ResponseStatus
    {
        Success,
        NotAuthorized,
        InternalError,
    }

    /// <summary>The answer to LoadScores.</summary>
    public class LeaderboardScoreData
    {
        private readonly bool _valid;
        private readonly ResponseStatus _status;
        private readonly IScore[] _scores;

        internal LeaderboardScoreData(bool valid, ResponseStatus status, IScore[] scores)
        {
            _valid = valid;
            _status = status;
            _scores = scores ?? new IScore[0];
        }

        public bool Valid
        {
            get { return _valid; }
        }

        public ResponseStatus Status
        {
            get { return _status; }
        }

        /// <summary>Best first.</summary>
        public IScore[] Scores
        {
            get { return _scores; }
        }
    }
}

namespace GooglePlayGames.OurUtils
{
    /// <summary>Keeps the namespace (the game names it in a using).</summary>
    internal static class Placeholder
    {
    }
}
