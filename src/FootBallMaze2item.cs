/*
 * Fills the SecondiItem slot with a pooled copy of the controller's first prefab. Any item already
 * in the slot is hidden and handed back to the pool first.
 */
using UnityEngine;

public class FootBallMaze2item : MonoBehaviour {

	GameObject temp;
	public Transform SecondiItem;
	// Use this for initialization
	void Start () {
		
	}
	
	public void GettingSecondItem () {

		// Only the first child is recycled. It goes back under the pool so that PoolFunction can
		// find it again by its clone name.
		if (SecondiItem.childCount != 0) {
			SecondiItem.GetChild(0).gameObject.SetActive (false);
			SecondiItem.GetChild (0).SetParent (FootballMaze_Controller.instance.Pool.transform);
		}

		temp = FootballMaze_Controller.instance.PoolFunction (FootballMaze_Controller.instance.Pool, FootballMaze_Controller.instance.obj[0]);
		
		temp.transform.parent = SecondiItem;
		temp.transform.localPosition = Vector3.zero;
		
		if (temp == null) {
			Debug.LogError ("There was an error from getting the item from the pool.");
		}
				

	}
	// Update is called once per frame
	void Update () {
	
	}
}
