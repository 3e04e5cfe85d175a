/*
 * Fits this camera's viewport to the screen rectangle between two world points seen by a source
 * camera, which defaults to the main camera. Each late update recomputes the rectangle and scales
 * the orthographic size by its height.
 */
using UnityEngine;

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

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Example: tl at (100,500) and br at (300,200) on a 1000×1000 screen give x 0.1, y
			// 0.2, width 0.2 and height 0.3, so ys = fullSize × 0.3.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float ys = fullSize * rect.height;

			// Both values are assigned only when they change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != ys) mCam.orthographicSize = ys;
		}
	}
}
