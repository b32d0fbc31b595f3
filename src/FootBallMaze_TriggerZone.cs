/*
 * Serves two trigger objects told apart by name. TriggerZone recycles Finish-tagged rows, and
 * spawn sets the controller's canInstantiate flag.
 */
using UnityEngine;

public class FootBallMaze_TriggerZone : MonoBehaviour {

	void OnTriggerEnter(Collider other) {

		if (name == "TriggerZone" && other.gameObject.tag == "Finish") {
			FootballMaze_Controller.instance.StartCoroutine ("RemoveMap",other.gameObject);
		} 

		if (name == "spawn" && other.gameObject.tag == "Finish") {
			FootballMaze_Controller.instance.canInstantiate = true;
		} 

	}


}
