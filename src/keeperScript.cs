/*
 * Sways the object along x around its start point each frame, x = start + delta·sin(t·speed), with
 * speed from the current city's Match; delta 4 gives an 8-unit sweep.
 */
using UnityEngine;

public class keeperScript : MonoBehaviour {
	public static keeperScript instance;
	float speed;
	Vector3 startPos;
	public float delta = 4.0f;	//moving distance 

	void Start () {
		if (!instance)
			instance = this;
		startPos = transform.position;
	}
	
	void Update () {
		Vector3 temp = startPos;
		speed = FreeKick_Controller.instance.matches [RTS_GameManager.instance.GetSelectedCityID () - 1].speed;
		temp.x += delta * Mathf.Sin (Time.time * speed);
		transform.position = temp;
	}
}
