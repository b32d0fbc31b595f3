/*
 * Runs the in-game HUD and popups of a tournament scene: pause, quit and end popups, the audio
 * toggle, the score text and sharing. Two static flags survive scene loads for CitiesMap to read:
 * how_To_Play_Menu opens its how-to-play panel, and playCitiesAgain shows its replay prompt. At
 * the end of a city, OpenEndPopup compares the score with the required score and the stored high
 * score, and picks a title. Depending on the outcome it saves scores through MyQueries and sends a
 * comma-separated summary to the Android activity. UpdateBestScore then shows the popup with the
 * refreshed best score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;



public class CommonUI : MonoBehaviour
{
    AndroidJavaClass javaClass;
    AndroidJavaObject javaObject;
    public static CommonUI instance;

    public GameObject pausePopup, quitPopup, endPopup, gamePopup, penaltyPopup;
    public GameObject mute, music;
    public Image teamLogo, goToMapButton;
    public Text score_txt, cityName, level;
    public Text endOfCityTitle_EN, endOfCityTitle_AR;
    public Text score_endOfCity_txt, best_score_endOfCity_txt, requiredScore_endOfCity_txt;
    public Sprite realLogo, manULogo, goToMapButtonSprite, nextCityButtonSprite;
    /// <summary>
    /// The indices are 0 lost, 1 all cities completed, 2 first clear of a city, 3 high score not
    /// beaten, 4 new high score.
    /// </summary>
    public string[] endOfCityTitlesAR;

    public string Level_AR;

    #region Social Networks

    public string appID = "YOUR_FACEBOOK_APP_ID";
    public string name = "My New Score";
    /// <summary>
    /// The share text is built as caption + tournament total + caption_1 + lowercase tournament
    /// name + caption_2.
    /// </summary>
    public string caption = "I just got ";
    public string caption_1 = " as score in ";
    public string caption_2 = " game of the Road To The Stars app! Can you beat it?";
    /// <summary>
    /// This is the base of the tweet URL; TwitterShare appends ?text= and &amp;lang= to it.
    /// </summary>
    public string address = "http://twitter.com/intent/tweet";
    public string lang = "en";

    #endregion

    public static bool how_To_Play_Menu = false; //If the player opened HowToPlay from Title screen
    public static bool playCitiesAgain = false; //If the player has finished the last city and may replay the cities

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    void Start()
    {
        // An "Audio_" value of 1 means muted. A missing key reads as 0, so audio starts on by
        // default.
        if (PlayerPrefs.GetInt("Audio_") == 1)
        {
            AudioListener.volume = 0f;
            mute.SetActive(true);
            music.SetActive(false);
        }
        else
        {
            AudioListener.volume = 1;
            mute.SetActive(false);
            music.SetActive(true);
        }


        if (RTS_GameManager.instance.teamID == 1)
        {
            teamLogo.sprite = realLogo;
        }
        else if (RTS_GameManager.instance.teamID == 2)
        {
            teamLogo.sprite = manULogo;
        }

        score_txt.text = "0";
        cityName.text = RTS_GameManager.instance.GetSelectedCityName().ToString();

        if (RTS_GameManager.instance.languageID == 1)
        {
            level.text = "LEVEL " + RTS_GameManager.instance.GetSelectedCityID();
        }
        else
        {
            level.text = RTS_GameManager.instance.GetSelectedCityID().ToString() + " " + ArabicSupport.ArabicFixer.Fix(Level_AR, false, false);
        }

    }

    void LateUpdate()
    {
        // Handled only while gamePopup is active. The two quit checks must come before the plain
        // pause check, so that closing quit returns to whichever popup lies under it: pause or
        // end.
        if (Input.GetKeyUp(KeyCode.Escape) && gamePopup.activeSelf)
        {
            if (quitPopup.activeSelf == true && pausePopup.activeSelf == true)
            {
                quitPopup.SetActive(false);
                pausePopup.SetActive(true);
            }
            else if (quitPopup.activeSelf == true && endPopup.activeSelf == true)
            {
                quitPopup.SetActive(false);
                endPopup.SetActive(true);
            }
            else if (pausePopup.activeSelf == true)
            {
                ResumeGame();
            }
            else if (pausePopup.activeSelf == false && instance.endPopup.activeSelf == true)
            {
                LoadingCitiesMap();
            }
            else
            {
                PauseGame();
            }
        }
    }

    public void UpdatingScore(int newScore)
    {
        score_txt.text = newScore.ToString();
    }

    public void PauseGame()
    {
        // Scaled time runs ten thousand times slower rather than stopping, so timed waits and
        // physics nearly freeze.
        Time.timeScale = 0.0001f;
        pausePopup.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        pausePopup.SetActive(false);
    }

    public void LoadingCitiesMap()
    {
        Application.LoadLevel("CitiesMap");
    }

    public void HowToPlay()
    {
        how_To_Play_Menu = true;
        Application.LoadLevel("CitiesMap");
    }

    /// <summary>
    /// Reloads the same tournament scene, which replays the selected city.
    /// </summary>
    public void RematchGame()
    {
        endPopup.SetActive(false);
        pausePopup.SetActive(false);
        string levelName = "Tournament_" + RTS_GameManager.instance.tournamentID.ToString();
        Application.LoadLevel(levelName);
    }

    public void OpenEndPopup(int totalScore)
    {

        score_endOfCity_txt.text = totalScore.ToString();
        // The old high score is read before anything below writes, so every comparison uses the
        // score from before this round.
        int previousHighScore = MyQueries.instance.GetHighScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.GetSelectedCityID());
        requiredScore_endOfCity_txt.text = RTS_GameManager.instance.GetRequiredScore().ToString();
        Animator anim = endPopup.GetComponent<Animator>();
        anim.enabled = true;
        anim.Play("fadeAnim");
        endPopup.GetComponent<CanvasGroup>().alpha = 1;
        // On a loss the city high score can still rise, but the tournament total is not changed
        // and nothing is sent to the Android activity.
        if (totalScore < RTS_GameManager.instance.GetRequiredScore())
        {
            playCitiesAgain = false;
            endPopup.transform.FindChild("lose").gameObject.SetActive(true);
            //EN
            endOfCityTitle_EN.text = "You lost this city try to play again";
            //AR
            endOfCityTitle_AR.text = ArabicSupport.ArabicFixer.Fix(endOfCityTitlesAR[0], false, false);
            if (totalScore > previousHighScore)
            {
                MyQueries.instance.UpdateHighScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.GetSelectedCityID(), totalScore);
            }
        }
        else
        {
            endPopup.transform.FindChild("win").gameObject.SetActive(true);

            // Every win in city 8 adds to the total and is reported, whether or not the score
            // beats the previous best.
            if (RTS_GameManager.instance.GetSelectedCityID() == 8)
            {
                playCitiesAgain = true;
                goToMapButton.sprite = goToMapButtonSprite;
                //EN
                endOfCityTitle_EN.text = "You have completed all the cities with a score of";

                //AR
                endOfCityTitle_AR.text = ArabicSupport.ArabicFixer.Fix(endOfCityTitlesAR[1], false, false);
                UpdatingScores(totalScore);
                SendingInfoToNative();
            }
            else if (PlayerPrefs.HasKey("City_" + RTS_GameManager.instance.GetSelectedCityID() + "_Tournament_" + RTS_GameManager.instance.tournamentID.ToString()) == false)
            {
                PlayerPrefs.SetInt("City_" + RTS_GameManager.instance.GetSelectedCityID() + "_Tournament_" + RTS_GameManager.instance.tournamentID.ToString(), 1);
                PlayerPrefs.Save();
                goToMapButton.sprite = nextCityButtonSprite;
                //EN
                endOfCityTitle_EN.text = "City accomplished your total score is";
                //AR
                endOfCityTitle_AR.text = ArabicSupport.ArabicFixer.Fix(endOfCityTitlesAR[2], false, false);
                UpdatingScores(totalScore);
                SendingInfoToNative();
            }
            else
            {
                goToMapButton.sprite = goToMapButtonSprite;
                // A score equal to the previous best counts as a new high score. For example,
                // previous 500 and score 500 takes the else branch and updates.
                if (totalScore < previousHighScore)
                {
                    //EN
                    endOfCityTitle_EN.text = "You didn't break your current score";
                    //AR
                    endOfCityTitle_AR.text = ArabicSupport.ArabicFixer.Fix(endOfCityTitlesAR[3], false, false);
                }
                else
                {
                    //EN
                    endOfCityTitle_EN.text = "You have accomplished a new highscore";
                    //AR
                    endOfCityTitle_AR.text = ArabicSupport.ArabicFixer.Fix(endOfCityTitlesAR[4], false, false);

                    UpdatingScores(totalScore);
                    SendingInfoToNative();
                }
            }
        }
        // Runs last, so the best-score text is read after the writes above.
        StartCoroutine(UpdateBestScore());
    }

    /// <summary>
    /// Writes the city high score, then adds the whole round score to the cached tournament total
    /// and saves it. For example, a total of 1000 plus a 400 round becomes 1400.
    /// </summary>
    void UpdatingScores(int total_Score)
    {
        MyQueries.instance.UpdateHighScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.GetSelectedCityID(), total_Score);
        RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore += total_Score;
        MyQueries.instance.UpdateTotalTournamentScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore);
                            
    }

    /// <summary>
    /// Builds "total,city,best1,…,best8,tournamentID", for example "1400,3,500,…,2". The string
    /// indexes score[0] to score[7], so myCities needs at least eight cities. It is sent only on
    /// Android, through the activity's UpdateScore method.
    /// </summary>
    void SendingInfoToNative()
    {

        //GetSharingInformation
        int newScore = RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore;
        int city = RTS_GameManager.instance.GetSelectedCityID();
        List<int> score = new List<int>();
        for (int i = 0; i < RTS_GameManager.instance.myCities.Count; i++)
        {
            score.Add(MyQueries.instance.GetHighScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.myCities[i].cityIndex));
        }
        string scoresInfo = newScore + "," + city + "," + score[0] + "," + score[1] + "," + score[2] + "," + score[3] + "," + score[4] + "," + score[5] + "," + score[6] + "," + score[7] + "," + RTS_GameManager.instance.tournamentID;
        if (Application.platform == RuntimePlatform.Android)
        {
            javaObject.Call("UpdateScore", scoresInfo);
        }
    }

    /// <summary>
    /// Waits briefly, re-reads the stored high score, then shows the end popup with it.
    /// </summary>
    IEnumerator UpdateBestScore()
    {
        yield return new WaitForSeconds(0.2f);
        int bestScore = MyQueries.instance.GetHighScore(RTS_GameManager.instance.tournamentID, RTS_GameManager.instance.GetSelectedCityID());
        yield return new WaitForSeconds(0.2f);
        endPopup.SetActive(true);
        best_score_endOfCity_txt.text = bestScore.ToString();
    }

    bool isGameInterrupted;

    /// <summary>
    /// When the app goes to the background the flag is set and the game pauses at once, unless the
    /// end popup is showing. In that case the flag stays set, and a later call pauses once the
    /// popup is gone.
    /// </summary>
    void OnApplicationPause(bool isInterrupted)
    {
        if (!isGameInterrupted && isInterrupted)
        {
            isGameInterrupted = true;
        }

        if (isGameInterrupted && !endPopup.activeSelf)
        {
            PauseGame();
            isGameInterrupted = false;
        }
    }

    public void MusicButtonClicked()
    {
        // The state is decided by an exact volume of 1. The choice is saved so that Start restores
        // it in the next scene.
        if (AudioListener.volume == 1)
        {
            PlayerPrefs.SetInt("Audio_", 1);
            PlayerPrefs.Save();
            AudioListener.volume = 0f;
            mute.SetActive(true);
            music.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Audio_", 0);
            PlayerPrefs.Save();
            AudioListener.volume = 1;
            mute.SetActive(false);
            music.SetActive(true);
        }
    }

    int totalTournamentScore;

    public void FacebookShare()
    {
 		print ("FacebookShare : " + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore);

        // ReplaceSpace encodes only the spaces in the name and caption; the link and the other
        // parts are inserted as they are.
        Application.OpenURL("https://www.facebook.com/dialog/feed?" + "app_id=" + appID + "&link=" + RTS_GameManager.instance.chosenLink + "&name=" + ReplaceSpace(name) + "&caption=" + ReplaceSpace(caption + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore + caption_1 + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentNameEn.ToLower() + caption_2) + "&redirect_uri=https://facebook.com/");
    }

    string ReplaceSpace(string val)
    {
        return val.Replace(" ", "%20");
    }

    public void TwitterShare()
    {
		print ("TwitterShare : " + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore);
        Application.OpenURL(
                address + "?text=" + WWW.EscapeURL(caption + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentTotalScore + caption_1 + RTS_GameManager.instance.myTournaments[RTS_GameManager.instance.tournamentID - 1].tournamentNameEn.ToLower() + caption_2) +
                "&lang=" + WWW.EscapeURL(lang));
    }
}
