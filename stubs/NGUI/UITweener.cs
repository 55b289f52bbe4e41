// Stand-in for NGUI's UITweener and its TweenScale and TweenAlpha: a linear tween played in Update.
using UnityEngine;

/// <summary>
/// Moves a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds while enabled,
/// applying it each frame; it disables itself once the factor reaches the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    [SerializeField]
    private float _factor;

    [SerializeField]
    private bool _forward = true;

    /// <summary>Puts the factor at the start of the current direction and applies it.</summary>
    public void ResetToBeginning()
    {
        _factor = _forward ? 0f : 1f;
        OnUpdate(_factor);
    }

    public void PlayForward()
    {
        _forward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        _forward = false;
        enabled = true;
    }

    private void Update()
    {
        float end = _forward ? 1f : 0f;
        if (duration <= 0f)
        {
            _factor = end;
        }
        else
        {
            float step = Time.deltaTime / duration;
            _factor = Mathf.Clamp01(_factor + (_forward ? step : -step));
        }
        OnUpdate(_factor);
        if (_factor == end)
        {
            enabled = false;
        }
    }

    /// <summary>Applies the factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor);
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

/// <summary>Tweens the alpha of the UIWidget on the same object (or, without one, of its UIPanel).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        float value = from + (to - from) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = value;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = value;
        }
    }
}
