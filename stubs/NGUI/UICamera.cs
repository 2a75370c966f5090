// Stand-in for NGUI's UICamera: the event camera. lastTouchPosition is the screen position of the
// last tap (the host sets it when it delivers a tap); currentCamera is the camera that saw it, made
// on first use.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition;

	static Camera mCamera;

	public static Camera currentCamera
	{
		get
		{
			if (mCamera == null) mCamera = new GameObject("UICamera").AddComponent<Camera>();
			return mCamera;
		}
	}
}
