/*
 * Measures an orthographic camera's visible area, then at start aligns each direct child item not
 * yet placed and moves every child renderer to the GUI sorting layer.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class HUDContainer:HUDBase
{
	
	[HideInInspector]
	public float verticalSize;
	[HideInInspector]
	public float horizontalSize;
	
	public void Awake()
	{
		verticalSize = GetComponent<Camera>().orthographicSize * 2;
		// Width follows the screen aspect: orthographic size 5 gives height 10 and, at 1920 by
		// 1080, a width of about 17.8.
		horizontalSize = verticalSize * Screen.width / Screen.height;
	}

	public void Start()
	{
		PrepareAllChildren (transform);
	}
	#region PreparationCode
	public static void PrepareAllChildren(Transform transform) {
		for(int i = 0; i < transform.childCount; i ++) {
			Transform childTransform = transform.GetChild(i);
			HUDItem childItem = childTransform.GetComponent<HUDItem> ();
			if(childItem != null && !childItem.IsAligned()) {
				childItem.Align();
			}
			if(childTransform.GetComponent<Renderer>() != null) {
				childTransform.GetComponent<Renderer>().sortingLayerName = "GUI Layer";
			}
		}
	}
	#endregion
}
