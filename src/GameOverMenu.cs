/*
 * Shows the end-of-run result: on enable it reads the saved score and shows either the new-record
 * panel or the current and best scores, then grows the Play, Home and Leaderboards buttons in.
 * Each button handler runs the chain of Click, DisableAll and a target coroutine started through
 * SendMessage, gated by _canClick. Each chain ends by switching this object off and level select,
 * the main menu or the leaderboards on.
 */
using UnityEngine;
using System.Collections;

public class GameOverMenu : MonoBehaviour
{
	public GameObject MainObject;
	public GameObject LeaderboardsObject;
	public GameObject LevelSelectObject;
	public GameObject Texts;
	public GameObject NewHighscore;
	public UIButton PlayButton;
	public UIButton LeaderboardsButton;
	public UIButton HomeButton;
	public UILabel CurrentScore;
	public UILabel NewRecordScore;
	public UILabel HighScore;
	private bool _canClick;
	private float _size = 1.3f;

	private void OnEnable()
	{
		int currentScore = Singleton<ProgressSaveLoad>.Instance.Data._score;
		// The saved Ammo key is dropped whenever this screen opens.
		if (PlayerPrefs.HasKey("Ammo"))
			PlayerPrefs.DeleteKey("Ammo");
		
		Singleton<HighscoresManager>.Instance.CheckResultForOffline(currentScore);

		// The comparison runs after CheckResultForOffline has been given the score, and a score
		// equal to the best counts as not new. For example, 120 against a best of 100 shows the
		// record panel and uploads 120; 100 against 100 shows both score labels instead.
		if (currentScore > Singleton<HighscoresManager>.Instance.PlayerHighscore)
		{
			NewHighscore.SetActive(true);
			Texts.SetActive(false);

			NewRecordScore.text = currentScore.ToString();

			Singleton<HighscoresManager>.Instance.UploadScore(currentScore);
		}
		else
		{
			Texts.SetActive(true);
			NewHighscore.SetActive(false);

			CurrentScore.text = currentScore.ToString();
			HighScore.text = Singleton<HighscoresManager>.Instance.PlayerHighscore.ToString();
		}

		gameObject.SendMessage("EnableAll");
	}

	private void Update()
	{
		// Back to main menu
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnHomeClick();
		}
	}

	public void OnPlayClick()
	{
		if (_canClick)
		{
			_canClick = false;

			gameObject.SendMessage("Click", PlayButton);
			// DisableAll is sent before Play so it claims the gate when Click frees it; Play then
			// waits for the shrink to finish.
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Play");
		}
	}

	private IEnumerator Play()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		LevelSelectObject.SetActive(true);
	}

	public void OnHomeClick()
	{
		if (_canClick)
		{
			_canClick = false;

			gameObject.SendMessage("Click", HomeButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Home");
		}
	}

	private IEnumerator Home()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		MainObject.SetActive(true);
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

	private IEnumerator Leaderboards()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		LeaderboardsObject.SetActive(true);
	}

	/// <summary>
	/// Same press bounce as the other menus: scale times 1.05 per frame up to 1.3, divided by 1.05
	/// back to 1, then the gate opens.
	/// </summary>
	private IEnumerator Click(UIButton button)
	{
		Singleton<AudioController>.Instance.PlayButtonSound();

		bool up = true;

		while (!_canClick)
		{
			Vector3 scale = Vector3.one;

			if (up) button.gameObject.transform.localScale *= 1.05f;
			else button.gameObject.transform.localScale /= 1.05f;

			scale.x = Mathf.Clamp(button.gameObject.transform.localScale.x, 1, _size);
			scale.y = Mathf.Clamp(button.gameObject.transform.localScale.y, 1, _size);
			button.gameObject.transform.localScale = scale;

			if (up && button.gameObject.transform.localScale.x == _size) up = false;
			if (!up && button.gameObject.transform.localScale.x == 1) break;

			yield return null;
		}

		_canClick = true;
	}

	/// <summary>
	/// Lets the ads manager show an ad and opens the gate; OnEnable never sets _canClick, so this
	/// is where it first becomes true after enabling.
	/// </summary>
	private void HandleAd()
	{
		Singleton<AdsManager>.Instance.CanShow = true;
		Singleton<AdsManager>.Instance.TryShowAdd(true);

		_canClick = true;
	}

	/// <summary>
	/// Waits to the end of the frame before the ad step, then holds the open gate while the three
	/// buttons grow from zero over about a third of a second, with timer rising by 3 per second.
	/// </summary>
	private IEnumerator EnableAll()
	{
		yield return new WaitForEndOfFrame();

		HandleAd();
		
		while (!_canClick)
		{
			yield return null;
		}

		_canClick = false;

		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);
			PlayButton.gameObject.transform.localScale = scale;
			HomeButton.gameObject.transform.localScale = scale;
			LeaderboardsButton.gameObject.transform.localScale = scale;
			if (scale.x == 1) break;
			timer += 3 * Time.deltaTime;
			yield return null;
		}

		_canClick = true;
	}

	/// <summary>
	/// Holds the gate while the buttons shrink to zero; Play, Home and Leaderboards wait for it to
	/// reopen.
	/// </summary>
	private IEnumerator DisableAll()
	{
		while (!_canClick)
		{
			yield return null;
		}

		_canClick = false;

		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);
			PlayButton.gameObject.transform.localScale = scale;
			HomeButton.gameObject.transform.localScale = scale;
			LeaderboardsButton.gameObject.transform.localScale = scale;
			if (scale.x == 0) break;
			timer += 3 * Time.deltaTime;
			yield return null;
		}

		_canClick = true;
	}
}
