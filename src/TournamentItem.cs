/*
 * Plain data record for a tournament: ID, team, English and Arabic names, total score.
 */
using UnityEngine;

public class TournamentItem{
	/*
		TournamentID
		TeamID
		TournamentName
		TournamentNameAr
		TournamentScore
	*/
	
	public int tournamentID;
	public int teamID;
	public string tournamentNameEn;
	public string tournamentNameAr;
	public int tournamentTotalScore;
}
