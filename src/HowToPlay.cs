/*
 * Sets up the how-to-play screen at start from the shared game manager's tournament and language.
 * It picks the instruction sprite, text colour, alignment and font size for the tournament, then
 * fills the labels in English or Arabic. Arrays are indexed by tournamentID-1, so
 * RTS_GameManager.instance must already exist when Start runs.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour {

	//Attributes
	public GameObject instructionImage;
	public Sprite[] howToPlaySprites;
	public Text instructionText;
	public Text howToPlayText;
	public Text[] playNowText;
	public string[] howToPlayString_EN;
	public string[] howToPlayString_AR;
	public Color[] textColor;
	
	//Sets text and sprites
	void Start(){
		// Tournament 3 uses element 2, so each array needs an entry for the highest tournament ID
		// in use.
		instructionImage.GetComponent<Image>().sprite = howToPlaySprites[RTS_GameManager.instance.tournamentID-1];
		instructionText.color = textColor[RTS_GameManager.instance.tournamentID-1];
	
		//Alignment
		if(RTS_GameManager.instance.tournamentID == 1 || RTS_GameManager.instance.tournamentID == 2 || RTS_GameManager.instance.tournamentID == 6){
			instructionText.alignment = TextAnchor.MiddleCenter;	
		}
		else if(RTS_GameManager.instance.tournamentID == 3){
			instructionText.alignment = TextAnchor.MiddleLeft;	
		}
		else if(RTS_GameManager.instance.tournamentID == 4){
			// Tournament IDs not matched here keep the alignment the Text already has.
			instructionText.alignment = TextAnchor.LowerLeft;	
		}
		
		//Font size:
		if(RTS_GameManager.instance.tournamentID == 7){
			// Tournament 7 sets its own alignment here because none of the branches above covers
			// it.
			instructionText.alignment = TextAnchor.MiddleLeft;	
			instructionText.fontSize = 26;	
		}
		else{
			instructionText.fontSize = 32;	
		}
		
		// Language 1 is English and 2 is Arabic; any other value leaves every label unchanged.
		if(RTS_GameManager.instance.languageID == 1){
			// Only the first two playNowText entries are written, so the array needs at least two.
			for(int i=0;i<2;i++){
				playNowText[i].text="PLAY NOW";
				playNowText[i].fontSize = 25;
			}
			
			howToPlayText.text = "HOW TO PLAY";
			instructionText.text=howToPlayString_EN[RTS_GameManager.instance.tournamentID-1];
		}
		else if(RTS_GameManager.instance.languageID == 2){
			for(int i=0;i<2;i++){
				// ArabicFixer.Fix prepares the Arabic text for a Unity Text component.
				playNowText[i].text = ArabicFixer.Fix("خش معنا في اللعبة",false, false);
				playNowText[i].fontSize = 20;
			}
			// The Arabic title comes from CitiesMap.instance, which must exist when this runs.
			howToPlayText.text = ArabicFixer.Fix(CitiesMap.instance.howToPlayTitle_Str,false, false);
			instructionText.text = ArabicFixer.Fix(howToPlayString_AR[RTS_GameManager.instance.tournamentID-1],false, false);
		}
	}
}
