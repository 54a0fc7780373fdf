using UnityEngine;

/// <summary>
/// Attaching this to a camera allows you to specify where its viewport will be located on the screen.
/// For example, if you want to have your camera render its contents to the top right corner of the screen,
/// then you would set this script's topLeft to (0.5f, 0.5f).
/// </summary>
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera to sync the viewport rectangle and size with.
	/// </summary>
	public Camera sourceCamera;

	/// <summary>
	/// Location on the screen that will be the top left corner.
	/// </summary>
	public Transform topLeft;

	/// <summary>
	/// Location on the screen that will be the bottom right corner.
	/// </summary>
	public Transform bottomRight;

	/// <summary>
	/// Visible height of the viewport at the time when viewport's rectangle matches the source camera.
	/// </summary>
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera reference.
	/// </summary>
	void Start()
	{
		// Cached once in Start, so swapping the Camera component later is not picked up.
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
		{
			// When nothing is assigned, the main camera at Start time is used.
			sourceCamera = Camera.main;
		}
	}

	/// <summary>
	/// Reposition the camera, fixing its size and aspect ratio in the process.
	/// </summary>
	void LateUpdate()
	{
		// Without both corners the viewport keeps whatever rect and size it already has.
		if (topLeft != null && bottomRight != null)
		{
			// Figure out where the corners are on the screen
			Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			// Screen y grows upward, so the bottom-right corner gives the rect's bottom edge and
			// p0.y - p1.y its height.
			Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Convert the corners to the rectangle
			Rect rect = new Rect( p0.x / Screen.width, p1.y / Screen.height,
				(p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);
			
			// Size scales with the rect's height: fullSize 1 and a rect covering half the screen
			// height give 0.5.
			float height = fullSize * rect.height;

			// Set the rectangle and the size
			if (rect != mCam.rect) mCam.rect = rect;
			// Both values are written only when they differ, so unchanged frames leave the camera
			// untouched.
			if (mCam.orthographicSize != height) mCam.orthographicSize = height;
		}
	}
}
