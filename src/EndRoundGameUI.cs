/*
 * Fills and animates the end panel when it is enabled, branching on GameOver. The game-over branch
 * folds round shots into game totals and shows level, total time, accuracy and the score that
 * Player.GameEnd returns. The round branch takes the bonuses from CalucualteFinalScore and starts
 * BonusTextAnimations to count them into the total. It then stores the final score on the player
 * and saves progress. While _calculating is true, a button handler only plays its click and calls
 * StopCalc; otherwise a coroutine fades music, waits for CanClick and asks GameController to exit.
 */
using System.Collections;
using UnityEngine;

public class EndRoundGameUI : MonoBehaviour
{
    public bool GameOver;
    public GameObject RoundOverObject, GameOverObject;
    public GameObject FrameObject, FadeObject;

    public UILabel[] RoundLabels, OverLabels;

    public TweenScale EndRoundTween, EndGameTween;

    public AudioClip[] EndGameClips;
    public TweenScale HighScoreTween;

    private bool _calculating;
    private Coroutine _calcCoroutine;

    private int _levelBonus, _timeBonus, _accuracyBonus, _finalScore;
    private AudioSource _audioSource;

    private void Awake() {
        _audioSource = GetComponent<AudioSource>();
    }

    public void OnEnable()
    {
        Singleton<AudioController>.Instance.PlayPopupShow();
        // Clicks stay blocked while the labels are filled and are allowed again at the end of
        // OnEnable.
        Singleton<GUIBehavior>.Instance.CanClick = false;

        var percentage = 0;

        if (GameOver)
        {
            GameOverObject.SetActive(true);
            RoundOverObject.SetActive(false);
            // StartCoroutine runs the coroutine up to its first yield at once, so its high-score
            // read happens here, before GameEnd below; moving this call after the using block
            // could compare against a record GameEnd has already updated.
            StartCoroutine(EndGameDelayAnaimation());

            OverLabels[0].text = Singleton<GameController>.Instance.Level.ToString();

            var time = Singleton<GameController>.Instance.TotalGameTime + Singleton<GameController>.Instance.RoundTime;
            // Total time is game time plus the current round: 125.7 seconds shows as 2m 05s, and
            // 42.3 as 42s.
            var minutes = Mathf.FloorToInt(time / 60);
            var seconds = Mathf.FloorToInt(time % 60);

            OverLabels[1].text = (minutes > 0 ? minutes.ToString() + "m " : string.Empty) + seconds.ToString("00") + "s";

            // Round shots must be added to the game totals before the accuracy is computed. 30
            // hits of 45 shots gives 66.7, rounded up to 67%; with no shots the accuracy shows
            // 100%.
            Singleton<Chick.Player>.Instance.ShotsHitGame += Singleton<Chick.Player>.Instance.ShotsHitRound;
            Singleton<Chick.Player>.Instance.ShotsTotalGame += Singleton<Chick.Player>.Instance.ShotsTotalRound;

            percentage = Singleton<Chick.Player>.Instance.ShotsTotalGame > 0 ? Mathf.CeilToInt((float)Singleton<Chick.Player>.Instance.ShotsHitGame / Singleton<Chick.Player>.Instance.ShotsTotalGame * 100) : 100;
            OverLabels[2].text = percentage + "%";

            int score = 0;
            using (new PrefsEditing())
            {
                score = Singleton<Chick.Player>.Instance.GameEnd();
                Singleton<AchievementsController>.Instance.HandleEarnedScoreEndRound(score);
                Singleton<AchievementsController>.Instance.HandleAchievementsTotalOnline(false);
            }

            // The custom format "### ###" yields an empty string for 0, so zero is written out.
            OverLabels[3].text = score != 0 ? score.ToString("### ###") : "0";

            // No count runs in this branch, so the buttons act at once.
            _calculating = false;

            UnityEngine.Analytics.Analytics.CustomEvent("gameEnd", new System.Collections.Generic.Dictionary<string, object>
            {
                { "finalRound", Singleton<GameController>.Instance.Level},
                { "totalTime", time},
                { "score", score},
                { "accuracy", percentage},
                { "rewardsGranted", Singleton<GameController>.Instance.RewardVideosWatched}
            });
        }
        else
        {
            GameOverObject.SetActive(false);
            RoundOverObject.SetActive(true);

            // scoresAchieved holds the level bonus, the time bonus, the accuracy percentage, then
            // the accuracy bonus, in that order.
            _finalScore = Singleton<GameController>.Instance.CalucualteFinalScore(out int[] scoresAchieved);
            _levelBonus = scoresAchieved[0];
            _timeBonus = scoresAchieved[1];
            percentage = scoresAchieved[2];
            _accuracyBonus = scoresAchieved[3];

            RoundLabels[7].text = Singleton<Chick.Player>.Instance.Score.ToString("### ##0");

            RoundLabels[0].text = Singleton<GameController>.Instance.Level.ToString();
            // Bonus labels start at + 0 and are counted up by BonusTextAnimations.
            RoundLabels[1].text = "+ 0";
            RoundLabels[2].text = Mathf.FloorToInt(Singleton<GameController>.Instance.RoundTimeLeft) + "s";
            RoundLabels[3].text = "+ 0";
            RoundLabels[4].text = percentage + "%";
            RoundLabels[5].text = "+ 0";
            RoundLabels[6].text = (Singleton<Chick.Player>.Instance.ScoreBonus + Singleton<Chick.Player>.Instance.Score).ToString("### ##0");

            // The starting total is read here, before the next line replaces ScoreBonus with the
            // final score; swapping them would start the count from the final figure.
            _calcCoroutine = StartCoroutine(BonusTextAnimations(Singleton<Chick.Player>.Instance.ScoreBonus + Singleton<Chick.Player>.Instance.Score));

            Singleton<Chick.Player>.Instance.ScoreBonus = _finalScore;
            Singleton<Chick.Player>.Instance.ScoreCalculated = true;
            // Stages alternate: after Horror comes SciFi, after any other level Horror.
            Singleton<ProgressSaveLoad>.Instance.OnRoundEnd(Singleton<GameController>.Instance.LevelName == LoadingMenu.LevelNames.Horror ? LoadingMenu.LevelNames.SciFi : LoadingMenu.LevelNames.Horror);

            UnityEngine.Analytics.Analytics.CustomEvent("roundEnd", new System.Collections.Generic.Dictionary<string, object>
            {
                { "nr", Singleton<GameController>.Instance.Level},
                { "timeLeft", Singleton<GameController>.Instance.RoundTimeLeft},
                { "totalCollectedTime", Singleton<GameController>.Instance.RoundTotalTime},
                { "score", Singleton<Chick.Player>.Instance.Score + _levelBonus + _timeBonus + _accuracyBonus},
                { "accuracy", percentage}
            });
        }
        // Both branches replay the frame scale and fade tweens from the beginning, so each enable
        // shows the entry animation again.
        var frameTween = FrameObject.GetComponent<TweenScale>();
        frameTween.ResetToBeginning();
        frameTween.PlayForward();

        var fadeTween = FadeObject.GetComponent<TweenAlpha>();
        fadeTween.ResetToBeginning();
        fadeTween.PlayForward();
        Singleton<GUIBehavior>.Instance.CanClick = true;
    }

