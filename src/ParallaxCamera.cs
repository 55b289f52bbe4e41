/*
 * Camera clamped to a hierarchy's horizontal extent that slides each background layer by how far
 * the camera sits within that range.
 */
using UnityEngine;

[System.Serializable]
public class ParallaxBackground
{
    public GameObject background;
    public float maxMove;
}

public class ParallaxCamera : LimitedCamera
{
    public HierarchyBounds horizontalBounds;
    public ParallaxBackground [] parallaxBackgrounds;

    public override void LateUpdate()
    {
        base.LateUpdate();

        var position = transform.position;

        foreach(ParallaxBackground parallaxBkg in parallaxBackgrounds)
        {
            // Example: minX -6, maxX 6 and camera x 0 give 0.5, so a layer with maxMove 4 sits at
            // local x 2.
            parallaxBkg.background.transform.localPosition = new Vector3(Mathf.InverseLerp(this.minX, this.maxX, position.x) * parallaxBkg.maxMove, 0f, 0);
        }
    }

    protected override void CalculateHorizontalBounds(float horzExtent)
    {
        var bounds = horizontalBounds.GetTotalBounds();

        // Keeps the view's edges inside the bounds, e.g. center 0, extents 10, half-width 4 give
        // -6..6; a view wider than the bounds gives reversed limits, which the swap puts in order.
        minX = horzExtent - bounds.extents.x + bounds.center.x;
        maxX = bounds.extents.x - horzExtent + bounds.center.x;

        if (maxX < minX)
        {
            var tmp = minX;

            minX = maxX;
            maxX = tmp;
        }
    }
}
