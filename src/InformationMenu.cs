/*
 * Scrolls an information text endlessly behind a single Home button: two copies of the text move
 * up every frame and leapfrog each other so one always follows the other. Awake records their
 * start positions and the wrap distance, and OnEnable puts them back there and grows the button
 * in. Home shrinks the button and returns to MainMenu through the same _canClick-gated coroutines
 * as the other menus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InformationMenu : MonoBehaviour
{
    public GameObject MainMenu;
	public UIButton HomeButton;
	public GameObject Text1;
    public GameObject Text2;
    private bool _canClick;
    private Vector3 _text1BasePosition;
    private Vector3 _text2BasePosition;
    /// <summary>
    /// Wrap distance: the label height plus the height of its parent panel.
    /// </summary>
    private float _textHeight;
    public float TextSpeed = 50f;
    private float _size = 1.3f;

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so these base positions are already recorded when
        // they are restored.
        Text1.transform.localPosition = _text1BasePosition;
        Text2.transform.localPosition = _text2BasePosition;

        _canClick = true;

        gameObject.SendMessage("EnableAll");
    }

    private void Awake()
    {
        _text1BasePosition = Text1.transform.localPosition;
        _text2BasePosition = Text2.transform.localPosition; 
        _textHeight = Text1.GetComponent<UILabel>().height + Text1.transform.parent.GetComponent<UIPanel>().height;
    }

    private void Update()
    {
        // TextSpeed is in local units per second; at the default 50 and 60 fps each text moves
        // about 0.83 per frame.
        Text1.transform.localPosition += Vector3.up * Time.deltaTime * TextSpeed;
        Text2.transform.localPosition += Vector3.up * Time.deltaTime * TextSpeed;

        // Once a copy has risen one wrap distance above Text1's start, it is placed one wrap
        // distance below the other copy, so the two stay stacked and the scroll never runs out.
        // Both checks use Text1's base as the threshold.
        if (Text1.transform.localPosition.y >= _text1BasePosition.y + _textHeight)
        {
            Text1.transform.localPosition = Text2.transform.localPosition - Vector3.up * _textHeight;
        }
		if(Text2.transform.localPosition.y >= _text1BasePosition.y + _textHeight)
		{
			Text2.transform.localPosition = Text1.transform.localPosition - Vector3.up * _textHeight;
		}
		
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
			gameObject.SendMessage("DisableAll");
			gameObject.SendMessage("Home");
		}
	}
	
	private System.Collections.IEnumerator Home()
	{
		while (!_canClick)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		MainMenu.SetActive(true);
	}
	
	/// <summary>
	/// Press bounce up to 1.3 and back to 1 by a factor of 1.05 per frame, after which the gate
	/// reopens for DisableAll and Home.
	/// </summary>
	private System.Collections.IEnumerator Click(UIButton button)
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
	/// Waits for the gate OnEnable opened, then holds it while the Home button grows from zero to
	/// full size.
	/// </summary>
	private System.Collections.IEnumerator EnableAll()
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
			HomeButton.gameObject.transform.localScale = scale;
			if (scale.x == 1) break;
			timer += 3 * Time.deltaTime;
			yield return null;
		}
		
		_canClick = true;
	}
	
	private System.Collections.IEnumerator DisableAll()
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
			HomeButton.gameObject.transform.localScale = scale;
			if (scale.x == 0) break;
			timer += 3 * Time.deltaTime;
			yield return null;
		}
		
		_canClick = true;
	}
}
