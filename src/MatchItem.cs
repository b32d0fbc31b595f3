using UnityEngine;

/// <summary>
/// A city counts as cleared once highScore reaches requiredScore.
/// </summary>
public class MatchItem{
	/* 
		MatchID
		TournamentID
		CityID
		RequiredScore
		HightScore
	 */
	
	
	public int matchID;
	public int tournamentID;
	public int cityID;
	public int requiredScore;
	public int highScore;
}
