/*
 * Shows a loading screen, then loads the next scene in the background and switches to it when
 * ready. On enable it picks NextLevel, taking the saved level when continuing, and fills the score
 * and mission panels unless the level is Tut. It also shows a random tip, resets the dark overlay
 * and progress bar, and starts three coroutines. _next gates them: AlphaChanger and TryShowAd
 * clear it while running and set it back when done. Enable waits for it before starting the load,
 * which MeasureProgress then tracks. The static helpers map levels to scenes by the enum member's
 * name.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class LoadingMenu : MonoBehaviour
{
	/// <summary>
	/// Member names double as scene names through ToString; Unkown marks text that failed to parse.
	/// </summary>
	public enum LevelNames
	{
		Menu,
		SciFi,
		Horror,
		Tut,
        Unkown = -1
	}

	public GameObject DarkBackground;
	public GameObject ProgressBar;
	public GameObject TipTrans;
    public UISprite Mission1;
    public UISprite Mission2;
    public UISprite Mission3;
    public UILabel Score;
    public UILabel LevelLabel;

    /// <summary>
    /// Static, so it survives scene loads and is written by menus before this object is enabled.
    /// Menu is the first member, with value 0, so it holds Menu until something sets it.
    /// </summary>
    [HideInInspector]
    public static LevelNames NextLevel;

    /// <summary>
    /// Gate for the coroutines below; true means none holds it.
    /// </summary>
    private bool _next;
	private AsyncOperation _asyncOperation;

	public static LevelNames ParseLevelName()
	{
		return ParseLevelName(SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Enum.Parse is case-sensitive and throws on null or an unmatched name, which all end as
	/// Unkown. Numeric text also parses, so "2" gives Horror.
	/// </summary>
	public static LevelNames ParseLevelName(string data)
	{
		LevelNames levelName;

		try
		{
			levelName = (LevelNames)Enum.Parse(typeof(LevelNames), data);
		}
		catch (Exception)
		{
			levelName = LevelNames.Unkown;
		}

		return levelName;
	}

	public static void LoadLevel(LevelNames level)
	{
		NextLevel = level;
		// Loads synchronously; the scene must be named exactly like the member.
		SceneManager.LoadScene(level.ToString());
	}

	public static AsyncOperation LoadLevelAsync(LevelNames level)
	{
		NextLevel = level;
		return SceneManager.LoadSceneAsync(level.ToString());
	}

	void OnEnable()
	{
        Singleton<AudioController>.Instance.MusicFadeOut();

		if(Singleton<ProgressSaveLoad>.Instance.Continue)
		{
			// When continuing, the level in the progress data replaces whatever a menu set.
			NextLevel = Singleton<ProgressSaveLoad>.Instance.Data._currentSceneName;
		}
		Singleton<AudioController>.Instance.MusicChange(NextLevel, false);

        GameObject missionTrans = Mission1.transform.parent.gameObject;
        // The score panel is the label's grandparent, while the mission panel is the direct parent
        // of the first icon.
        GameObject scoreTrans = Score.transform.parent.parent.gameObject;

        if (NextLevel != LevelNames.Tut)
        {
            ManageScore(Singleton<ProgressSaveLoad>.Instance.Continue);

            GenerateMissions(Singleton<ProgressSaveLoad>.Instance.Continue);

            var ts = missionTrans.GetComponent<TweenScale>();
            // Rewinding first lets the grow-in tween replay each time the screen is enabled.
            ts.ResetToBeginning();
            ts.PlayForward();

            ts = scoreTrans.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        else
        {
            missionTrans.SetActive(false);
            scoreTrans.SetActive(false);
        }

        ManageTip();
        // Opened here so that AlphaChanger, sent below, takes the gate at once.
        _next = true;
        Color tmpColor = DarkBackground.GetComponent<UI2DSprite>().color;
        tmpColor.a = 0;
        DarkBackground.GetComponent<UI2DSprite>().color = tmpColor;
        ProgressBar.GetComponent<UISprite>().fillAmount = 0;
        // AlphaChanger runs to its first yield inside this call and closes the gate, so TryShowAd
        // and Enable, started after it, wait for the fade.
        gameObject.SendMessage("AlphaChanger", DarkBackground);
		StartCoroutine(TryShowAd());
        gameObject.SendMessage("Enable");
	}

    public IEnumerator TryShowAd()
    {
        while (!_next)
        {
            yield return null;
        }
        _next = false;
        // When an ad is shown, waits until LastAdResult leaves Wait; otherwise the gate reopens at
        // once.
        if (Singleton<AdsManager>.Instance.TryShowAdd(true))
        {
            while (Singleton<AdsManager>.Instance.LastAdResult == AddStateEnum.Wait)
            {
                yield return null;
            }
        }
        _next = true;
    }

    public void ManageScore(bool load = false)
    {
        int tmpScore = 0;

        if (load)
        {
            // A loaded score is the bonus plus the round score only if the round did not end:
            // bonus 200 and score 1000 give 1200 with _roundEnd false, 200 with it true. A fresh
            // game shows 0.
            tmpScore = Singleton<ProgressSaveLoad>.Instance.Data._scoreBonus + (Singleton<ProgressSaveLoad>.Instance.Data._roundEnd ? 0 : Singleton<ProgressSaveLoad>.Instance.Data._score);
        }

        // The format groups thousands with a space, for example 12345 gives "12 345". Zero is set
        // directly.
        Score.text = tmpScore != 0 ? tmpScore.ToString("#,0", new System.Globalization.NumberFormatInfo { NumberGroupSeparator = " " }) : "0";
    }

    public void GenerateMissions(bool load = false)
    {
        // A fresh game starts at level 1.
        int tmpLevel = load ? Singleton<ProgressSaveLoad>.Instance.Data._level : 1;
        Mission[] missions = new Mission[3];
        if (load)
        {
            for(int i = 0; i < 3; i++)
            {
                // Expects at least three saved missions.
                missions[i] = new Mission(Singleton<ProgressSaveLoad>.Instance.Data._missions[i].Target, Singleton<ProgressSaveLoad>.Instance.Data._missions[i].Count);
            }
        }
        else
        {
            // Fills the array in place through ref for the chosen level and level number.
            GameController.GenerateMissionObjectives(ref missions, NextLevel, tmpLevel);
        }

        FillMissions(missions);

        LevelLabel.text = string.Format(Singleton<LangController>.Instance.Get("targets"), load ? Singleton<ProgressSaveLoad>.Instance.Data._level : tmpLevel);
    }

    public void FillMissions(Mission[] missions)
    {
        // Only SciFi and Horror set icons; for other levels the sprites stay as they were. The
        // first icon follows the first mission's target, and the other two are fixed per level.
        switch (NextLevel)
        {
            case LevelNames.SciFi:
                if (missions[0].Target == HitObjectEnum.ROLL)
                {
                    Mission1.spriteName = "roll_icon";
                }
                else
                {
                    Mission1.spriteName = "trooper_icon";
                }
                Mission2.spriteName = "bok_icon";
                Mission3.spriteName = "alien_chk_icon";
                break;
            case LevelNames.Horror:
                if (missions[0].Target == HitObjectEnum.BOTTLE)
                {
                    Mission1.spriteName = "bottle_icon";
                }
                else
                {
                    Mission1.spriteName = "dracula_icon";
                }
                Mission2.spriteName = "ghost_icon";
                Mission3.spriteName = "zombie_icon";
                break;
        }

        char ok = '\u2713';

        // A positive count shows as "x 3" in white; zero or below shows two spaces and a check
        // mark in green.
        Mission1.gameObject.GetComponentInChildren<UILabel>().text = missions[0].Count > 0 ? "x " + missions[0].Count : "  " + ok;
        Mission1.gameObject.GetComponentInChildren<UILabel>().color = missions[0].Count > 0 ? Color.white : Color.green;

        Mission2.gameObject.GetComponentInChildren<UILabel>().text = missions[1].Count > 0 ? "x " + missions[1].Count : "  " + ok;
        Mission2.gameObject.GetComponentInChildren<UILabel>().color = missions[1].Count > 0 ? Color.white : Color.green;

        Mission3.gameObject.GetComponentInChildren<UILabel>().text = missions[2].Count > 0 ? "x " + missions[2].Count : "  " + ok;
        Mission3.gameObject.GetComponentInChildren<UILabel>().color = missions[2].Count > 0 ? Color.white : Color.green;
    }

    IEnumerator AlphaChanger(GameObject go)
	{
        while (!_next)
        {
            yield return null;
        }
        _next = false;

        UI2DSprite goSprite = go.GetComponent<UI2DSprite>();

		var timer = 0f;

		while (true)
		{
			Color tmpColor = goSprite.color;
			// Mathf.Lerp clamps t, so alpha reaches exactly 0.3 once timer reaches 1, after about
			// 0.5 s at 2 per second.
			tmpColor.a = Mathf.Lerp(0, 0.3f, timer);
			goSprite.color = tmpColor;
			if (tmpColor.a >= 0.3f)
			{
				break;
			}
			timer += 2 * Time.deltaTime;
			yield return null;
		}
        _next = true;
	}

	void ManageTip()
	{
		// Random.Range with int arguments excludes the upper bound, so the key is one of Tip_1 to
		// Tip_5.
		string tipSentence = "Tip_" + UnityEngine.Random.Range(1, 6).ToString();

		// Gives the localized "Tip" word, a colon, then the localized sentence.
		TipTrans.GetComponent<UILabel>().text = string.Format("{0}: {1}", Singleton<LangController>.Instance.Get("Tip"), Singleton<LangController>.Instance.Get(tipSentence));
	}

	IEnumerator Enable()
	{
		while (!_next)
		{
			yield return null;
		}
		// With activation off, Unity holds the load's progress at 0.9 until activation is allowed.
		_asyncOperation = LoadLevelAsync(NextLevel);
		_asyncOperation.allowSceneActivation = false;
		gameObject.SendMessage("MeasureProgress");
	}

	IEnumerator MeasureProgress()
	{
		while (true)
		{
			ProgressBar.GetComponent<UISprite>().fillAmount = _asyncOperation.progress;
			// Progress of 0.9 means loading is done; the bar is shown full and the scene is
			// allowed to activate.
			if (_asyncOperation.progress >= 0.9f)
			{
				ProgressBar.GetComponent<UISprite>().fillAmount = 1;
				_asyncOperation.allowSceneActivation = true;
				break;
			}

			yield return null;
		}
	}
}
