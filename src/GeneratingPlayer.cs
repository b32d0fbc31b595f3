/*
 * Runs rounds of a memory game on a grid of button cells. GeneratePlayers sizes the grid from the
 * selected city ID and marks NumberOfPlayers cells, no two sharing an edge. HidingObject shows
 * those targets for a few seconds, hides them, enables the buttons and starts the countdown. Each
 * click goes to BattleBall, which records hits in item; the round ends when the clicks reach
 * NumberOfPlayers or the timer runs out. EndOfMatch then reveals the board, scores from the
 * remaining time and moves to the next match or the end popup. Child 0's name, "Player" or
 * "DefenderMissed", marks whether a cell is a target.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;


public class GeneratingPlayer: MonoBehaviour {

	/// <summary>
	/// Set by the first instance in Awake; later instances leave it unchanged.
	/// </summary>
	public static GeneratingPlayer instance;
	
	public GameObject player;	
	public GameObject gameCanvasParent;
	public GameObject popupPanel;
	public GameObject gridParent;
	
	public Text timerLabel;
	public Text score_Label;
	public Text NumberOfPlayersText;
	
	public int seconds;
	public int milliseconds;
	public int gameCounter;
	public int buttonClickCounter;
	public int score;
	public int totalScore;
	public int NumberOfPlayers;
	public int levelRows;
	public int levelColumns;
	public int NumberOfPlayersLeft;
	
	/// <summary>
	/// Indexed [row, column]; holds the same cells as playerObjectsList, which is filled in
	/// row-major order.
	/// </summary>
	public GameObject[,] playerObjects;

	public AudioClip winningAudio;
	public AudioClip winningAudio2;
	public AudioClip losingAudio;
	
	private bool isWinning;	
	private bool isEnabled;
	
	public Sprite[] playersImages;
	public GameObject canvasAudioSource;
	public GameObject extraPointsImage;
	/// <summary>
	/// Clicked cells that held a target; its count decides the win and the score.
	/// </summary>
	private List<GameObject> item = new List<GameObject>();
	private List<GameObject> playerObjectsList = new List<GameObject>();
	
	void Awake(){
		// WaitForSeconds runs on scaled time, so a timeScale of zero would stall every coroutine
		// here.
		Time.timeScale = 1.0f;		
		
		if (!instance)
		{
			instance = this;
			
		}
	}
	
	public void GeneratePlayers(){
		// Example: city 2 gives a 5 by 5 grid; city 5 gives 6 rows by 8 columns, because rows stop
		// growing at 6.
		levelColumns = RTS_GameManager.instance.GetSelectedCityID() + 3;
		if(RTS_GameManager.instance.GetSelectedCityID() < 4){
			levelRows = RTS_GameManager.instance.GetSelectedCityID() + 3;
		}
		else{
			levelRows = 6;
		}
		
		playerObjectsList = new List<GameObject> ();
		
		// Odd city IDs place the grid at the origin; even ones shift it to x 24.12, with y -23.9
		// only below city 4.
		if (RTS_GameManager.instance.GetSelectedCityID() % 2 != 0) {
			gridParent.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
		}
		
		if (RTS_GameManager.instance.GetSelectedCityID() < 4) {
			if (RTS_GameManager.instance.GetSelectedCityID() % 2 == 0) {
				gridParent.GetComponent<RectTransform>().localPosition = new Vector2(24.12f, -23.9f);
			}
		} else if (RTS_GameManager.instance.GetSelectedCityID() % 2 == 0) {
				gridParent.GetComponent<RectTransform>().localPosition = new Vector2(24.12f, 0);	
		}

		playerObjects = new GameObject[levelRows, levelColumns];

		for (int row = 0; row < levelRows; row++){
			for (int column = 0; column < levelColumns; column++){
				
				GameObject tempPlayer = Instantiate(player) as GameObject;

				// A fixed column count makes the layout wrap every levelColumns children, so the
				// row-major creation order matches the visual grid.
				gameCanvasParent.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
				gameCanvasParent.GetComponent<GridLayoutGroup>().constraintCount = levelColumns;
				
				
				tempPlayer.transform.SetParent(gameCanvasParent.transform);
				tempPlayer.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				
				tempPlayer.GetComponent<Cell>().row = row;
				tempPlayer.GetComponent<Cell>().column = column;
				
				// tempPlayer is declared inside the loop, so each listener captures its own cell.
				tempPlayer.GetComponent<Button>().onClick.AddListener(() => {
					BattleBall(tempPlayer);
				});
				
				playerObjects[row, column] = tempPlayer;				
				playerObjectsList.Add(playerObjects[row,column]);

			}			
			
		}
		
		// One fewer target than columns: a 5 by 5 grid gets 4.
		NumberOfPlayers = levelColumns - 1;
		NumberOfPlayersLeft = NumberOfPlayers;
		NumberOfPlayersText.text = NumberOfPlayersLeft.ToString();
		
		int[,] positions = new int[NumberOfPlayers,2];
		
		for(int i = 0; i < NumberOfPlayers; i++){
			
			for(int j=0; j<2; j++){
				
				// A -1 pair marks an unused slot; slots fill in order, so the first unused one
				// ends the scan.
				positions[i,j] = -1;
				
			}
		}
		
		
		// Each target is drawn at random and checked against every earlier slot. A clash with a
		// used cell or an edge neighbor redraws it and sets i to -1, so the loop's increment
		// restarts the scan at slot 0. Reaching an empty slot means the cell passed every earlier
		// one, so it is stored there.
		for(int k=1; k <= NumberOfPlayers; k++){
			int randomRow = UnityEngine.Random.Range(0, levelRows);
			int randomColumn = UnityEngine.Random.Range(0, levelColumns);
			
			for(int i = 0; i < NumberOfPlayers; i++){
				
				if(positions[i,0] == -1 && positions[i,1] == -1){
					positions[i,0] = randomRow;
					positions[i,1] = randomColumn;
					break;
					
				}
				else if(positions[i,0] == randomRow && positions[i,1] == randomColumn){
					randomRow = UnityEngine.Random.Range(0, levelRows);
					randomColumn = UnityEngine.Random.Range(0, levelColumns);
					
					i = -1;
				}
				else if(CheckForNeighbors(positions[i,0], positions[i,1], randomRow, randomColumn,levelRows-1, levelColumns-1)){
					randomRow = UnityEngine.Random.Range(0, levelRows);
					randomColumn = UnityEngine.Random.Range(0, levelColumns);
					
					i = -1;
					
				}
				
			}
			
			// HidingObject later looks for sprite 0 on child 0 to find and hide the targets.
			playerObjects[randomRow, randomColumn].transform.GetChild(0).GetComponent<Image>().sprite = playersImages[0];
			playerObjects[randomRow, randomColumn].transform.GetChild(0).name = "Player";			
			playerObjects[randomRow, randomColumn].transform.GetChild(0).gameObject.SetActive(true);
		}
		
		// Every non-target cell still named Image is renamed, so BattleBall and EndOfMatch can
		// tell targets by name alone.
		for (int col = 0; col < levelRows*levelColumns; col++) {
			if(playerObjectsList[col].transform.GetChild(0).gameObject.name == "Image"){
				playerObjectsList[col].transform.GetChild(0).gameObject.name="DefenderMissed";	
			}
		}

		// The buttons stay disabled while the targets are on show.
		isEnabled = false;
		Enabling_DisablingButtons();
		StartCoroutine("HidingObject");
		
	}

	/// <summary>
	/// Returns true when the current cell shares an edge with the previous one; diagonal and
	/// identical cells return false. The corner and edge branches check only in-grid neighbors:
	/// previous (0,0) matches (0,1) or (1,0), but not (1,1).
	/// </summary>
	private bool CheckForNeighbors(int previousPlayerRowIndex, int previousPlayerColumnIndex, int currentRowIndex, int currentColumnIndex, int maxRowIndex, int maxColumnIndex) {
		if(previousPlayerRowIndex == 0 && previousPlayerColumnIndex == 0) {
			if((currentRowIndex == 0 && currentColumnIndex == 1) || (currentRowIndex == 1 && currentColumnIndex == 0)) {
				return true;
			}
		}
		else if(previousPlayerRowIndex == 0 && previousPlayerColumnIndex == maxColumnIndex) {
			if((currentRowIndex == 0 && currentColumnIndex == maxColumnIndex - 1) || (currentRowIndex == 1 && currentColumnIndex == maxColumnIndex)) {
				return true;
			}
		}
		else if(previousPlayerRowIndex == maxRowIndex && previousPlayerColumnIndex == 0) {
			if((currentRowIndex == maxRowIndex - 1 && currentColumnIndex == 0) || (currentRowIndex == maxRowIndex && currentColumnIndex == 1)) {
				return true;
			}
		}
		else if(previousPlayerRowIndex == maxRowIndex && previousPlayerColumnIndex == maxColumnIndex) {
			if((currentRowIndex == maxRowIndex && currentColumnIndex == maxColumnIndex - 1) || (currentRowIndex == maxRowIndex - 1 && currentColumnIndex == maxColumnIndex)) {
				return true;
			}
		}
		else if(previousPlayerRowIndex == 0 && previousPlayerColumnIndex != 0 && previousPlayerColumnIndex != maxColumnIndex) {
			if((currentRowIndex == 0 && (currentColumnIndex == previousPlayerColumnIndex - 1 || currentColumnIndex == previousPlayerColumnIndex + 1)) || 
				(currentRowIndex == 1 && currentColumnIndex == previousPlayerColumnIndex)) {
				return true;
			}
		}
		else if(previousPlayerRowIndex == maxRowIndex && previousPlayerColumnIndex != 0 && previousPlayerColumnIndex != maxColumnIndex) {
			if((currentRowIndex == maxRowIndex && (currentColumnIndex == previousPlayerColumnIndex - 1 || currentColumnIndex == previousPlayerColumnIndex + 1)) || 
				(currentRowIndex == maxRowIndex - 1 && currentColumnIndex == previousPlayerColumnIndex)) {
				return true;
			}
		}
		else if(previousPlayerColumnIndex == 0 && previousPlayerRowIndex != 0 && previousPlayerRowIndex != maxRowIndex) {
			if((currentColumnIndex == 0 && (currentRowIndex == previousPlayerRowIndex - 1 || currentRowIndex == previousPlayerRowIndex + 1)) || 
				(currentColumnIndex == 1 && currentRowIndex == previousPlayerRowIndex)) {
				return true;
			}
		}
		else if(previousPlayerColumnIndex == maxColumnIndex && previousPlayerRowIndex != 0 && previousPlayerRowIndex != maxRowIndex) {
			if((currentColumnIndex == maxColumnIndex && (currentRowIndex == previousPlayerRowIndex - 1 || currentRowIndex == previousPlayerRowIndex + 1)) || 
				(currentColumnIndex == maxColumnIndex - 1 && currentRowIndex == previousPlayerRowIndex)) {
				return true;
			}
		}
		else if(currentRowIndex == previousPlayerRowIndex - 1 && currentColumnIndex == previousPlayerColumnIndex ||
				currentRowIndex == previousPlayerRowIndex && currentColumnIndex == previousPlayerColumnIndex - 1 || 
				currentRowIndex == previousPlayerRowIndex && currentColumnIndex == previousPlayerColumnIndex + 1 ||
				currentRowIndex == previousPlayerRowIndex + 1 && currentColumnIndex == previousPlayerColumnIndex) {
			return true;
		}
		
		return false;
	}

	private IEnumerator HidingObject(){ 

		// Show time grows with the city: 2 s below city 5, 4 s for cities 5 and 6, otherwise 6 s.
		if(RTS_GameManager.instance.GetSelectedCityID() < 5){
			yield return new WaitForSeconds(2.0f);
		}
		else if(RTS_GameManager.instance.GetSelectedCityID() == 5 || RTS_GameManager.instance.GetSelectedCityID() == 6){
			yield return new WaitForSeconds(4.0f);
		}
		else {
			yield return new WaitForSeconds(6.0f);
		}
			
		for(int row=0; row < levelRows; row++){
			for(int column=0; column < levelColumns; column++){
				 // At this point only targets carry sprite 0, so this hides exactly the placed
				 // targets.
				 if(playerObjects[row, column].transform.GetChild(0).GetComponent<Image>().sprite == playersImages[0]){
					 
					 playerObjects[row, column].transform.GetChild(0).gameObject.SetActive(false);
				 }
			}
		}
		
		isEnabled = true;
		
		Enabling_DisablingButtons();
		StartCoroutine("StartSeconds");
	}//func ends
	
	/// <summary>
	/// seconds drops right after the millisecond loop starts, so with seconds 10 and milliseconds
	/// 100 the first label reads 9:99. When seconds is already 0, no new millisecond loop starts.
	/// </summary>
	private IEnumerator StartSeconds(){
		if(seconds != 0){
			StartCoroutine("StartMilliseconds");
		}
		seconds--;
		yield return new WaitForSeconds(1.0f);
		

	}
	
	/// <summary>
	/// Restarts itself every 0.01 s; when milliseconds reaches 0 it refills to 100 and starts
	/// StartSeconds to take the next second.
	/// </summary>
	private IEnumerator StartMilliseconds(){
		milliseconds--;
		
		yield return new WaitForSeconds(0.01f);
		
		if(milliseconds == 0){
			milliseconds = 100;
			StartCoroutine("StartSeconds");
		}
		else{
			// The label is not padded, so 3 seconds and 5 milliseconds show as 3:5.
			timerLabel.text = seconds + ":" + milliseconds;
			StartCoroutine("StartMilliseconds");
		}
		
		// The tick started just above has already counted down, so this fires when the last
		// second reaches 0:0.
		if(seconds == 0 && milliseconds == 0){
			StopCoroutine("StartSeconds");
			StopCoroutine("StartMilliseconds");
			timerLabel.text = "0:0";			
			isEnabled = false;
			Enabling_DisablingButtons();
			isWinning = false;
			StartCoroutine("EndOfMatch");
		}
		
	}
	
	private void BattleBall(GameObject gamePlayer){
		canvasAudioSource.GetComponent<AudioSource>().Play();
		
		// Sprite 2 marks a clicked cell; EndOfMatch later recolors the clicked cells that weren't
		// targets.
		gamePlayer.transform.GetChild(0).GetComponent<Image>().sprite = playersImages[2];
		
		buttonClickCounter++;
		gamePlayer.transform.GetChild(0).gameObject.SetActive(true);
		
		// Disabling this button stops the same cell from counting twice.
		gamePlayer.GetComponent<Button>().enabled = false;
		NumberOfPlayersLeft--;
		NumberOfPlayersText.text = NumberOfPlayersLeft.ToString();
		
		if(gamePlayer.transform.GetChild(0).gameObject.name == "Player"){
			item.Add(gamePlayer);
		}
		
		// The round ends once the clicks equal NumberOfPlayers. Hitting at least half the targets,
		// by integer division, wins: with 5 targets 2 hits win and 1 loses. StopAllCoroutines also
		// halts the countdown.
		if(buttonClickCounter == NumberOfPlayers && item.Count <= NumberOfPlayers && item.Count >= NumberOfPlayers/2){ 
			StopAllCoroutines();
			isEnabled = false;
			Enabling_DisablingButtons();
			isWinning = true;
			StartCoroutine("EndOfMatch");
		}
		else if(buttonClickCounter == NumberOfPlayers && item.Count < NumberOfPlayers/2){
			StopAllCoroutines();
			isEnabled = false;
			Enabling_DisablingButtons();
			isWinning = false;
			StartCoroutine("EndOfMatch");
			}

	}
	
	private void PlayOneShotAudio(AudioClip sound) {
		audio.PlayOneShot(sound);
	}
	
	private void Enabling_DisablingButtons(){
		// FindGameObjectsWithTag returns only active objects, so inactive buttons keep their
		// current state.
		GameObject[] buttons=GameObject.FindGameObjectsWithTag("Button");
		foreach(GameObject btn in buttons){
			if(isEnabled){
				btn.GetComponent<Button>().enabled = true;
			}
			else{
				btn.GetComponent<Button>().enabled = false;
			}
		}
	}
	
	private IEnumerator EndOfMatch(){  
		// Order matters here. Hits move from sprite 2 to sprite 3 first, so the later sprite-2
		// pass catches only wrong clicks and gives them sprite 1. Targets that were never found
		// get sprite 0 back.
		for(int i=0;i<item.Count;i++){
			item[i].transform.GetChild(0).gameObject.SetActive(true);
			item[i].transform.GetChild(0).GetComponent<Image>().sprite=playersImages[3];
		}

		for(int i=0;i<playerObjectsList.Count;i++){
			if(playerObjectsList[i].transform.GetChild(0).gameObject.name == "Player" && !item.Contains(playerObjectsList[i])){
				playerObjectsList[i].transform.GetChild(0).gameObject.SetActive(true);
				playerObjectsList[i].transform.GetChild(0).GetComponent<Image>().sprite=playersImages[0];

			}
		}

		for(int i=0;i<playerObjectsList.Count;i++){
			if(playerObjectsList[i].transform.GetChild(0).GetComponent<Image>().sprite == playersImages[2]){
				playerObjectsList[i].transform.GetChild(0).gameObject.SetActive(true);
				playerObjectsList[i].transform.GetChild(0).GetComponent<Image>().sprite=playersImages[1];
			}
		}	

		yield return new WaitForSeconds(1.0f);

		popupPanel.SetActive(true);
		
		if(isWinning){
			BattleBallNavigation.instance.GreenDots();
			
			popupPanel.transform.FindChild("English Text").GetComponent<Text>().text = "GOAL!!!";
			popupPanel.transform.FindChild("Arabic Text").GetComponent<Text>().text = ArabicFixer.Fix("هدف!!!", false, false);

			// The score uses the remaining seconds and milliseconds. For example, city 3 with 6
			// seconds and 42 ms gives 130*6+42+1 = 823 when all targets were found, or 5*6+42+1 =
			// 73 when only some were.
			if(RTS_GameManager.instance.GetSelectedCityID() <= 5){
				if(seconds >= 4){
					PlayOneShotAudio(winningAudio2);
					
					if(item.Count == NumberOfPlayers){
						extraPointsImage.SetActive(true);
						score = 130 * seconds + milliseconds + 1;
					}
					else{
					    extraPointsImage.SetActive(false);
						score = 5 * seconds + milliseconds + 1;
					}
				}
				else{
					PlayOneShotAudio(winningAudio);
					
					if(item.Count == NumberOfPlayers){
						score = 100 * seconds + milliseconds + 1;
					}
					else{
						score = 5 * seconds + milliseconds + 1;
					}
					extraPointsImage.SetActive(false);
				}
			}
			else{
				// Above city 5 the bonus threshold is 5 seconds, and partial finds earn 40 or 30
				// per second instead of 5.
				if(seconds >= 5){
					PlayOneShotAudio(winningAudio2);
					
					if(item.Count == NumberOfPlayers){
						extraPointsImage.SetActive(true);
						score = 130 * seconds + milliseconds + 1;
					}
					else{
					    extraPointsImage.SetActive(false);
						score = 40 * seconds + milliseconds + 1;
					}
				}
				else{
					PlayOneShotAudio(winningAudio);
					
					if(item.Count == NumberOfPlayers){
						score = 100 * seconds + milliseconds + 1;
					}
					else{
						score = 30 * seconds + milliseconds + 1;
					}
					extraPointsImage.SetActive(false);
				}
			}
			
			popupPanel.transform.FindChild("+1").GetComponent<Text>().text = "+"+score;
			// totalScore adds up across matches and is the value the end popup receives.
			totalScore = totalScore + score;
			score_Label.text = totalScore.ToString();
			
			yield return new WaitForSeconds(3.0f);
		}
		else if(!isWinning){
			BattleBallNavigation.instance.RedDots();
			
			score_Label.text = totalScore.ToString();
			extraPointsImage.SetActive(false);
			PlayOneShotAudio(losingAudio);
			
			score = 0;
			popupPanel.transform.FindChild("English Text").GetComponent<Text>().text = "YOU MISSED!";
			popupPanel.transform.FindChild("Arabic Text").GetComponent<Text>().text = ArabicFixer.Fix("ضيعت الهدف !", false, false);
			popupPanel.transform.FindChild("+1").GetComponent<Text>().text = string.Empty;
			
			yield return new WaitForSeconds(2.0f);
		}
		// Hides every marker so the board is blank before the next match.
		for(int i = 0; i < playerObjectsList.Count; i++){
			playerObjectsList[i].transform.GetChild(0).gameObject.SetActive(false);
		}
		
		item.Clear();
		popupPanel.SetActive(false);
		

		// Below 5 games play continues to the next match; at exactly 5 the end popup opens with
		// the total.
		if(instance.gameCounter < 5){
			BattleBallNavigation.instance.NextMatch();
		}
		else if(instance.gameCounter == 5){
			StopAllCoroutines();			
			CommonUI.instance.OpenEndPopup(totalScore);
		}
		
	}

}//class
