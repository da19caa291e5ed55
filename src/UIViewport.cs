/*
 * A component that fits its own camera's viewport to the screen rectangle between two transforms,
 * as seen through a source camera. Each LateUpdate projects both transforms to the screen, turns
 * them into a normalized rectangle, and scales the orthographic size by that rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Script responsible for adjusting the camera's viewport based on the two specified transforms.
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

	/// <summary>
	/// sourceCamera defaults to Camera.main when none is assigned.
	/// </summary>
	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate()
	{
		// Without both corners, the viewport is left unchanged.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom edge comes from bottomRight. For example, on a
			// 1000×500 screen with tl (100,400) and br (300,100), the rect is (0.1, 0.2, 0.2,
			// 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// With fullSize 1 and a height of 0.6, the orthographic size becomes 0.6, so world
			// units keep the same on-screen scale as the full view.
			float size = fullSize * rect.height;
			// Values are written only when they differ, so an unchanged frame makes no assignment.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
