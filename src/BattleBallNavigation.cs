using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the memory game's five matches: starts the first one, colours each match's dot and sets
/// up the next match. GeneratingPlayer opens the end popup itself after the fifth.
/// </summary>
public class BattleBallNavigation : MonoBehaviour {

	public static BattleBallNavigation instance;

	// One dot per match.
	public Image[] dotsArray;

	// The inspector's timer, which every match starts from.
	private int startSeconds;
	private int startMilliseconds;
	private string startTimerText;

	void Awake(){
		instance = this;
	}

	void Start(){
		GeneratingPlayer game = GeneratingPlayer.instance;

		startSeconds = game.seconds;
		startMilliseconds = game.milliseconds;
		startTimerText = game.timerLabel.text;

		ResetDots();

		game.gameCounter = 1;
		game.GeneratePlayers();
	}

	public void GreenDots(){
		dotsArray[GeneratingPlayer.instance.gameCounter-1].color = new Color32(0, 162, 4, 255);
	}

	public void RedDots(){
		dotsArray[GeneratingPlayer.instance.gameCounter-1].color = new Color32(240, 0, 0, 255);
	}

	public void NextMatch(){
		GeneratingPlayer game = GeneratingPlayer.instance;

		// The old grid goes; GeneratePlayers builds a new one.
		foreach(GameObject cell in game.playerObjects){
			Destroy(cell);
		}

		game.buttonClickCounter = 0;
		game.seconds = startSeconds;
		game.milliseconds = startMilliseconds;
		game.timerLabel.text = startTimerText;

		game.gameCounter++;
		game.GeneratePlayers();
	}

	void ResetDots(){
		for(int a = 0; a < dotsArray.Length; a++){
			// White at alpha 51/255 until the match is played.
			dotsArray[a].color = new Color32(255, 255, 255, 51);
		}
	}
}
