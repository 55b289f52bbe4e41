/*
 * Runs the leaderboard screen: it asks the highscores manager for scores and shows a spinning
 * loader until the manager clears ShouldWaitForScores. It then fills pooled row slots in
 * descending score order and animates the rows and four buttons in. Local and Online switch
 * between offline and online scores by repeating that request and HandleScores cycle, signing in
 * first when going online; the remaining button opens the scores view through the user controller.
 * Handlers chain coroutines by name through SendMessage and serialise them on _canClick, which the
 * loader also clears while scores load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LeaderboardsMenu : MonoBehaviour
{
	/// <summary>
	/// Upper limit on rows shown, however many results the manager returns.
	/// </summary>
	private const int MaxResultSlots = 50;
	
    public GameObject MainMenu;
    public GameObject Scroll;
    public GameObject LoadingObject;
    public GameObject HighscoreSocket;
    public UIButton HomeButton;
    public UIButton GLeaderboardsButton;
    public UIButton LocalButton;
    public UIButton OnlineButton;
	public UILabel NoScoresLabel;

    private bool _canClick;
    /// <summary>
    /// Handle of the running spinner rotation, kept so it can be stopped before a new one starts.
    /// </summary>
    private Coroutine _loadingCoroutine;

    /// <summary>
    /// Row pool; it is rebuilt from Scroll's children on every enable and grown in HandleScores
    /// when more rows are needed.
    /// </summary>
    public List<LeaderboardSlotMenu> _leaderboardSlots;
    private float _size = 1.3f;

    private void OnEnable()
    {
        _leaderboardSlots = new List<LeaderboardSlotMenu>();
        // Passing true includes inactive children, so slots hidden earlier are pooled again rather
        // than duplicated.
        foreach (LeaderboardSlotMenu sm in Scroll.GetComponentsInChildren<LeaderboardSlotMenu>(true))
        {
            _leaderboardSlots.Add(sm);
            sm.gameObject.SetActive(false);
        }

        HomeButton.gameObject.SetActive(false);
        GLeaderboardsButton.gameObject.SetActive(false);
        LocalButton.gameObject.SetActive(false);
        OnlineButton.gameObject.SetActive(false);
		NoScoresLabel.gameObject.SetActive(false);

        EnableLoading();

		// The flag is raised before the request so HandleScores does not see a stale false;
		// HandleScores waits until the manager clears it.
		Singleton<HighscoresManager>.Instance.ShouldWaitForScores = true;
		Singleton<HighscoresManager>.Instance.GetHighscores(25);

		StartCoroutine(HandleScores());
    }

    private void EnableLoading()
    {
        _canClick = false;
        LoadingObject.SetActive(true);

        // Stopping the previous rotation keeps two coroutines from turning the spinner at double
        // speed.
        if (_loadingCoroutine != null)
            StopCoroutine(_loadingCoroutine);

        _loadingCoroutine = StartCoroutine(LoadingCoroutine());
    }
    private IEnumerator LoadingCoroutine()
    {
        while (true)
        {
            // Turns 500 degrees per second for as long as it runs.
            LoadingObject.transform.Rotate(Vector3.back, 500 * Time.deltaTime);
            yield return null;
        }
    }

    private void DisableLoading()
    {
        _canClick = true;
        // The loader is hidden only if a rotation was running; the gate is opened either way.
        if (_loadingCoroutine != null)
        {
            StopCoroutine(_loadingCoroutine);
            _loadingCoroutine = null;
            LoadingObject.SetActive(false);
        }
    }

	public IEnumerator HandleScores()
	{
		while (Singleton<HighscoresManager>.Instance.ShouldWaitForScores)
		{
			yield return null;
		}
		
		// Half-second pause after the results arrive before the loader goes away.
		yield return new WaitForSeconds(0.5f);

        DisableLoading();

		// For example, 80 results give 50 rows, 12 give 12, and none gives 0 rows plus the
		// no-scores label.
		int ResultsCount = Mathf.Min(MaxResultSlots, Singleton<HighscoresManager>.Instance.Results.Count);

        if (ResultsCount > _leaderboardSlots.Count)
        {
            // New rows are cloned from HighscoreSocket, parented under Scroll at unit scale and
            // added to the pool, so the pool then has at least ResultsCount slots.
            int count = ResultsCount - _leaderboardSlots.Count;
            for (int i = 0; i < count; ++i)
            {
                GameObject go = Instantiate(HighscoreSocket, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(Scroll.transform);
                go.transform.localScale = Vector3.one;
                go.transform.SetAsLastSibling();
                _leaderboardSlots.Add(go.GetComponent<LeaderboardSlotMenu>());
            }
        }

        int idx = 0;
        // Take runs before the sort, so the first ResultsCount results in the manager's order are
        // kept and then ordered from highest to lowest score.
        var orderedResults = Singleton<HighscoresManager>.Instance.Results.Take(ResultsCount).OrderByDescending(h => h.Score);
        foreach (Highscore score in orderedResults)
        {
            _leaderboardSlots[idx].gameObject.SetActive(true);

            // The rank number is wrapped in an NGUI colour tag, so the third row reads as 3.
            // followed by two spaces and the name.
            _leaderboardSlots[idx].SetData(
                string.Format("[FFAE00]{0}.[-]  {1}", idx + 1, score.UserName),
                score.Score.ToString());

            // Moving each row to its rank index keeps the child order, and so the grid layout, in
            // score order.
            _leaderboardSlots[idx].transform.SetSiblingIndex(idx);

            ++idx;
        }

        // Slots beyond the results are hidden, including ones filled by an earlier load.
        while (idx < _leaderboardSlots.Count)
        {
            _leaderboardSlots[idx].gameObject.SetActive(false);
            ++idx;
        }

        // The grid is laid out again and the scroll view reset to its start because the set of
        // rows has changed.
        Scroll.GetComponent<UIGrid>().enabled = true;
        Scroll.GetComponent<UIGrid>().Reposition();
        Scroll.GetComponent<UIScrollView>().ResetPosition();

		// DisableLoading has already opened the gate, so StartCoroutine runs EnableAll up to its
		// first yield before the lines below run; by then it has closed the gate and activated the
		// buttons.
		StartCoroutine(EnableAll());

        ManageButtonsState();

        NoScoresLabel.gameObject.SetActive(ResultsCount == 0);

        _canClick = true;
    }

    public void OnGLeaderboardsClick()
    {
        if (_canClick)
        {
            _canClick = false;

            // The buttons stay visible; GLeaderboards only waits for the bounce to end.
            gameObject.SendMessage("Click", GLeaderboardsButton);
            gameObject.SendMessage("GLeaderboards");
        }
    }

    private IEnumerator GLeaderboards()
    {
        while (!_canClick)
        {
            yield return null;
        }

		// Without an active user, sign-in is requested first. The scores view opens from its
		// callback only when it reports success, after the Online button state has been refreshed.
		if (!Singleton<UserController>.Instance.IsUserActive)
		{
			Singleton<UserController>.Instance.SignInToGP( true, (result) =>
			{
				if(result)
				{
					ManageButtonsState();
					Singleton<UserController>.Instance.ShowScoresDebug();
				}
			});
		}
		else
		{
			Singleton<UserController>.Instance.ShowScoresDebug();
		}
    }

    public void OnLocalClick()
    {
		// Local is available only while online scores are shown, and Online only while local ones
		// are; neither plays the press bounce.
		if (_canClick && Singleton<HighscoresManager>.Instance.HSOnline)
        {
            gameObject.SendMessage("Local");
        }
    }

    private IEnumerator Local()
    {
        while (!_canClick)
        {
            yield return null;
        }

        // Closes the gate and restarts the spinner, then asks the manager for its offline scores
        // and reloads the rows through HandleScores.
        EnableLoading();

		Singleton<HighscoresManager>.Instance.ShouldWaitForScores = true;
		Singleton<HighscoresManager>.Instance.ManageOffline();

		StartCoroutine(HandleScores());
    }

    public void OnOnlineClick()
    {
        if (_canClick && !Singleton<HighscoresManager>.Instance.HSOnline)
        {
            gameObject.SendMessage("Online");
        }
    }

    private IEnumerator Online()
    {
        while (!_canClick)
        {
            yield return null;
        }

		// The gate stays closed while sign-in is pending; the callback reopens it whatever the
		// result, and scores are reloaded only on success.
		_canClick = false;
		
		if (!Singleton<UserController>.Instance.IsUserActive)
		{
			Singleton<UserController>.Instance.SignInToGP( true, (result) =>
			{
				_canClick = true;
				if(result)
				{
					WaitForOnlineScores();
				}
			});
		}
		else
		{
			_canClick = true;
			WaitForOnlineScores();
		}
	}

	/// <summary>
	/// Same request as OnEnable: spinner on, wait flag raised, 25 scores requested, and
	/// HandleScores waiting for them.
	/// </summary>
	private void WaitForOnlineScores()
	{
		EnableLoading();
		Singleton<HighscoresManager>.Instance.ShouldWaitForScores = true;
		Singleton<HighscoresManager>.Instance.GetHighscores(25);

		StartCoroutine(HandleScores());
	}

    private void Update()
    {
        // Back to main menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnHomeClick();
        }
    }

    public void OnHomeClick()
    {
        if (_canClick)
        {
            _canClick = false;

            gameObject.SendMessage("Click", HomeButton);
            // DisableAll is started before Home so it claims the gate when Click frees it; Home
            // then waits for the shrink to finish.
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
        MainMenu.SetActive(true);
    }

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
    /// Online mode gives the Online button its _over sprite and Local its plain one; offline mode
    /// gives Online its plain sprite and Local its _applied one. Without an active user, the Online
    /// button is drawn disabled and its component turned off, so it ignores presses.
    /// </summary>
    private void ManageButtonsState()
    {
        if (Singleton<HighscoresManager>.Instance.HSOnline)
        {
            OnlineButton.normalSprite = "worldbest_over";
            LocalButton.normalSprite = "localbest";
        }
        else
        {
            OnlineButton.normalSprite = "worldbest";
            LocalButton.normalSprite = "localbest_applied";
        }
        OnlineButton.SetState(Singleton<UserController>.Instance.IsUserActive ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
        OnlineButton.enabled = Singleton<UserController>.Instance.IsUserActive;
    }

    /// <summary>
    /// Ends on timer of 1 or more rather than on the scale; because the scale is set before the
    /// test, the buttons finish at exactly full size after about a third of a second.
    /// </summary>
    private IEnumerator EnableAll()
    {
        while (!_canClick)
        {
            yield return null;
        }

        _canClick = false;

        // ScoreEnter runs alongside this coroutine and is not awaited.
        StartCoroutine(ScoreEnter());

        HomeButton.gameObject.SetActive(true);
        GLeaderboardsButton.gameObject.SetActive(true);
        LocalButton.gameObject.SetActive(true);
        OnlineButton.gameObject.SetActive(true);
        ManageButtonsState();

        float timer = 0;
        while (true)
        {
            Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);
            HomeButton.gameObject.transform.localScale = scale;
            GLeaderboardsButton.gameObject.transform.localScale = scale;
            LocalButton.gameObject.transform.localScale = scale;
            OnlineButton.gameObject.transform.localScale = scale;
            if (timer >= 1) break;
            timer += 3 * Time.deltaTime;
            yield return null;
        }

        _canClick = true;
    }

    /// <summary>
    /// Slides all Scroll children in to x = 0 over about half a second, hidden slots included since
    /// childCount counts inactive ones. Even rows start at -1900 and odd rows at 1900, and y and z
    /// are kept. It stops when child 0 reaches exactly 0, which Lerp gives once timer reaches 1.
    /// </summary>
    private IEnumerator ScoreEnter()
    {
        int count = Scroll.transform.childCount;

		Vector3 from = Vector3.zero;
		Vector3 to = Vector3.zero;

		float timer = 0;
		while (true)
		{
			for (int i = 0; i < count; i++)
			{
				Transform childTransform = Scroll.transform.GetChild(i);

				from = childTransform.localPosition;
				to = from;
				to.x = 0;

				from.x = i % 2 == 0 ? -1900 : 1900;

				childTransform.localPosition = Vector3.Lerp(from, to, timer);
			}
			
			if (Scroll.transform.GetChild(0).transform.localPosition.x == 0) break;
			timer += 2 * Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// Holds the gate while the buttons shrink to zero and the rows slide out; Home waits for it to
	/// reopen.
	/// </summary>
	private IEnumerator DisableAll()
	{
		while (!_canClick)
		{
			yield return null;
		}

		_canClick = false;

		StartCoroutine(ScoreExit());
		
		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);
			HomeButton.gameObject.transform.localScale = scale;
			GLeaderboardsButton.gameObject.transform.localScale = scale;
			LocalButton.gameObject.transform.localScale = scale;
			OnlineButton.gameObject.transform.localScale = scale;
			if (timer >= 1) break;
			timer += 3 * Time.deltaTime;
			yield return null;
		}

        _canClick = true;
    }

    /// <summary>
    /// Reverse of ScoreEnter: each row moves from 0 out to -1900 or 1900 by index parity, ending
    /// when child 0 sits at -1900.
    /// </summary>
    private IEnumerator ScoreExit()
    {
        int count = Scroll.transform.childCount;

        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;

        float timer = 0;
        while (true)
        {
            for (int i = 0; i < count; i++)
            {
                Transform childTransform = Scroll.transform.GetChild(i);

                from = childTransform.localPosition;
                to = from;
                to.x = 0;

                from.x = i % 2 == 0 ? -1900 : 1900;

                childTransform.localPosition = Vector3.Lerp(to, from, timer);
            }

            if (Scroll.transform.GetChild(0).transform.localPosition.x == -1900) break;
            timer += 2 * Time.deltaTime;
            yield return null;
        }
    }
}
