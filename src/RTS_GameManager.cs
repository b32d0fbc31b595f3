/*
 * Singleton that carries player, tournament and language state across scenes. LoadScene starts a
 * coroutine that first reloads cities, tournaments, teams and matches through MyQueries. It then
 * parses a comma-separated string into player fields and writes the high scores back. Finally it
 * keeps itself alive with DontDestroyOnLoad and loads the CitiesMap scene. Map screens call
 * AssignValues when a city is picked, and other screens read the state through the getters.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ArabicSupport;

public class RTS_GameManager : MonoBehaviour {

	//Attributes
	public static RTS_GameManager instance;
	public int languageID = 0;
	public int teamID;
	public int rank = 0;
	public int chosenPlatform = 0;
	public string chosenLink;
	public List<CityItem> myCities = new List<CityItem>();
	public List<TournamentItem> myTournaments = new List<TournamentItem>();
	public List<TeamItem> myTeams = new List<TeamItem>();
	public List<MatchItem> myMatches = new List<MatchItem>();
	public int tournamentID = 1;
	public int unlockedCityID = 2;
	private int selectedCityID;
	private string selectedCityName;
	private string unlockedCityName;
	private string currentTournamentName;
	private int requiredScore;
	private int highScore;
	public int totalTournamentScore = 0;
	public string userName;
	private bool iosDevice = false;
	private bool androidDevice = false;
	
	//Defining instances
	void Awake () {
		enabled=false;
		// A second copy destroys its own GameObject, so the first one stays as instance.
		if (instance != null){
			Destroy(gameObject);
		}
		else{
			instance = this;	
		}
	}
	
	//Starting values
	void Start(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine("NativeCall");
		}
		
		//Test values when running in the editor
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			// The sample reuses the inspector values for team, language and tournament, so an
			// editor run follows the chosen settings.
			string data = "Sample Player,"+teamID+",0,4832,1,"+languageID+",10000,10000,10000,10000,10000,10000,10000,10000,"+tournamentID+",1,https://moregames.example/app/id0000000?mt=8";
			
			LoadScene(data);
		}
		
	}
	
	public void GetLatestValuesFromDatabase(){
		myCities.Clear();
		myTeams.Clear();
		myTournaments.Clear();
		myMatches.Clear();
		
		myCities = MyQueries.instance.GetCities(teamID);
		myTournaments = MyQueries.instance.GetTournaments();
		myTeams = MyQueries.instance.GetTeams();
		myMatches = MyQueries.instance.GetMatchesByTournamentID(tournamentID);
		// The unlocked city is worked out from myMatches, so the matches must be loaded first.
		unlockedCityID = GetUnlockedLevel(tournamentID);
		
		// The tournamentID-1 lookup assumes the tournaments list is ordered by ID, starting at 1.
		totalTournamentScore = myTournaments[tournamentID-1].tournamentTotalScore;
		
		// Language 1 uses the English names; any other value uses the Arabic ones.
		if(instance.languageID == 1){
			unlockedCityName = myCities[unlockedCityID-1].cityName;
			currentTournamentName = myTournaments[tournamentID-1].tournamentNameEn;
		}
		else{
			unlockedCityName = ArabicFixer.Fix(myCities[unlockedCityID-1].cityNameAr,false,false);
			currentTournamentName = ArabicFixer.Fix(myTournaments[tournamentID-1].tournamentNameAr,false,false);
		}
		
	}
	
	//Called when picking a city from the map
	public void AssignValues(int id, string name){
		selectedCityID = id;
		selectedCityName = name;	
		// Matches are indexed by city ID minus one, so myMatches must hold one match per city, in
		// city order.
		requiredScore = myMatches[selectedCityID-1].requiredScore;
		highScore = myMatches[selectedCityID-1].highScore;
	}
	
	
	//Called when load web values
	public void LoadScene(string d){
		// Sets instance if nothing holds it yet, so later reads of RTS_GameManager.instance find
		// this object.
		if(!instance){
			instance = this;
		}
		StartCoroutine(GetValuesCoroutine(d));
	}
	
	//Gets database values
	IEnumerator GetDatabaseValues(){
		GetLatestValuesFromDatabase();
		yield return new WaitForSeconds(0.1f);
	}
	
	//Coroutine to get values from the web
	IEnumerator GetValuesCoroutine(string d){
		// The database load runs first because GetValues reads myCities and unlockedCityID; each
		// yield waits for its coroutine to finish.
		yield return StartCoroutine(GetDatabaseValues());
		yield return StartCoroutine(GetValues(d));
	
		// Keeping this object alive lets scripts in CitiesMap reach it through instance.
		DontDestroyOnLoad (this);
		Application.LoadLevel("CitiesMap");	
	}
	
	//Gets values from the web
	IEnumerator GetValues(string data){
		// Comma fields: 0 name, 1 team, 2 total score, 3 rank, 5 language, 6 to 13 eight high
		// scores, 14 tournament, 15 platform, 16 link; field 4 is not read.
		string[] splittedData = data.Split(',');
		
		userName = splittedData[0];
		teamID = int.Parse(splittedData[1]);
		totalTournamentScore = int.Parse(splittedData[2]);
		rank = int.Parse(splittedData[3]);
		languageID = int.Parse(splittedData[5]);
		tournamentID = int.Parse(splittedData[14]);
		
		chosenPlatform = int.Parse(splittedData[15]);
		chosenLink = splittedData[16];
		
		
		for(int i=0;i<8;i++){
			// Field 6 is stored as match 1's high score, and so on up to field 13 for match 8.
			MyQueries.instance.UpdateHighScore(tournamentID,(i+1),int.Parse(splittedData[i+6]));
		}
		
		MyQueries.instance.UpdateTotalTournamentScore(tournamentID,totalTournamentScore);
		
		// Rebuilds the city name in the language just parsed.
		if(languageID == 1){
			unlockedCityName = myCities[unlockedCityID-1].cityName;
		}
		else{
			unlockedCityName = ArabicFixer.Fix(myCities[unlockedCityID-1].cityNameAr,false,false);
		}
		
	
		yield return new WaitForSeconds(0.1f);
	}
	
	
	
	//Gets the unlocked level
	int GetUnlockedLevel(int tournID){
		int unlockedLevel=1;
		// Returns the 1-based position of the first match whose high score is below its required
		// score. High scores {500,200} against required {300,300} give 2. If every match is met it
		// returns the match count, and an empty list gives 1.
		for(int i=0;i<myMatches.Count;i++){
			if(myMatches[i].highScore < myMatches[i].requiredScore){
				unlockedLevel = i+1;
				return unlockedLevel;
			}
			else{
				unlockedLevel = myMatches.Count;
			}
		}
		return unlockedLevel;
	}
	
	//Gets the users rank
	public void SetRank(string r){
		// int.Parse throws FormatException on a non-numeric string.
		rank = int.Parse(r);
	}
	
	//Returns the tournament Name
	public string GetTournamentName(){
		return currentTournamentName;	
	}
	
	//Returns the current City Name
	public string GetCurrentCityName(){
		return unlockedCityName;
	}
	
	//Returns the required High Score
	public int GetRequiredScore(){
		return requiredScore;	
	}

	//Returns the tournament High Score
	public int GetHighScore(){
		return highScore;
	}

	//Returns the tournament total score
	public int GetTournamentTotalScore(){
		return totalTournamentScore;
	}
	
	//Returns the current city by ID
	public int GetSelectedCityID(){
		return selectedCityID;
	}
	
	//Returns the city by name 
	public string GetSelectedCityName(){
		return selectedCityName;
	}

}
