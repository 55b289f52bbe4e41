/*
 * Runs one round of a level. Update counts the round clock down unless the round has ended, is
 * paused or is the tutorial. When the clock reaches zero, HandleNoAmmo either offers a rewarded ad
 * for bonus seconds or opens the game-over panel. Hit decrements the three mission counters, and
 * once all three are at zero the win panel opens. OnExit fades the screen and activates a
 * preloaded scene only after the save flags for that exit are set, while the save methods copy
 * round state to and from GameData and prepare the next level.
 */
using Chick;
using System.Collections;
using UnityEngine;

public class GameController : SerializableSingleton<GameController>, IStateSerializable
{
    /// <summary>
    /// Seconds a fresh round starts with. InitSaveData writes it as both time left and total, and
    /// OnEnable treats a time left equal to it as an untouched round.
    /// </summary>
    public static float StartGameTime = 100;
    [SerializeField]
    private float _roundTimeLeft;
    [SerializeField]
    private float _totalGameTime;
    [SerializeField]
    private float _roundTimeTotal;
    [SerializeField]
    private LoadingMenu.LevelNames _levelName;
    [SerializeField]
    private int _rewardVideosWatched;

    public float AccuracyBasePointModifier = 0.01f;

    /// <summary>
    /// The default curve rises from 0 at 0 to 1 at 1, and CalucualteFinalScore samples it with the
    /// hit percentage scaled to 0..1.
    /// </summary>
    public AnimationCurve AccuracyPointCurve = new AnimationCurve(new Keyframe[2]
    {
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    });

    public float TimeBasePointModifier = 0.014f;

    /// <summary>
    /// Sampled with the fraction of round time still left, so a round finished faster earns more.
    /// </summary>
    public AnimationCurve TimePointCurve = new AnimationCurve(new Keyframe[2]
    {
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    });

    /// <summary>
    /// Hit, CheckMissionsState and DumpDataFromSave all index exactly three missions, 0 to 2.
    /// </summary>
    private Mission[] _missions = new Mission[3];
    private float _adWatchTimeBonus = 25f;
    private float _timeShotTimeBonus = 5f;

    public float RoundTimeLeft { get { return _roundTimeLeft; } }
    public float RoundTotalTime { get { return _roundTimeTotal; } }
    /// <summary>
    /// Seconds already played, e.g. a total of 100 with 37.5 left gives 62.5.
    /// </summary>
    public float RoundTime { get { return _roundTimeTotal - _roundTimeLeft; } }
    public float TotalGameTime { get { return _totalGameTime; } }
    public System.Action<bool> PauseEvent;
    private bool _paused;
    public bool Paused
    {
        get { return _paused; }
        // PauseEvent fires on every set, even when the value is unchanged.
        set
        {
            _paused = value;

            if(PauseEvent != null)
                PauseEvent(value);
        }
    }

    private int _level;
    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public Mission[] Missions
    {
        get { return _missions; }
        set { _missions = value; }
    }

    public AsyncOperation Async;

    private Coroutine _waitAd;
    /// <summary>
    /// Stops the countdown in Update. It is set when the clock runs out or all missions are done,
    /// and within this class it is cleared only after a successful ad.
    /// </summary>
    private bool _end;
    public bool End
    {
        get { return _end; }
        set { _end = value; }
    }
    public bool IsTutorial;
    private bool _timeShot;
    public float AdWatchTimeBonus
    {
        get { return _adWatchTimeBonus; }
        set { _adWatchTimeBonus = value; }
    }

    public bool TimeShot
    {
        get { return _timeShot; }
        set { _timeShot = value; }
    }

    public float TimeShotTimeBonus
    {
        get { return _timeShotTimeBonus; }
        set { _timeShotTimeBonus = value; }
    }

    public int RewardVideosWatched { get { return _rewardVideosWatched; } }

    public LoadingMenu.LevelNames LevelName
    {
        get
        {
            return _levelName;
        }
    }

