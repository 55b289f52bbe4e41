/*
 * Keeps an orthographic camera inside the total bounds of a hierarchy. Start computes the allowed
 * range for the camera centre from its half-height and the screen aspect. LateUpdate clamps the
 * position every frame, after other movement has run.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class LimitedCamera: MonoBehaviour {
    public HierarchyBounds bounds;

    protected float minX, minY, maxX, maxY;

    protected virtual void CalculateVerticalBounds(float vertExtent) {
		Bounds b = bounds.GetTotalBounds ();
		// For example, with a bounds centre y of 0, an extent of 1000 and a half-height of 600,
		// minY = 600 - 1000 - 1 = -401 and maxY = 1000 - 600 - 1 = 399; both limits are shifted
		// down one unit.
		minY = vertExtent - b.extents.y + b.center.y - 1f;
		maxY = b.extents.y - vertExtent + b.center.y - 1f;
		// When the view is taller than the bounds the range inverts; swapping keeps Mathf.Clamp's
		// min below its max.
		if (maxY < minY) {
			float temp = minY;
			minY = maxY;
			maxY = temp;
		}
	}
	
    protected virtual void CalculateHorizontalBounds(float horzExtent) {
		Bounds b = bounds.GetTotalBounds ();
		minX = horzExtent - b.extents.x + b.center.x;
		maxX = b.extents.x - horzExtent + b.center.x;
		if (maxX < minX) {
			float temp = minX;
			minX = maxX;
			maxX = temp;
		}
	}

	public void Start () {
		float vertExtent = GetComponent<Camera>().orthographicSize;
		// Half-width is half-height times aspect; for example, 600 at 1920x1080 gives about
		// 1066.7.
		float horzExtent = vertExtent * Screen.width / Screen.height;

		CalculateHorizontalBounds (horzExtent);
		CalculateVerticalBounds (vertExtent);
	}
	virtual public void LateUpdate () {
		Vector3 position = transform.position;
		position.x = Mathf.Clamp (position.x, minX, maxX);
		position.y = Mathf.Clamp (position.y, minY, maxY);
        transform.position = position;
	}
}
