using System;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play sign-in. Scores and achievements kept while signed out are sent once it succeeds.
/// </summary>
public class UserController : SingletonSolid<UserController>
{
    private bool _isUserActive;
    public bool IsUserActive
    {
        get { return _isUserActive; }
    }

    public override void InternalAwake()
    {
        base.InternalAwake();

        // Only the surviving instance gets here, so the platform is activated once.
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// interactive marks a sign-in the player asked for; Authenticate shows its dialog either way.
    /// callback may be null.
    /// </summary>
    public void SignInToGP(bool interactive, Action<bool> callback)
    {
        Social.localUser.Authenticate(success =>
        {
            _isUserActive = success;

            if (success)
            {
                Singleton<HighscoresManager>.Instance.CheckForScoreUpdate();
                Singleton<AchievementsController>.Instance.HandleAchievementsTotalOnline(true);
            }

            if (callback != null)
                callback(success);
        });
    }

    public void ShowScoresDebug()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchivsDebug()
    {
        Social.ShowAchievementsUI();
    }
}
