/*
 * Runs the achievements screen: on enable it fills each slot from the achievements controller,
 * then animates the Home and Achievements buttons and the scroll rows in. Its handlers chain
 * coroutines started by name through SendMessage. All of them share the _canClick flag as a lock:
 * a handler clears it, Click plays the press bounce and sets it again, and each later coroutine
 * waits for it to be true before acting, so the steps run one after another. Escape and the Home
 * button both take the shrink-out path back to MainMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsMenu : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject Scroll;
    public GameObject SingleAchievement;
    public UIButton HomeButton;
    public UIButton AchievementsButton;
    /// <summary>
    /// Shared gate for input and animation order; it is false while a press, grow or shrink
    /// animation owns the buttons.
    /// </summary>
    private bool _canClick;
    public List<AchievementSlotMenu> AchivsSlots;
    /// <summary>
    /// Peak scale reached by the press bounce in Click.
    /// </summary>
    private float _size = 1.3f;

    private void Awake()
    {
    }

    private void Update()
    {
        // Back to main menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnHomeClick();
        }
    }

    private void OnEnable()
    {
        // Opens the gate first so that EnableAll, which waits on it, can start at once.
        _canClick = true;

        gameObject.SendMessage("EnableAll");

        // Set data to all slots
        for (int i = 0, count = Singleton<AchievementsController>.Instance.Achievements.Count; i < count; i++)
        {
            AchivsSlots[i].SetData(Singleton<AchievementsController>.Instance.Achievements[i]);
        }

        Singleton<AchievementsController>.Instance.HandleAchievementsTotalOnline(false);
    }

    public void OnAchievementsClick()
    {
        if (_canClick)
        {
            _canClick = false;

            // Unlike Home, no DisableAll is sent, so the buttons stay visible; Achievements only
            // waits for Click to release the flag.
            gameObject.SendMessage("Click", AchievementsButton);
            gameObject.SendMessage("Achievements");
        }
    }

    private System.Collections.IEnumerator Achievements()
    {
        while (!_canClick)
        {
            yield return null;
        }

        // Sign-in is tried only when no user is active, and the state is checked again afterwards,
        // so the list opens only if a user is active by then.
        if (!Singleton<UserController>.Instance.IsUserActive)
            Singleton<UserController>.Instance.SignInToGP(true, null);

        if (Singleton<UserController>.Instance.IsUserActive)
            Singleton<UserController>.Instance.ShowAchivsDebug();
    }

    public void OnHomeClick()
    {
        if (_canClick)
        {
            _canClick = false;

            gameObject.SendMessage("Click", HomeButton);
            // DisableAll is started before Home so it claims the gate when Click frees it; Home
            // keeps waiting until the shrink has finished before swapping to MainMenu.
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
    /// Press bounce: multiplies the button scale by 1.05 per frame up to _size, divides it back
    /// down to 1, then releases _canClick. From 1 the steps run 1.05, 1.1025 and so on to 1.276,
    /// then 1.340 clamps to 1.3 and turns it round; on the way down 1.018 / 1.05 clamps to 1 and
    /// ends the loop, about six frames each way.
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

            // Clamp returns the bound exactly, which is what lets the == tests below end each
            // phase; z stays 1 because scale starts as Vector3.one.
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
    /// Waits for the gate, holds it while both buttons grow from zero to full size, then releases
    /// it. Lerp clamps t to 0..1, so scale.x is exactly 1 once timer reaches 1; at 60 fps timer
    /// rises 0.05 per frame and the grow takes about 20 frames.
    /// </summary>
    private System.Collections.IEnumerator EnableAll()
    {
        while (!_canClick)
        {
            yield return null;
        }

        _canClick = false;

        // AchievementsEnter runs on its own and is not awaited, so the gate can reopen before the
        // rows have arrived.
        gameObject.SendMessage("AchievementsEnter");

        float timer = 0;
        while (true)
        {
            Vector3 scale = Vector3.Lerp(Vector3.zero, Vector3.one, timer);
            HomeButton.gameObject.transform.localScale = scale;
            AchievementsButton.gameObject.transform.localScale = scale;
            if (scale.x == 1) break;
            timer += 3 * Time.deltaTime;
            yield return null;
        }

        _canClick = true;
    }

    /// <summary>
    /// Slides every Scroll child in to x = 0 over about half a second, even-indexed rows from x =
    /// -1900 and odd ones from 1900, keeping each row's y and z. The child count is read once at
    /// the start, and the loop ends when the first child reaches exactly 0.
    /// </summary>
    private System.Collections.IEnumerator AchievementsEnter()
    {
        int count = Scroll.transform.childCount;

        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;

        float timer = 0;
        while (true)
        {
            for (int i = 0; i < count; i++)
            {
                Transform childTransform = null;
                if (i % 2 == 0)
                {
                    childTransform = Scroll.transform.GetChild(i);
                    from = childTransform.localPosition;
                    to = from;
                    from.x = -1900;
                    to.x = 0;
                    childTransform.localPosition = Vector3.Lerp(from, to, timer);
                }
                else
                {
                    childTransform = Scroll.transform.GetChild(i);
                    from = childTransform.localPosition;
                    to = from;
                    from.x = 1900;
                    to.x = 0;
                    childTransform.localPosition = Vector3.Lerp(from, to, timer);
                }
            }

            if (Scroll.transform.GetChild(0).transform.localPosition.x == 0) break;
            timer += 2 * Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of EnableAll: holds the gate while the buttons shrink to zero and the rows slide out,
    /// which is what Home waits on.
    /// </summary>
    private System.Collections.IEnumerator DisableAll()
    {
        while (!_canClick)
        {
            yield return null;
        }

        _canClick = false;

        gameObject.SendMessage("AchievementsExit");

        float timer = 0;
        while (true)
        {
            Vector3 scale = Vector3.Lerp(Vector3.one, Vector3.zero, timer);
            HomeButton.gameObject.transform.localScale = scale;
            AchievementsButton.gameObject.transform.localScale = scale;
            if (scale.x == 0) break;
            timer += 3 * Time.deltaTime;
            yield return null;
        }

        _canClick = true;
    }

    /// <summary>
    /// Reverse of AchievementsEnter: Lerp runs from x = 0 out to 1900 on either side, so even rows
    /// leave left and odd rows right; it stops once the first child sits at -1900.
    /// </summary>
    private System.Collections.IEnumerator AchievementsExit()
    {
        int count = Scroll.transform.childCount;

        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;

        float timer = 0;
        while (true)
        {
            for (int i = 0; i < count; i++)
            {
                if (i % 2 == 0)
                {
                    Transform childTransform = Scroll.transform.GetChild(i);
                    from = childTransform.localPosition;
                    to = from;
                    from.x = -1900;
                    to.x = 0;
                    childTransform.localPosition = Vector3.Lerp(to, from, timer);
                }
                else
                {
                    Transform childTransform = Scroll.transform.GetChild(i);
                    from = childTransform.localPosition;
                    to = from;
                    from.x = 1900;
                    to.x = 0;
                    childTransform.localPosition = Vector3.Lerp(to, from, timer);
                }
            }

            if (Scroll.transform.GetChild(0).transform.localPosition.x == -1900) break;
            timer += 2 * Time.deltaTime;
            yield return null;
        }
    }
}
