/*
 * Scrolls a ground tile toward the player at the city's speed. Once it passes z -65 it jumps back
 * to z 316.6 and then closes the gap to NextGround.
 */
using UnityEngine;

public class FootballMaze_GroundControl : MonoBehaviour {
	public GameObject NextGround;
	Vector3 position = new Vector3 (0,0.6f, 316.6f);
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0,0,-2 * FootballMaze_Controller.instance.cities_RM[RTS_GameManager.instance.GetSelectedCityID() -1].objectSpeed/60 * Time.deltaTime);
		if (transform.position.z <= -65) {
			float difference = 0;
			transform.position = position;
			if (Vector3.Distance(NextGround.transform.position, transform.position) != Vector3.Distance(NextGround.transform.position, transform.position) - (GetComponent<Collider>().bounds.extents.z + NextGround.GetComponent<Collider>().bounds.extents.z)) {
				Vector3 tempPos = position;
				// The shift is the centre distance minus both collider half-lengths, plus 0.75
				// more, so the tiles overlap slightly.
				difference = Vector3.Distance(NextGround.transform.position, transform.position) - (GetComponent<Collider>().bounds.extents.z + NextGround.GetComponent<Collider>().bounds.extents.z);
				tempPos.z -= difference;
				tempPos.z -= 0.75f;
				transform.position = tempPos;
			}
		}
	}
}
