using UnityEngine;

/// <summary>
/// One city row; English text shows cityName, and cityNameAr goes through ArabicFixer.
/// </summary>
public class CityItem{

	/*	CityID
		CityName
		TeamID
		MyIndex
		CityNameAr
	*/

	public int cityID;
	public string cityName;
	public int teamID;
	public int cityIndex;
	public string cityNameAr;
}