    public override void InternalAwake()
    {
        // Decided once from the loaded scene. Tutorial mode stops the clock, bypasses the pause
        // toggle and sends hits to TutorialController.
        IsTutorial = LoadingMenu.ParseLevelName() == LoadingMenu.LevelNames.Tut;
        Singleton<AudioController>.Instance.MusicOn();
    }

    /// <summary>
    /// Both totals grow by the same amount, so RoundTime, the elapsed part, is unchanged.
    /// </summary>
    private void AddGameTime(float addTime)
    {
        _roundTimeTotal += addTime;
        _roundTimeLeft += addTime;
    }

    private void ResetRoundTime()
    {
        _roundTimeTotal = 0;
        _roundTimeLeft = 0;
    }

    /// <summary>
    /// Holds WaitForAdResult on its result screen until ConfirmClicked clears it.
    /// </summary>
    bool waitForClick = false;
    public override void OnEnable()
    {
        // In the tutorial, the base enable and all HUD setup below are skipped.
        if (IsTutorial)
            return;

        base.OnEnable();

        Singleton<AchievementsController>.Instance.ResetAchievementsOnLvl();

        // Exact equality marks a round with no time spent yet, so these achievements are handled
        // at round start and not when a round resumes.
        if (_roundTimeLeft == StartGameTime)
        {
            Singleton<AchievementsController>.Instance.HandleTotalClips();
            Singleton<AchievementsController>.Instance.HandleActionsTake();
        }
        FormatTime();
        Singleton<GUIBehavior>.Instance.Score.text = Singleton<Player>.Instance.Score.ToString();

        // Level 1 means a new game, so per-game achievements are reset too.
        if (_level == 1)
        {
            Singleton<AchievementsController>.Instance.ResetAchievementsOnNewGame();
        }

        Singleton<GUIBehavior>.Instance.PauseObjectLabel.text = string.Format("{0} {1}", Singleton<LangController>.Instance.Get("level"), _level);
        Singleton<GUIBehavior>.Instance.FillMissions(_missions);
        Singleton<GUIBehavior>.Instance.Clip.GetComponent<Clip>().SetText(_level);
    }

    private static int ToPrettyNumber(int nr)
    {
        return nr / 5 * 5 + ((nr % 5) > 3 ? 5 : 0);
    }

    /// <summary>
    /// Derives three mission counts from the level number modulo 3, where remainder 1 marks a bonus
    /// level with a special first target and a small count. For example, level 4 has cMod 1, so
    /// first = clamp(ceil(4/3)+2, 0, 9) = 4, second = 16+4*4 = 32 and third = 24+4*6 = 48. Level 5
    /// has cMod 2, so first = 5*5 = 25, second = 16+5*4 = 36 and third = 24+5*4 = 44.
    /// </summary>
    public static void GenerateMissionObjectives(ref Mission[] missions, LoadingMenu.LevelNames levelName, int levelNr)
    {
        // A null or short array is replaced, which is why the array is passed by ref.
        if (missions == null || missions.Length < 3)
            missions = new Mission[3];

        int cMod = levelNr % 3;

        bool bonusLevel = cMod == 1;
        int firstCount = bonusLevel ? Mathf.Clamp(Mathf.CeilToInt(levelNr / 3f) + 2, 0, 9) : (levelNr * 5);

        int secondCount = 16 + levelNr * (cMod == 2 || bonusLevel ? 4 : 3);
        int thirdCount = 24 + levelNr * (cMod != 2 ? 6 : 4);

        // Only SciFi and Horror fill missions; for any other name the array is left as it was.
        switch (levelName)
        {
            case LoadingMenu.LevelNames.SciFi:
                missions[0] = new Mission(bonusLevel ? HitObjectEnum.ROLL : HitObjectEnum.TROOPER, firstCount);
                missions[1] = new Mission(HitObjectEnum.BOK, secondCount);
                missions[2] = new Mission(HitObjectEnum.ALIENCHK, thirdCount);
                break;

            case LoadingMenu.LevelNames.Horror:
                missions[0] = new Mission(bonusLevel ? HitObjectEnum.BOTTLE : HitObjectEnum.VAMPIRE, firstCount);
                missions[1] = new Mission(HitObjectEnum.GHOST, secondCount);
                missions[2] = new Mission(HitObjectEnum.ZOMBIE, thirdCount);
                break;
        }
    }



