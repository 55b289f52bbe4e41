using UnityEngine;

/// <summary>
/// Viewport-clipping camera. Works kind of like an inverse 3D UI. The UI is still rendered with NGUI,
/// but the camera's viewport rectangle is adjusted so as to clip everything outside of it.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;
	
	void Start ()
	{
		mCam = GetComponent<Camera>();
		
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Viewport rect is normalized to 0..1: x and y come from the top-left's x and
			// bottom-right's y, since screen y grows upward. Example: tl=(200,600), br=(600,200)
			// on 800x800 gives (0.25,0.25,0.5,0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Orthographic size scales with the clipped height so content keeps its on-screen
			// scale.
			float size = fullSize * rect.height;
			
			// Assigned only on change, so unchanged frames leave the camera untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
