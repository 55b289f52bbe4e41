using UnityEngine;

/// <summary>
/// The crosshair; it shows the reload sprite while the magazine refills.
/// </summary>
public class Viewfinder : MonoBehaviour
{
    public Sprite ViewfinderSprite;
    public Sprite ReloadSprite;

    public void ChangeOnReload()
    {
        GetComponent<SpriteRenderer>().sprite = ReloadSprite;
    }

    public void ChangeOnViewfinder()
    {
        GetComponent<SpriteRenderer>().sprite = ViewfinderSprite;
    }
}
