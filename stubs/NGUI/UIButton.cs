// Stand-in for NGUI's UIButtonColor, UIButton and EventDelegate: button state and the click that runs
// the button's onClick list.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the button's state (normal, hover, pressed, disabled). No colour is animated.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    [SerializeField]
    private State _state = State.Normal;

    public State state
    {
        get { return _state; }
        set { SetState(value, false); }
    }

    /// <summary>Changes the state; immediate makes no difference here (nothing fades).</summary>
    public virtual void SetState(State state, bool immediate)
    {
        _state = state;
    }
}

/// <summary>A clickable button: a click runs onClick, unless the button is disabled.</summary>
public class UIButton : UIButtonColor
{
    /// <summary>What a click runs, in order.</summary>
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    private string _normalSprite = "";

    /// <summary>The sprite shown in the normal state; also shown at once by a UISprite on this object.</summary>
    public string normalSprite
    {
        get { return _normalSprite; }
        set
        {
            _normalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && state == State.Normal)
            {
                sprite.spriteName = value;
            }
        }
    }

    /// <summary>The "OnClick" message, as NGUI's input sends it for a tap on this object.</summary>
    private void OnClick()
    {
        if (isActiveAndEnabled && state != State.Disabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

/// <summary>A method on a MonoBehaviour, named, to be called later (a button's onClick entry).</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    /// <summary>Calls the method (an IEnumerator result runs as a coroutine on the target).</summary>
    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return false;
        }
        Messages.Call(target, methodName, null, false);
        return true;
    }

    /// <summary>Runs each delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        // A copy, so a handler that changes the list doesn't break the loop.
        foreach (EventDelegate del in new List<EventDelegate>(list))
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}
