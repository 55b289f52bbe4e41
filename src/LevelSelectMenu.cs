/*
 * Runs a two-entry level picker: on enable both level groups slide in and the home button grows,
 * and before leaving they slide back out and the button shrinks. Click handlers and Update start
 * the named methods through SendMessage; these return IEnumerator, so Unity runs them as
 * coroutines. All coroutines share _canClick as a lock: each waits while it is false, and the
 * animating ones clear it on entry and set it again when done. A click's exit step therefore runs
 * only after its hide animation ends. Picking a level sets LoadingMenu.NextLevel and the save
 * flags, then hands over to the Loading object.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Analytics;

public class LevelSelectMenu : MonoBehaviour
{
	public GameObject MainMenu;
	public GameObject Loading;
	public GameObject Lvl1All;
	public GameObject Lvl2All;
	public UIButton HomeButton;

	/// <summary>
	/// The To positions are the groups' scene positions; the From positions keep their y and z but
	/// use a fixed x, set in Awake.
	/// </summary>
	private Vector3 _lvl1PositionTo;
	private Vector3 _lvl2PositionTo;
	private Vector3 _lvl1PositionFrom;
	private Vector3 _lvl2PositionFrom;

	/// <summary>
	/// Lock shared by the coroutines below; true means no animation holds it.
	/// </summary>
	private bool _canClick;

	/// <summary>
	/// Peak x and y scale of the click pulse.
	/// </summary>
	private float _size = 1.3f;

	private void OnEnable()
	{
		_canClick = true;
		// EnableAll sees the flag just set to true, takes it at once and releases it when the home
		// button reaches full size.
		gameObject.SendMessage("EnableAll");
	}

	private void Awake()
	{
		// Awake runs before OnEnable, so these are read before any slide moves the groups.
		_lvl1PositionFrom = _lvl1PositionTo = Lvl1All.transform.localPosition;
		_lvl2PositionFrom = _lvl2PositionTo = Lvl2All.transform.localPosition;

		// Only x changes: group 1 enters from and leaves to x 2300, group 2 x -3200.
		_lvl1PositionFrom = new Vector3(2300, _lvl1PositionFrom.y, _lvl1PositionFrom.z);
		_lvl2PositionFrom = new Vector3(-3200, _lvl2PositionFrom.y, _lvl2PositionFrom.z);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape goes through the same gate as the button, so it is ignored while an animation
			// holds the lock.
			OnHomeClick();
		}
	}

	public void OnLvl1Click()
	{
		if (_canClick)
		{
			// DisableAll runs to its first yield inside this call and clears _canClick there, so
			// Lvl1Click, started next, waits until the hide animation ends, and further clicks are
			// refused.
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Lvl1Click");
		}
	}

	IEnumerator Lvl1Click()
	{
		Singleton<AudioController>.Instance.PlayButtonSound();
		while (!_canClick)
		{
			yield return null;
		}
		gameObject.SetActive(false);
		LoadingMenu.NextLevel = LoadingMenu.LevelNames.SciFi;
		// A fresh start: no continue from a save, and the saved flag is cleared.
		Singleton<ProgressSaveLoad>.Instance.Continue = false;
		Singleton<ProgressSaveLoad>.Instance.IsSaved = false;
		Loading.SetActive(true);
	}

	public void OnLvl2Click()
	{
		if (_canClick)
		{
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Lvl2Click");
		}
	}

	IEnumerator Lvl2Click()
	{
		Singleton<AudioController>.Instance.PlayButtonSound();
		while (!_canClick)
		{
			yield return null;
		}
		gameObject.SetActive(false);
		LoadingMenu.NextLevel = LoadingMenu.LevelNames.Horror;
		Singleton<ProgressSaveLoad>.Instance.Continue = false;
		Singleton<ProgressSaveLoad>.Instance.IsSaved = false;
		Loading.SetActive(true);
	}

	public void OnHomeClick()
	{
		if(_canClick)
		{
			// Taken here so that Click pulses, and DisableAll and Home wait until the pulse ends.
			_canClick = false;
			gameObject.SendMessage("Click", HomeButton);
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Home");
		}

	}

	IEnumerator Home()
	{
		while(!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		MainMenu.SetActive(true);
	}

	/// <summary>
	/// Pulses the button while the lock is held: x and y grow by 5% per frame, clamped to [1,
	/// _size], then shrink back. From 1, the sixth step gives 1.34, clamped to 1.3; six steps down
	/// give 0.97, clamped to 1, which ends the loop. The == checks hold because Clamp returns the
	/// bound itself. Z is set to 1 each frame.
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
				if (button.gameObject.transform.localScale.x == _size)
				{
					up = false;
				}
			}
			else
			{
				if(button.gameObject.transform.localScale.x == 1)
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

		//moving tapes
		gameObject.SendMessage("MoveTapesTo");

		float timer = 0;
		while (true)
		{
			// Vector3.Lerp clamps t to [0, 1], so once timer passes 1 the scale is exactly one and
			// the loop ends, after about 1/3 s at 3 per second.
			Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);

			HomeButton.gameObject.transform.localScale = scale;

			if (scale.x == 1.0f)
			{
				break;
			}
			timer += 3 * Time.deltaTime;

			yield return null;
		}
		_canClick = true;
	}

	/// <summary>
	/// Runs on its own without the lock. It ends once timer reaches 1, with the tapes at their x
	/// positions, after about 0.4 s at 2.5 per second.
	/// </summary>
	IEnumerator MoveTapesTo()
	{
		float timer = 0;
		while (true)
		{
			Lvl1All.transform.localPosition = Vector3.Lerp(_lvl1PositionFrom, _lvl1PositionTo, timer);
			Lvl2All.transform.localPosition = Vector3.Lerp(_lvl2PositionFrom, _lvl2PositionTo, timer);

			if (timer >= 1)
			{
				break;
			}
			timer += 2.5f * Time.deltaTime;

			yield return null;
		}
	}

	IEnumerator DisableAll()
	{
		while (!_canClick)
		{
			yield return null;
		}
		_canClick = false;

		//moving tapes
		gameObject.SendMessage("MoveTapesFrom");

		float timer = 0;
		while (true)
		{
			Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);

			HomeButton.gameObject.transform.localScale = scale;

			if (scale.x == 0)
			{
				break;
			}
			timer += 3 * Time.deltaTime;

			yield return null;
		}
		_canClick = true;
	}

	/// <summary>
	/// Reverse of MoveTapesTo: slides both groups from their scene positions to the From x values,
	/// without the lock. Lerp clamps, so the last frame lands exactly on them.
	/// </summary>
	IEnumerator MoveTapesFrom()
	{
		float timer = 0;
		while (true)
		{
			Lvl1All.transform.localPosition = Vector3.Lerp(_lvl1PositionTo, _lvl1PositionFrom, timer);
			Lvl2All.transform.localPosition = Vector3.Lerp(_lvl2PositionTo, _lvl2PositionFrom, timer);

			if (timer >= 1)
			{
				break;
			}

			timer += 2.5f * Time.deltaTime;

			yield return null;
		}
	}
}
