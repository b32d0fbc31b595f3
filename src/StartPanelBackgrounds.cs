/*
 * Picks the Start panel's background sprite from the game manager's tournament, team and selected
 * city. Tournaments 3, 5, 6, 7 and 9 each take a fixed sprite from otherTournamentsBackgrounds.
 * Other tournaments use their myTournamentsBackgrounds entry at tournamentID-1. That entry gives
 * team-specific sprites for cities 7 and 8 and otherwise one sprite per city.
 */
using UnityEngine;

public class StartPanelBackgrounds : MonoBehaviour {

	//Attributes
	public TournamentsBackgrounds[] myTournamentsBackgrounds;
	
	public Sprite[] otherTournamentsBackgrounds;
	
	/// <summary>
	/// Serializable so the nested sprites can be set in the Inspector.
	/// </summary>
	[System.Serializable]
	public class TournamentsBackgrounds{
		public Sprite[] backgrounds;
		public Sprite level71;
		public Sprite level72;
		public Sprite level81;
		public Sprite level82;
	}
	
	//Sets the background for the Start Panel
	void Start(){
		
		// The tournament checks come first, so team and city are ignored for these tournaments.
		if(RTS_GameManager.instance.tournamentID == 5){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = otherTournamentsBackgrounds[0];
		}
		else if(RTS_GameManager.instance.tournamentID == 6){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = otherTournamentsBackgrounds[1];
		
		}
		else if(RTS_GameManager.instance.tournamentID == 7){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = otherTournamentsBackgrounds[2];
		}
		else if(RTS_GameManager.instance.tournamentID == 3){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = otherTournamentsBackgrounds[3];
		}
		else if(RTS_GameManager.instance.tournamentID == 9){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = otherTournamentsBackgrounds[4];
		}
		
		//Custom backgrounds
		else if(RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 7){
			// Only teams 1 and 2 get custom sprites; any other team on city 7 or 8 falls through
			// to the default branch.
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = myTournamentsBackgrounds[RTS_GameManager.instance.tournamentID-1].level71;
		}
		else if(RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 7){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = myTournamentsBackgrounds[RTS_GameManager.instance.tournamentID-1].level72;
		}
		else if(RTS_GameManager.instance.teamID == 1 && RTS_GameManager.instance.GetSelectedCityID() == 8){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = myTournamentsBackgrounds[RTS_GameManager.instance.tournamentID-1].level81;
		}
		else if(RTS_GameManager.instance.teamID == 2 && RTS_GameManager.instance.GetSelectedCityID() == 8){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = myTournamentsBackgrounds[RTS_GameManager.instance.tournamentID-1].level82;
		}

		//Default backgrounds
		else{
			// For example, city 3 in tournament 2 uses myTournamentsBackgrounds[1].backgrounds[2].
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = myTournamentsBackgrounds[RTS_GameManager.instance.tournamentID-1].backgrounds[RTS_GameManager.instance.GetSelectedCityID()-1];
		}
	}
}
