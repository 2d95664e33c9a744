/*
 * Each LateUpdate, fits this camera's viewport to the screen rectangle between two transforms, as
 * seen by sourceCamera, and scales its orthographic size by that rectangle's height.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour {
	
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	
	private Camera mCam;	
	public float fullSize = 1f;
	
	void Start()
	{
		mCam = camera;
		
		if(sourceCamera == null)
			sourceCamera = Camera.main;	
	}
	
	void LateUpdate()
	{
		if(topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Normalized from the bottom-left corner. For example, tl (100,500) and br (300,200)
			// on a 1000×1000 screen give a rect of (0.1, 0.2, 0.2, 0.3) and a size of
			// 0.3×fullSize.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float size = fullSize * rect.height;
			
			if(rect != mCam.rect)
				mCam.rect = rect;
			
			if(mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
		
	}
}
