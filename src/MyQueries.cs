/*
 * Reads and writes the game's tables through DBManager.instance.db. Each Get method runs one
 * SELECT and builds a fresh item for each returned row by copying its columns in SELECT order. It
 * returns them in the query's order, or an empty list when nothing matches. GetHighScore and the
 * two Update methods work on a single tournament, or a single tournament and city pair, binding
 * the numbered ?1 to ?3 parameters from their arguments. Integer columns go through ToInt before
 * they are stored.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's database queries, all through DBManager.instance.db. Tournaments and teams come back
/// ordered by their 1-based ID, cities and matches by the 1-based city index (MyIndex, CityID), as
/// RTS_GameManager reads them by ID-1 and index-1.
/// </summary>
public class MyQueries : MonoBehaviour {

	public static MyQueries instance;

	/// <summary>
	/// The first MyQueries keeps instance; a later one destroys its whole GameObject, taking any
	/// other components on it along.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = this;
		}
		else{
			Destroy(gameObject);
		}
	}

	//The team's 8 cities by city index
	public List<CityItem> GetCities(int teamID){
		List<CityItem> cities = new List<CityItem>();
		// Columns are copied by position, so row[0] to row[4] must keep the SELECT's order; ?1
		// binds teamID.
		foreach(object[] row in DBManager.instance.db.Query("SELECT CityID, CityName, TeamID, MyIndex, CityNameAr FROM Cities WHERE TeamID = ?1 ORDER BY MyIndex", teamID)){
			CityItem city = new CityItem();
			city.cityID = ToInt(row[0]);
			city.cityName = (string)row[1];
			city.teamID = ToInt(row[2]);
			city.cityIndex = ToInt(row[3]);
			city.cityNameAr = (string)row[4];
			cities.Add(city);
		}
		return cities;
	}

	public List<TournamentItem> GetTournaments(){
		List<TournamentItem> tournaments = new List<TournamentItem>();
		foreach(object[] row in DBManager.instance.db.Query("SELECT TournamentID, TeamID, TournamentName, TournamentNameAr, TournamentScore FROM Tournaments ORDER BY TournamentID")){
			TournamentItem tournament = new TournamentItem();
			tournament.tournamentID = ToInt(row[0]);
			tournament.teamID = ToInt(row[1]);
			tournament.tournamentNameEn = (string)row[2];
			tournament.tournamentNameAr = (string)row[3];
			tournament.tournamentTotalScore = ToInt(row[4]);
			tournaments.Add(tournament);
		}
		return tournaments;
	}

	public List<TeamItem> GetTeams(){
		List<TeamItem> teams = new List<TeamItem>();
		foreach(object[] row in DBManager.instance.db.Query("SELECT TeamID, TeamName FROM Teams ORDER BY TeamID")){
			TeamItem team = new TeamItem();
			team.teamID = ToInt(row[0]);
			team.teamName = (string)row[1];
			teams.Add(team);
		}
		return teams;
	}

	//The tournament's matches by city index (CityID)
	public List<MatchItem> GetMatchesByTournamentID(int id){
		List<MatchItem> matches = new List<MatchItem>();
		foreach(object[] row in DBManager.instance.db.Query("SELECT MatchID, TournamentID, CityID, RequiredScore, HightScore FROM Matches WHERE TournamentID = ?1 ORDER BY CityID", id)){
			MatchItem match = new MatchItem();
			match.matchID = ToInt(row[0]);
			match.tournamentID = ToInt(row[1]);
			match.cityID = ToInt(row[2]);
			match.requiredScore = ToInt(row[3]);
			match.highScore = ToInt(row[4]);
			matches.Add(match);
		}
		return matches;
	}

	//0 when there is no such match
	public int GetHighScore(int tournamentID, int cityID){
		// With several rows for the pair, only the first is read.
		List<object[]> rows = DBManager.instance.db.Query("SELECT HightScore FROM Matches WHERE TournamentID = ?1 AND CityID = ?2", tournamentID, cityID);
		if(rows.Count == 0){
			return 0;
		}
		return ToInt(rows[0][0]);
	}

	public void UpdateHighScore(int tournamentID, int cityID, int score){
		// The numbers follow the argument order, not the method's: ?1 is score, ?2 the tournament,
		// ?3 the city. A pair with no row updates nothing and raises no error.
		DBManager.instance.db.Execute("UPDATE Matches SET HightScore = ?1 WHERE TournamentID = ?2 AND CityID = ?3", score, tournamentID, cityID);
	}

	public void UpdateTotalTournamentScore(int tournamentID, int score){
		// As above, ?1 is the score and ?2 the tournament; an unknown ID changes no row.
		DBManager.instance.db.Execute("UPDATE Tournaments SET TournamentScore = ?1 WHERE TournamentID = ?2", score, tournamentID);
	}

	//SQLite gives integers as long
	int ToInt(object value){
		// Convert.ToInt32 returns 0 for null and throws OverflowException for a value outside the
		// int range.
		return System.Convert.ToInt32(value);
	}
}
