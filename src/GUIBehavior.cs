/*
 * Drives the in-game HUD: ammo icons, mission counters with a pulse effect, a queued achievement
 * popup, fade and flash overlays, and the pause, ad and exit buttons. The On...Click handlers
 * share _canClick as a lock: each returns early if it is false, otherwise its coroutine clears it,
 * starts Click to animate the pressed button, waits until Click sets it back to true, and then
 * acts, so presses during the animation are ignored. FillMissions must run before UpdateMission,
 * because it caches the three labels that UpdateMission writes to. Scene exits are started as
 * coroutines on GameController rather than on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Chick;

/// <summary>
/// Pairs a hit target with a count; FillMissions shows a count of zero or less as a completed
/// mission.
/// </summary>
[Serializable]
public class Mission
{
    public Mission(HitObjectEnum target, int count)
    {
        Target = target;
        Count = count;
    }
    public HitObjectEnum Target;
    public int Count;
}

public class GUIBehavior : Singleton<GUIBehavior> 
{
    public GameObject Clip;
    public GameObject TimeScore;
    public GameObject Mission1;
    public GameObject Mission2;
    public GameObject Mission3;

    public GameObject AchivPop;
    public GameObject TutorialTop;
    public GameObject TutorialBot;
    public UISprite Darkness;
    public UISprite Flash;

    public GameObject AdObject;
    public UILabel AdTimeLabel;
    public UILabel AdDesc;
    public GameObject AdYesNo;
    public GameObject AdConfirm;

    public GameObject PauseObject;
    public UILabel PauseObjectLabel;
    public GameObject AmmoBar;
    public UILabel Score;
    public UILabel Timer;
	public EndRoundGameUI LevelGameEnd;
    /// <summary>
    /// Indices used below: 0 pause, 1 exit, 2 restart, 3 resume, 4 ad home, 5 ad, and 11 for both
    /// confirm and home.
    /// </summary>
    public UIButton[] Buttons;

    /// <summary>
    /// Filled by FillMissions; the entries stay null until it runs.
    /// </summary>
    readonly UILabel[] _missionLabels = new UILabel[3];
    /// <summary>
    /// Achievements waiting to be shown, drained in order by AchievementShower.
    /// </summary>
    readonly Queue<Achievement> _achivQueue = new Queue<Achievement>(); 

    /// <summary>
    /// Set true once FadeDarkness reaches full opacity; InternalAwake resets it to false.
    /// </summary>
    [HideInInspector]
    public bool _Faded;

    private GameObject[] _ammoSprites;

    public override void InternalAwake()
    {
        // The first child of AmmoBar is skipped, so with 7 children there are 6 ammo slots and
        // slot i maps to child i + 1.
        int count = AmmoBar.transform.childCount - 1;
        _ammoSprites = new GameObject[count];
        for (int i = 0 ; i < count ; i++)
        {
            _ammoSprites[i] = AmmoBar.transform.GetChild(i + 1).gameObject;
        }

        if (GameController.Instance.IsTutorial)
        {
            Clip.transform.parent.gameObject.SetActive(false);
            TimeScore.SetActive(false);
            Mission1.SetActive(false);
            Mission2.SetActive(false);
            Mission3.SetActive(false);
            AchivPop.SetActive(false);
        }

        PauseObject.SetActive(false);
        Darkness.enabled = false;
        // Starts fully transparent, so FadeDarkness fades in from alpha 0.
        Darkness.color = new Color(1, 1, 1, 0);

        if (Flash != null)
            Flash.enabled = false;

        if (Flash != null)
            Flash.color = new Color(1, 1, 1, 0);

        _Faded = false;
    }

    /// <summary>
    /// True while AchievementShower is running, so ShowAchievement does not start a second copy.
    /// </summary>
    private bool _achievementCoroutineActive;
    private bool _canClick;

    public bool CanClick { get { return _canClick; } set { _canClick = value; } }

    public void OnEnable()
    {
        // Every enable reopens the lock, including after Restart, Exit or Home left it closed.
        _canClick = true;
    }

    public IEnumerator FadeDarkness()
    {
        Darkness.enabled = true;
        // Alpha rises by deltaTime each frame, so reaching full opacity from 0 takes about one
        // second.
        while (Darkness.color.a < 1)
        {
            Darkness.color = new Color(1, 1, 1, Darkness.color.a + Time.deltaTime);
            yield return null;
        }
        _Faded = true;
    }

    public IEnumerator FlashMIB()
    {
        // Waits one frame before the flash appears.
        yield return null;
        Flash.enabled = true;
        // Fades in at 10 per second (about 0.1 s), holds for 0.2 s, then fades out at 6 per second
        // (about 0.17 s).
        while (Flash.color.a < 1)
        {
            Flash.color = new Color(1, 1, 1, Flash.color.a + 10 * Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);
        while (Flash.color.a > 0)
        {
            Flash.color = new Color(1, 1, 1, Flash.color.a - 6 * Time.deltaTime);
            yield return null;
        }
    }

    public void ShowAchievement(Achievement achiv)
    {
        _achivQueue.Enqueue(achiv);
        // A popup already on screen keeps running and picks up the new entry from the queue.
        if (!_achievementCoroutineActive)
        {
            StartCoroutine(AchievementShower());
            _achievementCoroutineActive = true;
        }
    }

    public IEnumerator AchievementShower()
    {
        // Achievements enqueued while one is on screen are shown afterwards by this same loop.
        while (_achivQueue.Count > 0)
        {
            Achievement achiv = _achivQueue.Dequeue();
            // Child 0 shows the description and child 1 the name; RefreshLanguage applies each new
            // key.
            AchivPop.transform.GetChild(0).GetComponent<Translator>().Key = achiv.DescriptionKey;
            AchivPop.transform.GetChild(0).GetComponent<Translator>().RefreshLanguage();
            AchivPop.transform.GetChild(1).GetComponent<Translator>().Key = achiv.NameKey;
            AchivPop.transform.GetChild(1).GetComponent<Translator>().RefreshLanguage();
            AchivPop.SetActive(true);

            Vector3 fromPosition = new Vector3(0, -625, 0);
            Vector3 toPosition = new Vector3(0, -460, 0);

            // Slides up at 300 units per second; from -625 to -460 is 165 units, about 0.55 s.
            while (AchivPop.transform.localPosition.y < toPosition.y)
            {
                AchivPop.transform.localPosition += Vector3.up*Time.deltaTime*300;
                yield return null;
            }

            // Snaps to the end point, since the last frame's step can overshoot it.
            AchivPop.transform.localPosition = toPosition;

            yield return new WaitForSeconds(2);

            while (AchivPop.transform.localPosition.y > fromPosition.y)
            {
                AchivPop.transform.localPosition -= Vector3.up * Time.deltaTime * 300;
                yield return null;
            }

            AchivPop.transform.localPosition = fromPosition;
            AchivPop.SetActive(false);
        }
        // Cleared only once the queue is empty, so the next ShowAchievement starts a new run.
        _achievementCoroutineActive = false;
    }

    /// <summary>
    /// number is 0 to 2 and indexes the labels cached by FillMissions; a value of zero or less
    /// shows a green check mark.
    /// </summary>
    public void UpdateMission(int number,int value)
    {
        if (value > 0)
        {
            _missionLabels[number].text = "x " + value;
        }
        else
        {
            _missionLabels[number].text = "  ✓";
            _missionLabels[number].color = Color.green;
        }

        // The pulse is applied to the label's parent, the whole mission item.
        StartCoroutine(MissionPlum(_missionLabels[number].gameObject.transform.parent));
    }

    public IEnumerator MissionPlum(Transform missionItem)
    {
        float timer = 0;
        bool grow = true;

        // timer climbs to 1 at 5 per second and falls back to 0, so the item grows to 1.3 in about
        // 0.2 s and shrinks back in about 0.2 s.
        while (true)
        {
            if (grow)
            {
                timer += 5 * Time.deltaTime;
                if (timer >= 1)
                {
                    grow = false;
                }
            }
            else
            {
                timer -= 5 * Time.deltaTime;
                if (timer <= 0)
                {
                    break;
                }
            }
            missionItem.localScale = Vector3.Lerp(Vector3.one, Vector3.one*1.3f, timer);
            yield return null;
        }
        // Restores exact unit scale, since the last frame can stop between 1 and 1.3.
        missionItem.localScale = Vector3.one;
    }

    /// <summary>
    /// missions must hold at least three entries; index 0 also picks the first icon in the SciFi
    /// and Horror scenes.
    /// </summary>
    public void FillMissions( Mission[] missions)
    {
        _missionLabels[0] = Mission1.transform.GetChild(0).GetComponent<UILabel>();
        _missionLabels[1] = Mission2.transform.GetChild(0).GetComponent<UILabel>();
        _missionLabels[2] = Mission3.transform.GetChild(0).GetComponent<UILabel>();

        // Only these two scene names change the icons; in other scenes the icons set up in the
        // scene stay as they are.
        switch (Application.loadedLevelName)
        {
            case  "SciFi":
                if (missions[0].Target == HitObjectEnum.ROLL)
                {
                    Mission1.GetComponent<UISprite>().spriteName = "roll_icon";
                }
                else
                {
                    Mission1.GetComponent<UISprite>().spriteName = "trooper_icon";
                }
                Mission2.GetComponent<UISprite>().spriteName = "bok_icon";
                Mission3.GetComponent<UISprite>().spriteName = "alien_chk_icon";
                break;
            case "Horror":
                if (missions[0].Target == HitObjectEnum.BOTTLE)
                {
                    Mission1.GetComponent<UISprite>().spriteName = "bottle_icon";
                }
                else
                {
                    Mission1.GetComponent<UISprite>().spriteName = "dracula_icon";
                }
                Mission2.GetComponent<UISprite>().spriteName = "ghost_icon";
                Mission3.GetComponent<UISprite>().spriteName = "zombie_icon";
                break;
        }

        for (int i = 0 ; i < 3 ; i ++)
        {
            if (missions[i].Count > 0)
            {
                _missionLabels[i].text = "x " + missions[i].Count;
                _missionLabels[i].color = Color.white;
            }
            else
            {
                _missionLabels[i].text = "  ✓";
                _missionLabels[i].color = Color.green;
            }
        }
    }

    public void OnPauseClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(PauseClick());
    }

    private IEnumerator PauseClick()
    {
        _canClick = false;
        // The game pauses at once, but the pause panel appears only after the button animation
        // finishes.
        GameController.Instance.Paused = true;
        StartCoroutine(Click(Buttons[0]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        PauseObject.SetActive(true);
        _canClick = true;
    }

    public void InstantPause()
    {
        // Pauses and shows the panel at once, without the lock check or the button animation.
        GameController.Instance.Paused = true;
        PauseObject.SetActive(true);
    }

    public void OnAddClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(AddClick());
    }

    public void OnConfirmClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(ConfirmClick());
    }

    private IEnumerator ConfirmClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[11]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        AdObject.SetActive(false);
        GameController.Instance.ConfirmClicked();
        _canClick = true;
    }

    private IEnumerator AddClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[5]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        AdObject.SetActive(false);
        GameController.Instance.AdClicked();
        _canClick = true;
    }

    public void OnResumeClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(ResumeClick());
    }

    private IEnumerator ResumeClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[3]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        PauseObject.SetActive(false);
        // Unpausing waits for the end of the frame, so the game does not resume in the same frame
        // the panel is hidden.
        yield return new WaitForEndOfFrame();
        GameController.Instance.Paused = false;
        _canClick = true;
    }
    public void OnRestartClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(RestartClick());
    }

    private IEnumerator RestartClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[2]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        PauseObject.SetActive(false);
        // Hosted on GameController, so the exit coroutine does not run on this component.
        GameController.Instance.StartCoroutine(GameController.Instance.OnExit(SceneExitEnum.Restart));
        // Left false so no further button is accepted while the scene restarts.
        _canClick = false;
    }
    public void OnExitClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(ExitClick());
    }

    private IEnumerator ExitClick()
    {
        // The music fade starts as soon as the press is accepted, before the button animation.
        AudioController.Instance.MusicFadeOut();
        _canClick = false;
        StartCoroutine(Click(Buttons[1]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        PauseObject.SetActive(false);
        // Like restart, this leaves the lock closed while the scene exit runs.
        GameController.Instance.StartCoroutine(GameController.Instance.OnExit(SceneExitEnum.BackToMenu));
    }

    public void OnAdHomeClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(AdHomeClick());
    }

    private IEnumerator AdHomeClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[4]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        AdObject.SetActive(false);
        // Opens the end-of-round screen in its game-over state instead of returning to the game.
        LevelGameEnd.GameOver = true;
        LevelGameEnd.gameObject.SetActive(true);
        _canClick = true;
    }



    public void Shot(int i)
    {
        // i is the ammo slot, not the child index; slot 0 is AmmoBar's second child.
        _ammoSprites[i].SetActive(false);
    }

    public void Reload(int i)
    {
        _ammoSprites[i].SetActive(true);
    }

    public void OnHomeClick()
    {
        if (!_canClick)
            return;

        StartCoroutine(HomeClick());
    }

    private IEnumerator HomeClick()
    {
        _canClick = false;
        StartCoroutine(Click(Buttons[11]));
        while (!_canClick)
        {
            yield return null;
        }
        GUIBehavior.Instance.CanClick = false;
        // The lock stays closed afterwards; only OnEnable reopens it.
        GameController.Instance.GoHomeYoureDrunk();
    }

    public void OnTap()
    {
        // Not gated by _canClick, so taps advance the tutorial even during a button animation.
        TutorialController.Instance.IncrementStage();
    }

    /// <summary>
    /// Expects _canClick to be false; if it is already true the loop is skipped and only the sound
    /// plays. Scale grows by 1.05 per frame: 1.05 to the 6th power is about 1.34, clamped to 1.3
    /// after six frames, then it shrinks by 1.05 per frame until it is clamped back to 1, about six
    /// more frames.
    /// </summary>
    public IEnumerator Click(UIButton button)
    {
        AudioController.Instance.PlayButtonSound();
        bool up = true;
        while (!_canClick)
        {
            Vector3 scale = Vector3.one;
            if (up)
            {
                button.gameObject.transform.localScale *= 1.05f;
            }
            else
            {
                button.gameObject.transform.localScale /= 1.05f;
            }
            // Clamping keeps x and y within 1 to 1.3, and z is reset to 1 because scale started as
            // Vector3.one.
            scale.x = Mathf.Clamp(button.gameObject.transform.localScale.x, 1, 1.3f);
            scale.y = Mathf.Clamp(button.gameObject.transform.localScale.y, 1, 1.3f);
            button.gameObject.transform.localScale = scale;

            if (up && button.gameObject.transform.localScale.x >= 1.3f)
            {
                up = false;
            }
            else if (!up && button.gameObject.transform.localScale.x <= 1)
            {
                // Ends the animation once the shrink reaches the clamp floor of 1.
                break;
            }
            yield return null;
        }
        // Reopening the lock is what releases the handler coroutine waiting on _canClick.
        _canClick = true;
    }
}
