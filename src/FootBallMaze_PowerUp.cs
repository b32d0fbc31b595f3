/*
 * Manages a row of slots that moves toward the player. reset puts one pooled item in each child
 * slot, picked by the controller's weighted draw and given the current city's sprite.
 */
using UnityEngine;

public class FootBallMaze_PowerUp : MonoBehaviour {

	public Sprite mySprite;


	public void reset () {

		foreach (Transform child in transform) {
			GameObject temp;
			int fortune = FootballMaze_Controller.instance.selectingObject();
			
			temp = FootballMaze_Controller.instance.PoolFunction (FootballMaze_Controller.instance.Pool , FootballMaze_Controller.instance.obj[fortune]);
			
			// Each case index matches a position in the controller's obj list. Case 2 keeps its
			// prefab sprite, and cases 3 and 5 both use the barrier sprites.
			switch (fortune) {
			case 0:
				temp.GetComponent<FadingInScript>().reset (FootballMaze_Controller.instance.coin[RTS_GameManager.instance.GetSelectedCityID()-1]);
				break;
			case 1:
				temp.GetComponent<FadingInScript>().reset (FootballMaze_Controller.instance.bonus[RTS_GameManager.instance.GetSelectedCityID()-1]);
				break;
			case 2:
				break;
			case 3:
				temp.GetComponent<FadingInScript>().reset (FootballMaze_Controller.instance.barrier [RTS_GameManager.instance.GetSelectedCityID()-1]);
				break;
			case 4:
				temp.GetComponent<FadingInScript>().reset (FootballMaze_Controller.instance.cone [RTS_GameManager.instance.GetSelectedCityID()-1]);
				break; 
			case 5:
				temp.GetComponent<FadingInScript>().reset (FootballMaze_Controller.instance.barrier [RTS_GameManager.instance.GetSelectedCityID()-1]);
				break;
			default :
				break;
			}


			temp.transform.parent = child;
			temp.transform.localPosition = Vector3.zero;
			
			// Items that carry a second slot fill it with their own pooled item.
			if (temp.GetComponent<FootBallMaze2item>() )
			{
				temp.GetComponent<FootBallMaze2item>().GettingSecondItem();			
			}

		}
		
	}
	// Update is called once per frame
	void Update () {
		// The row moves only at normal time scale, at 2 × objectSpeed / 60 units per second.
		if (Time.timeScale == 1) {
			transform.Translate (0,0, -2 * FootballMaze_Controller.instance.cities_RM[RTS_GameManager.instance.GetSelectedCityID()-1].objectSpeed/60 * Time.deltaTime);
		}

	}


}
