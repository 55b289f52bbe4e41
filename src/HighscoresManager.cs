/*
 * Keeps a best score and up to ten local scores in PlayerPrefs, and loads or reports leaderboard
 * scores through Google Play Games while a user is active. GetHighscores fills Results from the
 * leaderboard and resolves names through Social.LoadUsers. Offline, or on any failure, it falls
 * back to local scores under a default name, and either path clears ShouldWaitForScores. A saved
 * flag tracks whether the best score was uploaded, so CheckForScoreUpdate keeps reporting it until
 * an upload succeeds.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class Highscore
{
    public string UserName;
    public long Score;

    public Highscore(string userName = "", long score = 0)
    {
        UserName = userName;
        Score = score;
    }
}

public class HighscoresManager : SingletonSolid<HighscoresManager>
{
    private string _leaderboardID = "YOUR_LEADERBOARD_ID";

    public List<int> _localScores = new List<int>();
    public List<Highscore> Results = new List<Highscore>();
    public long PlayerHighscore;
    public bool ShouldWaitForScores;
    public bool HSOnline;
    private long _tmpScore;

    private bool _initialized;
    private bool _hsUploaded;

    public override void InternalAwake()
    {
        base.InternalAwake();

        PlayerHighscore = PlayerPrefs.GetInt("PlayerHighscore", 0);

        // Local scores are read only once, from keys indexed 0 to 9. A missing key returns -1 and
        // is skipped.
        if (!_initialized)
        {
            _localScores = new List<int>();
            for (int i = 0; i < 10; i++)
            {
                int lhs = PlayerPrefs.GetInt("LocalHS" + i, -1);

                if (lhs > -1)
                {
                    _localScores.Add(lhs);
                }
            }

            // Sort followed by Reverse gives descending order, e.g. 30, 80, 50 becomes 80, 50, 30.
            _localScores.Sort();
            _localScores.Reverse();

            _initialized = true;
        }

        _hsUploaded = PlayerPrefs.GetInt("PlayerHighscoreFlag", 0) == 1;
    }

    public void GetHighscores(int number = 25)
    {
        if (Singleton<UserController>.Instance.IsUserActive && Application.internetReachability != NetworkReachability.NotReachable)
        {
            PlayGamesPlatform.Instance.LoadScores(_leaderboardID, LeaderboardStart.TopScores, number, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, HighscoreCallback);
        }
        else
        {
            ManageOffline();
        }
    }

    private void HighscoreCallback(LeaderboardScoreData data)
    {
        // Only a valid, successful, non-empty response goes on to the name lookup; anything else
        // shows local scores.
        if (data.Valid && data.Status == ResponseStatus.Success && data.Scores.Length > 0)
        {
            Social.LoadUsers(data.Scores.Select(score => score.userID).ToArray(), users =>
            {
                if (users.Length > 0)
                {
                    HSOnline = true;

                    if (data.Scores.Length > 0)
                        Results = new List<Highscore>();

                    foreach (var score in data.Scores)
                    {
                        // Names are matched by user id, and an id with no match gets an empty
                        // name.
                        Results.Add(new Highscore(GetName(score.userID, users), score.value));
                    }

                    ShouldWaitForScores = false;
                }
                else
                {
                    ManageOffline();
                }
            });
        }
        else
        {
            ManageOffline();
        }
    }

    public void CheckForScoreUpdate()
    {
        if (_hsUploaded)
            return;

        UploadScore(PlayerHighscore);
    }

    public void UploadScore(long score)
    {
        // The flag stays false until the callback reports success, so a failed upload, or one
        // skipped with no active user, is retried by CheckForScoreUpdate.
        _hsUploaded = false;
        PlayerHighscore = score;

        if (Singleton<UserController>.Instance.IsUserActive)
        {
            Social.ReportScore(score, _leaderboardID, UploadScoreCallback);
        }
    }

    void UploadScoreCallback(bool success)
    {
        if (success)
        {
            _hsUploaded = true;
        }
        else
        {
            _hsUploaded = false;
        }
    }

    string GetName(string userID, IUserProfile[] users)
    {
        foreach (var user in users)
        {
            if (user.id == userID)
            {
                return user.userName;
            }
        }

        return string.Empty;
    }

    public void CheckResultForOffline(long score)
    {
        if (score > 0)
        {
            // The score is stored as int, and the list is cut to its ten highest entries, e.g. an
            // eleventh, larger score pushes out the smallest.
            _localScores.Add((int)score);
            _localScores.Sort();
            _localScores.Reverse();

            _localScores = _localScores.GetRange(0, _localScores.Count < 10 ? _localScores.Count : 10);
            StoreLocalScores();
        }
    }

    public void ManageOffline()
    {
        string defname = Singleton<LangController>.Instance ? Singleton<LangController>.Instance.Get("player_default") : "Player";

        HSOnline = false;
        Results = _localScores.Select(s => new Highscore(defname, s)).ToList();

        ShouldWaitForScores = false;
    }

    protected override void InternalOnDestroy()
    {
        StoreLocalScores();
    }

    void StoreLocalScores()
    {
        PlayerPrefs.SetInt("PlayerHighscore", (int)PlayerHighscore);
        PlayerPrefs.SetInt("PlayerHighscoreFlag", _hsUploaded ? 1 : 0);

        // Only filled slots are written; keys beyond the list's count keep whatever they held
        // before.
        for (int i = 0; i < 10; i++)
        {
            if (_localScores.Count > i)
            {
                PlayerPrefs.SetInt("LocalHS" + i, _localScores[i]);
            }
        }

        PrefsEditing.SaveChanges();
    }
}
