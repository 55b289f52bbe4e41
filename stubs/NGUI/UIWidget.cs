// Stand-in for NGUI's widgets: UIWidget (colour, alpha, size) and UISprite, UI2DSprite, UITexture, UILabel.
using UnityEngine;

/// <summary>Something NGUI draws: a colour and a size. Nothing is drawn here.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField]
    private Color _color = Color.white;

    [SerializeField]
    private int _width = 100;

    [SerializeField]
    private int _height = 100;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    /// <summary>The colour's alpha.</summary>
    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    public int width
    {
        get { return _width; }
        set { _width = value; }
    }

    public int height
    {
        get { return _height; }
        set { _height = value; }
    }
}

/// <summary>A sprite from an atlas, named; fillAmount is the filled part (1 = whole).</summary>
public class UISprite : UIWidget
{
    public string spriteName = "";

    [SerializeField]
    private float _fillAmount = 1f;

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>A widget that shows a Unity Sprite.</summary>
public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

/// <summary>A widget that shows a texture.</summary>
public class UITexture : UIWidget
{
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    public string text = "";
}