    private IEnumerator EndGameDelayAnaimation()
    {
        // The record is read before GameEnd raises it, then the panel tween is waited for before
        // the sound and the high-score and end tweens.
        var record = Singleton<HighscoresManager>.Instance.PlayerHighscore;
        yield return new WaitForSeconds(.6f);
        _audioSource.PlayManagedSound(EndGameClips[1]);
        if (record < Singleton<Chick.Player>.Instance.Score)
            HighScoreTween.EnableAndPlay();
        EndGameTween.EnableAndPlay();
    }


    /// <summary>
    /// Counts the level, time and accuracy bonuses up one after another while adding them to the
    /// running total in RoundLabels[6]. Each shown bonus is the ceiling of Mathf.Lerp from 0 at t,
    /// which Lerp clamps to 1. So the time and accuracy phases take about one second and the level
    /// phase about 0.91; a bonus of 0 or less skips its phase. StopCalc(false) then writes the
    /// exact values and plays the end tween without stopping the sound.
    /// </summary>
    private IEnumerator BonusTextAnimations(int currentScore)
    {
        _calculating = true;
        yield return new WaitForSeconds(.6f);

        var shownLevelBonus = 0;
        var shownTimeBonus = 0;
        var shownAccuracyBonus = 0;

        var t = 0f;
        var lastValue = 0;
        var plumTime = 0.75f;

        _audioSource.PlayManagedSound(EndGameClips[0]);
        RoundLabels[6].gameObject.transform.localScale = Vector3.one;
        
        while (shownLevelBonus < _levelBonus)
        {
            // Ceil makes shownLevelBonus reach _levelBonus once t reaches 1, which ends the loop;
            // the first bonus runs 1.1 times faster.
            shownLevelBonus = Mathf.CeilToInt(Mathf.Lerp(0, _levelBonus, t));

            // Adding only the change since the last frame keeps currentScore equal to the start
            // plus what is shown; a 500 bonus at t 0.5 shows 250.
            currentScore += shownLevelBonus - lastValue;

            // On the first frame t is 0, so the label briefly reads "+" with no digits, as "###
            // ###" prints nothing for 0.
            RoundLabels[1].text = "+" + shownLevelBonus.ToString("### ###");
            RoundLabels[6].text = currentScore.ToString("### ###");
            
            // Past t 0.75 the total label jumps to 1.25 scale and shrinks as t grows, for example
            // 1.1 at t 0.9, ending near 1; the scale is reset to one between phases.
            t += Time.deltaTime * 1.1f;

            //plum
            if (t >= plumTime)
                RoundLabels[6].gameObject.transform.localScale = Vector3.one * (1.25f - (t - plumTime));

            lastValue = shownLevelBonus;
            yield return null;
        }

        // t and lastValue restart so the next bonus counts from 0.
        t = 0;
        lastValue = 0;
        RoundLabels[6].gameObject.transform.localScale = Vector3.one;

        
        while (shownTimeBonus < _timeBonus)
        {
            shownTimeBonus = Mathf.CeilToInt(Mathf.Lerp(0, _timeBonus, t));

            currentScore += shownTimeBonus - lastValue;

            RoundLabels[3].text = "+" + shownTimeBonus.ToString("### ###");
            RoundLabels[6].text = currentScore.ToString("### ###");

            t += Time.deltaTime;

            //plum
            if (t >= plumTime)
                RoundLabels[6].gameObject.transform.localScale = Vector3.one * (1.25f - (t - plumTime));

            lastValue = shownTimeBonus;
            yield return null;
        }

        t = 0;
        lastValue = 0;
        RoundLabels[6].gameObject.transform.localScale = Vector3.one;

        while (shownAccuracyBonus < _accuracyBonus)
        {
            shownAccuracyBonus = Mathf.CeilToInt(Mathf.Lerp(0, _accuracyBonus, t));
            
            currentScore += shownAccuracyBonus - lastValue;

            RoundLabels[5].text = "+" + shownAccuracyBonus.ToString("### ###");
            RoundLabels[6].text = currentScore.ToString("### ###");

            t += Time.deltaTime;

            if (t >= plumTime)
                RoundLabels[6].gameObject.transform.localScale = Vector3.one * (1.25f - (t - plumTime));
            lastValue = shownAccuracyBonus;
            yield return null;
        }

        StopCalc(false);
        EndRoundTween.EnableAndPlay();
    }

