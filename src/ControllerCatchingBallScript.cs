/*
 * Slides the catcher along a fixed horizontal line under the first touch. Update calls BeginDrag
 * on the first frame a touch appears and OnDrag on every frame with a touch, including that first
 * one. It calls EndDrag once no touch remains. ProjectingFromScreenToWorld maps screen x onto the
 * orthographic camera's view width, and y and z are pinned.
 */
using UnityEngine;

public class ControllerCatchingBallScript : MonoBehaviour {

	public GameObject CameraMain;
	private float AspectX;
	private bool TouchBegin = true;

	// Use this for initialization
	void Start () 
	{
		float width = Screen.width;
		float height = Screen.height;
		// Aspect is read once in Start, so a later change of resolution is not followed.
		AspectX = width / height;
	}

	public void BeginDrag()
	{
		if (collider2D != null)
			collider2D.enabled = true;
		else if (collider != null)
			collider.enabled = true;
		transform.position = ProjectingFromScreenToWorld (Input.GetTouch (0).position);
	}
	public void OnDrag()
	{
		transform.position = ProjectingFromScreenToWorld (Input.GetTouch (0).position);
	}
	private Vector3 ProjectingFromScreenToWorld (Vector3 p)
	{
		Vector3 p_temp = p;
		// Example at 1920x1080 with orthographic size 5: touch x 1440 gives (1440 - 960) / 1920 =
		// 0.25. That becomes 0.25 × 10 × 1.78 ≈ 4.44 world units right of the camera.
		p_temp.x = p_temp.x - Screen.width / 2;
		p_temp.x = p_temp.x / Screen.width;
		p_temp.y = p_temp.y - Screen.height / 2;
		p_temp.y = p_temp.y / Screen.height;
		p_temp.x = p_temp.x * CameraMain.camera.orthographicSize * 2 * AspectX;
		p_temp.y = p_temp.y * CameraMain.camera.orthographicSize * 2;
		
		p_temp.x += CameraMain.transform.position.x;
		// The catcher always sits at y -2.55 and z 0.09, whatever the touch height.
		p_temp.y = -2.55f;
		p_temp.z = 0.09f;
		return p_temp;

	}
	public void EndDrag()
	{

	}

	void Update()
	{
		if (Input.touchCount > 0 && TouchBegin) {
			BeginDrag ();
			TouchBegin = false;

		} else if (Input.touchCount == 0) {
			EndDrag ();
			TouchBegin = true;
		}

		if (TouchBegin == false && Input.touchCount > 0)
		{
			OnDrag();
		}
	}

}