    public void TimeShotApply()
    {
        _timeShot = true;
        // The seconds go to both total and remaining time, so the elapsed part is unchanged.
        AddGameTime(TimeShotTimeBonus);
    }

    private void Update()
    {
        // Escape goes home in the tutorial. Otherwise it toggles pause, but only while neither the
        // ad popup nor the level-end panel is showing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsTutorial)
            {
                Singleton<GUIBehavior>.Instance.OnHomeClick();
            }
            else if (!Singleton<GUIBehavior>.Instance.AdObject.activeSelf && !Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.activeSelf)
            {
                if (Paused)
                {
                    Singleton<GUIBehavior>.Instance.OnResumeClick();
                }
                else
                {
                    Singleton<GUIBehavior>.Instance.OnPauseClick();
                }
            }
        }

        // Escape is handled above this return, so pause can still be lifted while the clock is
        // stopped.
        if (_end || _paused || IsTutorial)
            return;

        // Clamping keeps the time from going negative, e.g. 0.01 left minus a 0.02 s frame gives
        // 0.
        _roundTimeLeft = Mathf.Clamp(_roundTimeLeft - Time.deltaTime, 0, float.PositiveInfinity);
        FormatTime();

        if (_roundTimeLeft <= 0)
        {
            // Setting _end first makes later frames return early, so HandleNoAmmo runs once per
            // expiry.
            _end = true;
            HandleNoAmmo();
        }
    }

    public void FormatTime()
    {
        // Splits the time into whole seconds and hundredths, e.g. 12.345 gives 12 and 34 and shows
        // 12:34.
        int sec = Mathf.FloorToInt(_roundTimeLeft);
        int ms = Mathf.FloorToInt(((_roundTimeLeft) - Mathf.Floor(_roundTimeLeft)) * 100);

        Singleton<GUIBehavior>.Instance.Timer.text = string.Format("{0}:{1}", sec, ms.ToString("00"));
    }

    public void Hit(HitObjectEnum type)
    {
        // In the tutorial only ALIENCHK, BOK and TROOPER count, and only toward
        // TutorialController.
        if (Singleton<GameController>.Instance.IsTutorial)
        {
            if (type == HitObjectEnum.ALIENCHK ||
                type == HitObjectEnum.BOK ||
                type == HitObjectEnum.TROOPER)
            {
                Singleton<TutorialController>.Instance.DecrementChicken();
            }
        }
        else
        {
            // Crew hits feed an achievement only and never reach the missions.
            if (type == HitObjectEnum.CREW)
            {
                Singleton<AchievementsController>.Instance.HandleCrewShot();
                return;
            }

            switch (_levelName)
            {
                case LoadingMenu.LevelNames.SciFi:
                    switch (type)
                    {
                        case HitObjectEnum.ALIENCHK:
                            // A finished mission returns early, so extra hits neither update the
                            // GUI nor rerun CheckMissionsState.
                            if (_missions[2].Count <= 0)
                                return;

                            _missions[2].Count = Mathf.Clamp(_missions[2].Count - 1, 0, int.MaxValue);
                            Singleton<GUIBehavior>.Instance.UpdateMission(2, _missions[2].Count);
                            break;

                        case HitObjectEnum.BOK:
                            if (_missions[1].Count <= 0)
                                return;

                            _missions[1].Count = Mathf.Clamp(_missions[1].Count - 1, 0, int.MaxValue);
                            Singleton<GUIBehavior>.Instance.UpdateMission(1, _missions[1].Count);
                            break;

                        case HitObjectEnum.TROOPER:
                            // Mission 0 targets TROOPER or ROLL depending on the bonus level, so
                            // only the type currently set as its target counts.
                            if (_missions[0].Target == type)
                            {
                                if (_missions[0].Count <= 0)
                                    return;

                                _missions[0].Count = Mathf.Clamp(_missions[0].Count - 1, 0, int.MaxValue);
                                Singleton<GUIBehavior>.Instance.UpdateMission(0, _missions[0].Count);
                            }
                            break;

                        case HitObjectEnum.ROLL:
                            if (_missions[0].Target == type)
                            {
                                if (_missions[0].Count <= 0)
                                    return;

                                _missions[0].Count = Mathf.Clamp(_missions[0].Count - 1, 0, int.MaxValue);
                                Singleton<GUIBehavior>.Instance.UpdateMission(0, _missions[0].Count);
                            }
                            break;

                        // Achievement-only targets return before the mission check.
                        case HitObjectEnum.APE:
                            Singleton<AchievementsController>.Instance.HandleApes();
                            return;

                        case HitObjectEnum.PILL:
                            Singleton<AchievementsController>.Instance.HandlePills();
                            return;
                    }
                    break;

                case LoadingMenu.LevelNames.Horror:
                    switch (type)
                    {
                        case HitObjectEnum.ZOMBIE:
                            if (_missions[2].Count <= 0)
                                return;

                            _missions[2].Count = Mathf.Clamp(_missions[2].Count - 1, 0, int.MaxValue);
                            Singleton<GUIBehavior>.Instance.UpdateMission(2, _missions[2].Count);
                            break;

                        case HitObjectEnum.GHOST:
                            if (_missions[1].Count <= 0)
                                return;

                            _missions[1].Count = Mathf.Clamp(_missions[1].Count - 1, 0, int.MaxValue);
                            Singleton<GUIBehavior>.Instance.UpdateMission(1, _missions[1].Count);
                            break;

                        case HitObjectEnum.VAMPIRE:
                            // Like the SciFi branch, mission 0 holds either VAMPIRE or BOTTLE, and
                            // a hit counts only when its type matches.
                            if (_missions[0].Target == type)
                            {
                                if (_missions[0].Count <= 0)
                                    return;

                                _missions[0].Count = Mathf.Clamp(_missions[0].Count - 1, 0, int.MaxValue);
                                Singleton<GUIBehavior>.Instance.UpdateMission(0, _missions[0].Count);
                            }
                            break;

                        case HitObjectEnum.BOTTLE:
                            if (_missions[0].Target == type)
                            {
                                if (_missions[0].Count <= 0)
                                    return;

                                _missions[0].Count = Mathf.Clamp(_missions[0].Count - 1, 0, int.MaxValue);
                                Singleton<GUIBehavior>.Instance.UpdateMission(0, _missions[0].Count);
                            }
                            break;

                        case HitObjectEnum.GEM:
                            Singleton<AchievementsController>.Instance.HandleGemsShot();
                            return;

                        case HitObjectEnum.KITCHEN:
                            Singleton<AchievementsController>.Instance.HandleKitchen();
                            return;
                    }
                    break;
            }

            // Also reached for types with no case and for an unmatched mission 0 target, because
            // the inner switches break out to here.
            CheckMissionsState();
        }
    }

    public void CheckMissionsState()
    {
        // Any mission with a count left ends the check; only when all three are at zero does the
        // round end with the win panel (GameOver false).
        for (int i = 0; i < 3; i++)
        {
            if (_missions[i].Count > 0)
                return;
        }

        _end = true;
        Paused = true;
        Singleton<GUIBehavior>.Instance.LevelGameEnd.GameOver = false;

        Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the win panel, then waits at least 1.5 s of summed frame time and leaves on a touch,
    /// or after 5 s at the latest, before exiting to the next stage.
    /// </summary>
    public IEnumerator MissionComplete()
    {
        Paused = true;
        Singleton<GUIBehavior>.Instance.LevelGameEnd.GameOver = false;

        Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.SetActive(true);

        float timer = 0;
        while (true)
        {
            timer += Time.deltaTime;

            // Yielding before the checks means at least one frame passes even with a large
            // deltaTime.
            yield return null;

            if (timer > 1.5f)
            {
                if (Input.touches.Length > 0)
                    break;
                else if (timer > 5)
                    break;
            }
        }

        StartCoroutine(OnExit(SceneExitEnum.NextStage));
    }

    public void HandleNoAmmo()
    {
        // An ad is offered only outside the tutorial and while AdsManager allows it. CanShow is
        // cleared at once, so no second offer follows until something sets it again.
        if (!IsTutorial && Singleton<AdsManager>.Instance.CanShow && Singleton<AdsManager>.Instance.SystemAllowShowAd(false, false))
        {
            Singleton<AdsManager>.Instance.CanShow = false;
            // The handle is kept so AdClicked can stop this countdown.
            _waitAd = StartCoroutine(AdPopUp());
        }
        else
        {
            Paused = true;
            Singleton<GUIBehavior>.Instance.LevelGameEnd.GameOver = true;
            Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the ad offer with the bonus seconds appended to its text, then counts down 10 s.
    /// Unless AdClicked stops it first, the offer closes and the game-over panel opens.
    /// </summary>
    public IEnumerator AdPopUp()
    {
        Singleton<GUIBehavior>.Instance.AdDesc.GetComponent<Translator>().RefreshLanguage();
        Singleton<GUIBehavior>.Instance.AdDesc.text = Singleton<GUIBehavior>.Instance.AdDesc.text + " " + AdWatchTimeBonus + "s";
        Singleton<GUIBehavior>.Instance.AdObject.SetActive(true);
        Singleton<GUIBehavior>.Instance.AdTimeLabel.gameObject.SetActive(true);
        Singleton<GUIBehavior>.Instance.AdYesNo.SetActive(true);
        Singleton<GUIBehavior>.Instance.AdConfirm.SetActive(false);

        Singleton<AudioController>.Instance.PlayPopupShow();

        Paused = true;

        float timer = 10;
        while (timer >= 0)
        {
            yield return null;
            timer -= Time.deltaTime;

            // The label shows truncated seconds, e.g. 9.7 shows 9; the loop ends once the timer
            // drops below zero.
            Singleton<GUIBehavior>.Instance.AdTimeLabel.text = ((int)timer).ToString();
        }

        Singleton<GUIBehavior>.Instance.AdObject.SetActive(false);
        Singleton<GUIBehavior>.Instance.LevelGameEnd.GameOver = true;
        Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.SetActive(true);
    }

    public void AdClicked()
    {
        // Stopping the offer countdown keeps it from opening the game-over panel while the ad
        // plays.
        if (_waitAd != null)
            StopCoroutine(_waitAd);
        _waitAd = null;

        Singleton<GUIBehavior>.Instance.CanClick = false;
        Singleton<AdsManager>.Instance.ShowAd(false, false, false);
        StartCoroutine(WaitForAdResult());
    }

    internal void ConfirmClicked()
    {
        waitForClick = false;
    }

    /// <summary>
    /// Polls AdsManager every frame until the result leaves Wait, shows success or failure, and
    /// waits for ConfirmClicked before applying the outcome.
    /// </summary>
    public IEnumerator WaitForAdResult()
    {
        while (Singleton<AdsManager>.Instance.LastAdResult == AddStateEnum.Wait)
            yield return null;

        // Any result other than Complete counts as failure.
        bool succeed = Singleton<AdsManager>.Instance.LastAdResult == AddStateEnum.Complete;

        if (succeed)
        {
            Singleton<GUIBehavior>.Instance.AdTimeLabel.gameObject.SetActive(true);
            Singleton<GUIBehavior>.Instance.AdTimeLabel.text = string.Format("+{0}s", _adWatchTimeBonus);
        }
        else
        {
            Singleton<GUIBehavior>.Instance.AdTimeLabel.gameObject.SetActive(false);
        }

        Singleton<GUIBehavior>.Instance.AdYesNo.SetActive(false);
        Singleton<GUIBehavior>.Instance.AdConfirm.SetActive(true);
        Singleton<GUIBehavior>.Instance.AdDesc.text = Singleton<LangController>.Instance.Get(succeed ? "ad_succeed" : "ad_fail");
        Singleton<GUIBehavior>.Instance.AdObject.SetActive(true);
        Singleton<GUIBehavior>.Instance.CanClick = true;

        waitForClick = true;
        while (waitForClick)
            yield return null;

        // Clearing both Paused and _end is what lets Update resume the countdown with the added
        // seconds.
        if (succeed)
        {
            _rewardVideosWatched++;

            Time.timeScale = 1;
            AddGameTime(_adWatchTimeBonus);
            Paused = false;
            _end = false;
        }
        else
        {
            Singleton<GUIBehavior>.Instance.LevelGameEnd.GameOver = true;
            Singleton<GUIBehavior>.Instance.LevelGameEnd.gameObject.SetActive(true);
        }

        Singleton<GUIBehavior>.Instance.CanClick = true;
    }

    public IEnumerator OnExit(SceneExitEnum con)
    {
        // Uses the main menu page as the target when the exit is GameOver.
        yield return OnExit(con, MainMenu.SubPages.Main);
    }

    public IEnumerator OnExit(SceneExitEnum con, MainMenu.SubPages page)
    {
        // Continue is cleared up front and set again only for NextStage below.
        Singleton<ProgressSaveLoad>.Instance.Continue = false;

        Paused = true;

        yield return new WaitForEndOfFrame();

        // Restart reloads the current level's scene; every other exit loads the menu scene.
        if (con != SceneExitEnum.Restart)
            Async = LoadingMenu.LoadLevelAsync(LoadingMenu.LevelNames.Menu);
        else
            Async = LoadingMenu.LoadLevelAsync(LoadingMenu.ParseLevelName());

        // Activation is held back so the new scene cannot appear before the fade finishes and the
        // save flags below are set.
        Async.allowSceneActivation = false;

        Singleton<GUIBehavior>.Instance.StartCoroutine(Singleton<GUIBehavior>.Instance.FadeDarkness());
        while (!Singleton<GUIBehavior>.Instance._Faded)
            yield return null;

        switch (con)
        {
            case SceneExitEnum.Restart:
                Singleton<ProgressSaveLoad>.Instance.IsSaved = false;
                Singleton<ProgressSaveLoad>.Instance.Continue = false;
                break;

            case SceneExitEnum.NextStage:
                // Stages alternate: Horror goes to SciFi, and any other level name goes to Horror.
                LoadingMenu.NextLevel = _levelName == LoadingMenu.LevelNames.Horror ? LoadingMenu.LevelNames.SciFi : LoadingMenu.LevelNames.Horror;
                Singleton<ProgressSaveLoad>.Instance.Continue = true;
                break;

            case SceneExitEnum.NextStageExit:
                LoadingMenu.NextLevel = LoadingMenu.LevelNames.Menu;
                Singleton<ProgressSaveLoad>.Instance.Continue = false;
                break;

            case SceneExitEnum.BackToMenu:
                Singleton<ProgressSaveLoad>.Instance.Save();
                break;

            case SceneExitEnum.GameOver:
                MainMenu.nextPage = page;
                break;
        }

        // Only from here can the preloaded scene replace the current one.
        Async.allowSceneActivation = true;
    }

    public void GoHomeYoureDrunk()
    {
        Time.timeScale = 1;
        LoadingMenu.LoadLevel(LoadingMenu.LevelNames.Menu);
    }

    /// <summary>
    /// Sums bonus, score, level part, time part and accuracy part. partialResult[2] holds the hit
    /// percentage, not points, and is left out of the sum. Example: level 3 with score 1000 gives
    /// partialResult[0] = floor(0.1*3*1000) = 300.
    /// </summary>
    public int CalucualteFinalScore(out int[] partialResult)
    {
        partialResult = new int[4];
        partialResult[0] = Mathf.FloorToInt(0.1f * _level * Player.Instance.Score);

        // Fraction of round time left, e.g. 40 of 100 gives 0.4.
        var timePerc = RoundTimeLeft / RoundTotalTime;
        partialResult[1] = Mathf.FloorToInt(TimeBasePointModifier * TimePointCurve.Evaluate(timePerc) * Player.Instance.Score);
        // The hit percentage is rounded up, e.g. 7 of 9 shots gives ceil(77.78) = 78; with no
        // shots it counts as 100.
        partialResult[2] = Player.Instance.ShotsTotalRound > 0 ? Mathf.CeilToInt((Player.Instance.ShotsHitRound / (float)Player.Instance.ShotsTotalRound)*100f) : 100;
        // A value of 78 samples the curve at 0.78; with the default 0.01 modifier and score 1000,
        // the part is floor(10 * curve value).
        partialResult[3] = Mathf.FloorToInt(AccuracyBasePointModifier * AccuracyPointCurve.Evaluate(partialResult[2]*0.01f) * Player.Instance.Score); //% of player points

        return Player.Instance.ScoreBonus + Player.Instance.Score + partialResult[0] + partialResult[1] + partialResult[3];
    }

    public void DumpDataToSave(GameData data)
    {
        data._isPaused = Paused;
        data._level = Level;
        // Arrays are references, so the save shares this array rather than holding a copy.
        data._missions = Missions;
        data._currentSceneName = _levelName;
        data._roundTimeLeft = RoundTimeLeft;
        data._roundTotalTime = RoundTotalTime;
        data._totalTime = TotalGameTime;
        data._roundEnd = End;
        data._timeShot = TimeShot;
        data._rewardVideosWatched = _rewardVideosWatched;
        data._adCanShow = Singleton<AdsManager>.Instance.CanShow;
    }

    /// <summary>
    /// Rebuilds each mission into the existing array, so data._missions must hold at least three
    /// entries. Paused and End are not read back here.
    /// </summary>
    public void DumpDataFromSave(GameData data)
    {
        _levelName = data._currentSceneName;
        _roundTimeLeft = data._roundTimeLeft;
        _roundTimeTotal = data._roundTotalTime;
        _totalGameTime = data._totalTime;
        Level = data._level;

        _roundTimeLeft = data._roundTimeLeft;
        _roundTimeTotal = data._roundTotalTime;
        TimeShot = data._timeShot;
        _rewardVideosWatched = data._rewardVideosWatched;

        for (int i = 0; i < 3; i++)
        {
            Missions[i] = new Mission(data._missions[i].Target, data._missions[i].Count);
        }

        Singleton<AdsManager>.Instance.CanShow = data._adCanShow;
    }

    /// <summary>
    /// After a finished round the level rises by one and totals carry over; otherwise a new game
    /// starts at level 1 with zeroed totals. Either way the data gets a full StartGameTime clock,
    /// missions for the new level and an ad offer allowed again.
    /// </summary>
    public void InitSaveData(GameData data, LoadingMenu.LevelNames levelname, bool roundEnd)
    {
        data._level = roundEnd ? _level + 1 : 1;
        // E.g. a total of 200 plus a round that used 62.5 s stores 262.5.
        data._totalTime = roundEnd ? _totalGameTime + RoundTime : 0;
        data._rewardVideosWatched = roundEnd ? _rewardVideosWatched : 0;
        data._isPaused = false;
        data._currentSceneName = levelname;

        GenerateMissionObjectives(ref data._missions, levelname, data._level);

        data._roundTimeLeft = StartGameTime;
        data._roundTotalTime = StartGameTime;
        data._roundEnd = false;
        data._timeShot = false;
        data._adCanShow = true;
    }
}
