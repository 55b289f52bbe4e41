// Stand-in for NGUI's UIPanel, UIGrid and UIScrollView: a panel's size and alpha, a grid that lays its
// children out in a column, a scroll view that stays at its start.
using UnityEngine;

/// <summary>A clipping area of the UI; only its height and alpha are kept.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField]
    private float _height = 100f;

    [SerializeField]
    private float _alpha = 1f;

    public float height
    {
        get { return _height; }
        set { _height = value; }
    }

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }
}

/// <summary>Lays the active children out in a column, cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    /// <summary>Child i (counting active children only) goes to local (0, -i * cellHeight).</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            child.localPosition = new Vector3(0f, -i * cellHeight, child.localPosition.z);
            ++i;
        }
    }
}

/// <summary>A scrollable view; nothing scrolls here, so it is always at its start.</summary>
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}
