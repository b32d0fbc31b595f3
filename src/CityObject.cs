/*
 * Component holding a city's ID, index, names and team on its GameObject, open by default.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class CityObject : MonoBehaviour {
	
	//Attributes, Arrays, Lists...
	public int cityID;
	public int cityIndex;
	public string cityName;
	public int teamID;
	public string cityNameAr;
	public bool isOpen = true;
}