    /// <summary>
    /// Finishes the count early or at its end. It writes the exact bonuses and final score with
    /// "### ##0", which prints 0 as "0", reports the final score to achievements and allows clicks
    /// again.
    /// </summary>
    public void StopCalc(bool stopsound = true)
    {
        _calculating = false;
        StopCoroutine(_calcCoroutine);
        RoundLabels[1].text = "+" + _levelBonus.ToString("### ##0");
        RoundLabels[3].text = "+" + _timeBonus.ToString("### ##0");
        RoundLabels[5].text = "+" + _accuracyBonus.ToString("### ##0");
        RoundLabels[6].text = _finalScore.ToString("### ##0");
        Singleton<AchievementsController>.Instance.HandleEarnedScoreEndRound(_finalScore);
        Singleton<AchievementsController>.Instance.HandleAchievementsTotalOnline(false);
        Singleton<GUIBehavior>.Instance.CanClick = true;

        // A button press also plays the end-round tween, which the stopped count would have played.
        if (stopsound)
        {
            _audioSource.Stop();
            EndRoundTween.EnableAndPlay();
        }
    }

    /// <summary>
    /// A press during the count only finishes it; the next press, with _calculating false, starts
    /// the transition.
    /// </summary>
    public void OnContinue()
    {
        if (!Singleton<GUIBehavior>.Instance.CanClick)
            return;
        if (_calculating)
        {
            StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfRoundPanelButtonContinue]));
            StopCalc();
            return;
        }

        StartCoroutine(Continue());
    }

    /// <summary>
    /// The loop waits until CanClick is true again after the click, then sets it false once more so
    /// no other press starts a second exit.
    /// </summary>
    private IEnumerator Continue()
    {
        Singleton<AudioController>.Instance.MusicFadeOut();
        Singleton<GUIBehavior>.Instance.CanClick = false;

        StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfRoundPanelButtonContinue]));

        while (!Singleton<GUIBehavior>.Instance.CanClick)
            yield return null;

        Singleton<GUIBehavior>.Instance.CanClick = false;

        Singleton<GameController>.Instance.StartCoroutine(Singleton<GameController>.Instance.OnExit(SceneExitEnum.NextStage));
    }

    /// <summary>
    /// Leaves with NextStageExit, where OnGameEndHome passes GameOver; the button animated depends
    /// on GameOver.
    /// </summary>
    public void OnEndRoundHome()
    {
        if (!Singleton<GUIBehavior>.Instance.CanClick)
            return;
        if (_calculating)
        {
            StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)(GameOver ? GUIButtonNames.EndOfGamePanelButtonBack : GUIButtonNames.EndOfRoundPanelButtonBack)]));
            StopCalc();
            return;
        }

        StartCoroutine(Home(SceneExitEnum.NextStageExit));
    }

    public void OnGameEndHome()
    {
        if (!Singleton<GUIBehavior>.Instance.CanClick)
            return;
        if (_calculating)
        {
            StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)(GameOver ? GUIButtonNames.EndOfGamePanelButtonBack : GUIButtonNames.EndOfRoundPanelButtonBack)]));
            StopCalc();
            return;
        }

        StartCoroutine(Home(SceneExitEnum.GameOver));
    }

    /// <summary>
    /// Shared by both home buttons; only the exit state passed to OnExit differs.
    /// </summary>
    private IEnumerator Home(SceneExitEnum state)
    {
        Singleton<AudioController>.Instance.MusicFadeOut();
        Singleton<GUIBehavior>.Instance.CanClick = false;

        StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)(GameOver ? GUIButtonNames.EndOfGamePanelButtonBack : GUIButtonNames.EndOfRoundPanelButtonBack)]));

        while (!Singleton<GUIBehavior>.Instance.CanClick)
            yield return null;

        Singleton<GUIBehavior>.Instance.CanClick = false;

        Singleton<GameController>.Instance.StartCoroutine(Singleton<GameController>.Instance.OnExit(state));
    }

    public void OnLeaderboards()
    {
        if (!Singleton<GUIBehavior>.Instance.CanClick)
            return;
        if (_calculating)
        {
            StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfGamePanelButtonLeaderboard]));
            StopCalc();
            return;
        }

        StartCoroutine(Leaderboards());
    }

    /// <summary>
    /// Exits as game over and opens the Leaderboards sub page.
    /// </summary>
    private IEnumerator Leaderboards()
    {
        Singleton<AudioController>.Instance.MusicFadeOut();
        Singleton<GUIBehavior>.Instance.CanClick = false;

        StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfGamePanelButtonLeaderboard]));

        while (!Singleton<GUIBehavior>.Instance.CanClick)
            yield return null;

        Singleton<GUIBehavior>.Instance.CanClick = false;

        Singleton<GameController>.Instance.StartCoroutine(Singleton<GameController>.Instance.OnExit(SceneExitEnum.GameOver, MainMenu.SubPages.Leaderboards));
    }

    public void OnPlayAgain()
    {
        if (!Singleton<GUIBehavior>.Instance.CanClick)
            return;
        if (_calculating)
        {
            StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfGamePanelButtonPlayAgain]));
            StopCalc();
            return;
        }

        StartCoroutine(PlayAgain());
    }

    /// <summary>
    /// Same sequence as Leaderboards, opening the NewGame sub page instead.
    /// </summary>
    private IEnumerator PlayAgain()
    {
        Singleton<AudioController>.Instance.MusicFadeOut();
        Singleton<GUIBehavior>.Instance.CanClick = false;

        StartCoroutine(Singleton<GUIBehavior>.Instance.Click(Singleton<GUIBehavior>.Instance.Buttons[(int)GUIButtonNames.EndOfGamePanelButtonPlayAgain]));

        while (!Singleton<GUIBehavior>.Instance.CanClick)
            yield return null;

        Singleton<GUIBehavior>.Instance.CanClick = false;

        Singleton<GameController>.Instance.StartCoroutine(Singleton<GameController>.Instance.OnExit(SceneExitEnum.GameOver, MainMenu.SubPages.NewGame));
    }
}
