/*
 * Runs the main menu: its buttons scale in on enable, and each click pulses the button before
 * acting. A click may shrink the menu and switch screens, open the options sub-buttons, toggle
 * sound or music, or hand over to the loading screen. Handlers start coroutines through
 * SendMessage or StartCoroutine, and all share _canClick as a lock. Click holds it for the pulse;
 * DisableAll, EnableAll, Options and the pop-up coroutines take and release it; and the
 * screen-switch steps wait until it is free. Awake uses the static LoadingMenu.NextLevel to choose
 * between showing this menu and jumping straight to loading, and may open a sub-page asked for
 * through the static nextPage.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Analytics;

public class MainMenu : MonoBehaviour
{
    public enum SubPages
    {
		Main,
        Leaderboards,
		NewGame
    }
	/// <summary>
	/// Read once in Awake and reset to Main after use, so a later menu load opens the main page.
	/// </summary>
	public static SubPages nextPage = SubPages.Main;

    public GameObject Logo;
    public GameObject Spotlights;
	public GameObject AchievementsObject;
	public GameObject LeaderboardsObject;
	public GameObject InformationsObject;
	public GameObject HelpObject;
	public GameObject LevelSelectObject;
	public GameObject GameOverObject;
    public GameObject LoadingObject;
	public UISprite LogoLocalizedPart;
	public UIButton PlayButton;
    public UIButton HelpButton;
	public UIButton OptionsButton;
	public UIButton AchievementsButton;
	public UIButton LeaderboardsButton;
	public UIButton SpeakerButton;
	public UIButton NoteButton;
	public UIButton InfoButton;
    public UIButton PiratesButton;
	public UIButton ContinueButton;
	public GameObject SavePopUp;
	public UIButton YesButton;
	public UIButton NoButton;
    public OfflineAd OfflineAdObject;

    /// <summary>
    /// Lock shared by the coroutines; true means idle.
    /// </summary>
    private bool _canClick;

    private float _size = 1.3f;

	void Awake()
	{
        Singleton<AdsManager>.Instance.SetOfflineAdObject(OfflineAdObject);

        // Any level other than Menu pending at scene start skips the menu and shows the loading
        // screen, reached through the level picker's Loading reference.
        if (LoadingMenu.NextLevel != LoadingMenu.LevelNames.Menu)
		{
			GameOverObject.SetActive(false);
			gameObject.SetActive(false);
			LevelSelectObject.GetComponent<LevelSelectMenu>().Loading.SetActive(true);
		}
		else
		{
			Singleton<AudioController>.Instance.MusicChange(LoadingMenu.LevelNames.Menu, true);
			if (nextPage != SubPages.Main)
			{
				StartCoroutine(SwitchToOtheMenuCourutine(nextPage));
				nextPage = SubPages.Main;
			}
		}
	}

	/// <summary>
	/// Shows an ad if AdsManager agrees and waits until its result leaves Wait, then swaps to the
	/// requested page; Main leaves this menu as it is.
	/// </summary>
	IEnumerator SwitchToOtheMenuCourutine(SubPages page)
	{
        if (Singleton<AdsManager>.Instance.TryShowAdd(true))
        {
            while (Singleton<AdsManager>.Instance.LastAdResult == AddStateEnum.Wait)
            {
                yield return null;
            }
        }

		if (page == SubPages.Leaderboards)
		{
			gameObject.SetActive(false);
			LeaderboardsObject.SetActive(true);
		}
		else if (page == SubPages.NewGame)
		{
			gameObject.SetActive(false);
			LevelSelectObject.SetActive(true);
		}
	}

	void OnEnable()
	{
		// The Continue button is shown only when a save exists.
		ContinueButton.gameObject.SetActive(Singleton<ProgressSaveLoad>.Instance.IsSaved);

		// German uses a separate localized logo sprite.
		LogoLocalizedPart.spriteName = Singleton<LangController>.Instance.CurrentLanguage == SystemLanguage.German ? "LogoFront2" : "LogoFront";

		_canClick = true;
		// _canClick was just set to true, so EnableAll takes the lock at once.
		gameObject.SendMessage("EnableAll");
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

	public void OnContinueClick()
	{
		// Continue also checks for a save, not just for the button being visible.
		if (_canClick && Singleton<ProgressSaveLoad>.Instance.IsSaved)
		{
			_canClick = false;
			gameObject.SendMessage("Click", ContinueButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Continue");
		}
	}

	/// <summary>
	/// Clears the saved flag and sets Continue, so LoadingMenu reads the saved level instead of
	/// NextLevel.
	/// </summary>
	IEnumerator Continue()
	{
		while (!_canClick)
		{
			yield return null;
		}

		Singleton<ProgressSaveLoad>.Instance.IsSaved = false;
		Singleton<ProgressSaveLoad>.Instance.Continue = true;
		gameObject.SetActive(false);
		LoadingObject.SetActive(true);
	}

	public void OnPlayClick()
    {
		if(_canClick)
		{
			// With a save present the pop-up asks first; the lock is not taken here because
			// EnablePopUp has no yield when the lock is free and finishes inside this call.
			if (Singleton<ProgressSaveLoad>.Instance.IsSaved)
			{
				StartCoroutine(EnablePopUp());
			}
			else
			{
				_canClick = false;
				gameObject.SendMessage("Click", PlayButton);
				gameObject.SendMessage("DisableAll");
				gameObject.SendMessage("Play");
			}
		}
    }

	IEnumerator Play()
	{
		while (!_canClick)
		{
			yield return null;
		}

		// A new game: LoadingMenu will use the NextLevel set by the level picker.
		Singleton<ProgressSaveLoad>.Instance.Continue = false;
		gameObject.SetActive(false);
		LevelSelectObject.SetActive(true);
	}

	public void OnMoreClick()
	{
		if (_canClick)
		{
			_canClick = false;
			// Started directly and without DisableAll, so the menu stays in place while the link
			// opens.
			StartCoroutine(Click(PiratesButton));
			StartCoroutine(More());
		}
	}

	IEnumerator More()
	{
		while (!_canClick)
		{
			yield return null;
		}
        // The store link is logged as an analytics event before the URL is opened.
        string link = AdsManager.GetStoreLink("com.obvodor.crazy_chicken");

        Analytics.CustomEvent("menuAdClick", new Dictionary<string, object>
        {
            { "link", link }
        });

        Application.OpenURL(link);
	}

	public void OnHelpClick()
    {
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", HelpButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Help");
		}

    }

	IEnumerator Help()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		// Help goes to the tutorial level through the loading screen, which hides score and
		// missions for Tut.
		LoadingMenu.NextLevel = LoadingMenu.LevelNames.Tut;
		LoadingObject.SetActive(true);
	}

	public void OnOptionsClick()
    {
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", OptionsButton);
			// No DisableAll: the options sub-buttons open over the menu.
			gameObject.SendMessage("Options");
		}
    }

	IEnumerator Options()
	{
		while (!_canClick)
		{
			yield return null;
		}

		// Taken again after Click releases it, so no other click runs while the sub-buttons scale.
		_canClick = false;
		// The speaker button's active state sets the direction: hidden opens all three, shown
		// closes them.
		if (!SpeakerButton.gameObject.activeSelf)
		{
			SpeakerButton.gameObject.SetActive(true);
			NoteButton.gameObject.SetActive(true);
			InfoButton.gameObject.SetActive(true);
			// Sprites are read from the current settings each time the sub-buttons open.
			SpeakerButton.normalSprite = Singleton<AudioController>.Instance.SoundsEnabled ? "ButtonOnSounds" : "ButtonOffSounds";
			NoteButton.normalSprite = Singleton<AudioController>.Instance.MusicEnabled ? "ButtonOnSFX" : "ButtonOffSFX";
			float timer = 0;
			while (true)
			{
				Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);

				SpeakerButton.gameObject.transform.localScale = scale;
				NoteButton.gameObject.transform.localScale = scale;
				InfoButton.gameObject.transform.localScale = scale;

				if (scale.x == 1.0f)
				{
					break;
				}
				timer += 3 * Time.deltaTime;

				yield return null;
			}
		}
		else
		{
			float timer = 0;
			while (true)
			{
				Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);

				SpeakerButton.gameObject.transform.localScale = scale;
				NoteButton.gameObject.transform.localScale = scale;
				InfoButton.gameObject.transform.localScale = scale;

				if (scale.x == 0f)
				{
					break;
				}
				timer += 3 * Time.deltaTime;

				yield return null;
			}
			// Deactivated only after they reach zero scale, so the shrink is visible.
			SpeakerButton.gameObject.SetActive(false);
			NoteButton.gameObject.SetActive(false);
			InfoButton.gameObject.SetActive(false);
		}
		_canClick = true;
	}

	public void OnAchievementsClick()
	{
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", AchievementsButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Achievements");
		}
	}

	IEnumerator Achievements()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		AchievementsObject.SetActive(true);
	}

	public void OnLeaderboardsClick()
	{
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", LeaderboardsButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Leaderboards");
		}
	}

	IEnumerator Leaderboards()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		LeaderboardsObject.SetActive(true);
	}

	public void OnSpeakerClick()
    {
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", SpeakerButton);
			gameObject.SendMessage("Speaker");
		}
    }

	IEnumerator Speaker()
	{
		while (!_canClick)
		{
			yield return null;
		}
		// The sprite is chosen from the old value before toggling, so it shows the new state: when
		// sounds were enabled, the off sprite appears and sounds turn off.
		SpeakerButton.normalSprite = Singleton<AudioController>.Instance.SoundsEnabled ? "ButtonOffSounds" : "ButtonOnSounds";
		Singleton<AudioController>.Instance.SoundsEnabled = !Singleton<AudioController>.Instance.SoundsEnabled;
	}

	public void OnNoteClick()
    {
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", NoteButton);
			gameObject.SendMessage("Note");
		}
    }

	IEnumerator Note()
	{
		while (!_canClick)
		{
			yield return null;
		}
		// Same order for music: the sprite comes from the old value, then the setting flips.
		NoteButton.normalSprite = Singleton<AudioController>.Instance.MusicEnabled ? "ButtonOffSFX" : "ButtonOnSFX";
		Singleton<AudioController>.Instance.MusicEnabled = !Singleton<AudioController>.Instance.MusicEnabled;
	}

	public void OnInfoClick()
    {
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", InfoButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Info");
		}
    }

	IEnumerator Info()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		InformationsObject.SetActive(true);
	}

	public void OnYesClick()
	{
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", YesButton);
			// DisablePopUp, DisableAll and Play all wait for Click to release the lock; Play then
			// opens the level picker with Continue false.
			StartCoroutine(DisablePopUp());
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Play");
		}
	}

	public void OnNoClick()
	{
		if (_canClick)
		{
			_canClick = false;
			gameObject.SendMessage("Click", NoButton);
			// No only closes the pop-up and leaves the menu in place.
			StartCoroutine(DisablePopUp());
		}
	}

	/// <summary>
	/// Same pulse as in the level picker, but with &gt;= and &lt;= checks: from 1 it grows 5% per
	/// frame to the 1.3 cap, shrinks back to 1, then releases the lock.
	/// </summary>
	IEnumerator Click(UIButton button)
	{
		Singleton<AudioController>.Instance.PlayButtonSound();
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

			scale.x = Mathf.Clamp(button.gameObject.transform.localScale.x, 1, _size);
			scale.y = Mathf.Clamp(button.gameObject.transform.localScale.y, 1, _size);

			button.gameObject.transform.localScale = scale;

			if (up)
			{
				if (button.gameObject.transform.localScale.x >= _size)
				{
					up = false;
				}
			}
			else
			{
				if (button.gameObject.transform.localScale.x <= 1)
				{
					break;
				}
			}

			yield return null;
		}
		_canClick = true;
	}

	IEnumerator EnableAll()
	{
		while (!_canClick)
		{
			yield return null;
		}
		_canClick = false;
		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);

			Logo.transform.localScale = scale;
			Spotlights.transform.localScale = scale;
			PlayButton.gameObject.transform.localScale = scale;
			HelpButton.gameObject.transform.localScale = scale;
			OptionsButton.gameObject.transform.localScale = scale;
			AchievementsButton.gameObject.transform.localScale = scale;
			LeaderboardsButton.gameObject.transform.localScale = scale;
			PiratesButton.gameObject.transform.localScale = scale;
			ContinueButton.gameObject.transform.localScale = scale;

			// Takes about 1/3 s at 3 per second; the last pass has timer at or above 1 and Lerp
			// clamps, so every object ends at full scale.
			if (timer >= 1.0f)
			{
				break;
			}
			timer += 3 * Time.deltaTime;

			yield return null;
		}
		_canClick = true;
	}

	IEnumerator DisableAll()
	{
		while (!_canClick)
		{
			yield return null;
		}
		_canClick = false;
		// The options sub-buttons are hidden at once instead of animating.
		SpeakerButton.gameObject.SetActive(false);
		NoteButton.gameObject.SetActive(false);
		InfoButton.gameObject.SetActive(false);
		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);
			Logo.transform.localScale = scale;
			Spotlights.transform.localScale = scale;
			PlayButton.gameObject.transform.localScale = scale;
			HelpButton.gameObject.transform.localScale = scale;
			OptionsButton.gameObject.transform.localScale = scale;
			AchievementsButton.gameObject.transform.localScale = scale;
			LeaderboardsButton.gameObject.transform.localScale = scale;
			PiratesButton.gameObject.transform.localScale = scale;
			ContinueButton.gameObject.transform.localScale = scale;

			if (timer >= 1)
			{
				break;
			}

			timer += 3 * Time.deltaTime;

			yield return null;
		}
		_canClick = true;
	}

	IEnumerator EnablePopUp()
	{
		while (!_canClick)
		{
			yield return null;
		}
		_canClick = false;

		SavePopUp.SetActive(true);
		SavePopUp.GetComponentInChildren<TweenScale>().PlayForward();
		Singleton<AudioController>.Instance.PlayPopupShow();

		// Restores full scale, since DisablePopUp leaves Yes and No at zero.
		YesButton.gameObject.transform.localScale = Vector3.one;
		NoButton.gameObject.transform.localScale = Vector3.one;

		_canClick = true;
	}

	IEnumerator DisablePopUp()
	{
		while (!_canClick)
		{
			yield return null;
		}
		_canClick = false;

		float timer = 0;

		// The pop-up's tween plays backwards while the two buttons shrink; the pop-up is
		// deactivated only once they reach zero.
		SavePopUp.GetComponentInChildren<TweenScale>().PlayReverse();

		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);

			YesButton.gameObject.transform.localScale = scale;
			NoButton.gameObject.transform.localScale = scale;

			if (scale.x == 0f)
			{
				break;
			}
			timer += 3 * Time.deltaTime;

			yield return null;
		}
		SavePopUp.SetActive(false);
		_canClick = true;
	}
}
