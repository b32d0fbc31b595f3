/*
 * Plain data holder for a team's ID and name.
 */
using UnityEngine;

public class TeamItem{
	/*
		TeamID
		TeamName
	*/

	public int teamID;
	public string teamName;

}
