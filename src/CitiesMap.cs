/*
 * Runs the city-selection map scene. When the component is enabled it fades in the header, footer
 * and maps, then reads progress from RTS_GameManager to colour the cities already reached and lock
 * the rest. Cities 0 to 5 are shared by both teams. The last two slots come from cities 6–7 or 8–9
 * depending on teamID; UnlockMap handles these by calling UnlockMapPart2 as its final step.
 * Tapping a city stores the choice through AssignValues, then either shows the start panel and
 * loads the tournament scene after a delay, or shows the locked popup. Labels use uppercase
 * English when languageID is 1 and ArabicFixer-shaped text otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ArabicSupport;


public class CitiesMap : MonoBehaviour
{

    /// <summary>
    /// These two are assigned only on Android, in Awake. They hold the current activity of the
    /// Unity player, which HomeButton calls into.
    /// </summary>
    AndroidJavaClass javaClass;
    AndroidJavaObject javaObject;
    /// <summary>
    /// Only the first Awake to run claims the instance, so later copies leave it unchanged.
    /// </summary>
    public static CitiesMap instance;

    public Text howToPlayTitle_txt;
    public string howToPlayTitle_Str;

    public string Level_AR;
    /// <summary>
    /// Holds the text that goes before ([0]) and after ([1]) the city name in the locked-city
    /// message for languages other than 1.
    /// </summary>
    public string[] lock_AR;

    public Text rank_txt, score_txt, levelNumber_txt, cityName_txt, tournamentName_txt, startPanelLevelNumber_txt, startPanelCityName_txt, playingAgainText, backText;

    List<int> myScores = new List<int>();
    int tournamentID = 1;

    /// <summary>
    /// Indices 0–5 are the shared cities, 6–7 are team 1's last two cities and 8–9 are team 2's.
    /// Awake labels the first ten entries, so the list needs at least ten.
    /// </summary>
    public List<GameObject> cities;
    public GameObject header, footer;

    public Color lockedCityColor;
    public GameObject lockedCityPopup, howToPlayImage, mapBackground;
    /// <summary>
    /// Index 0 holds the English message and index 1 the shaped one.
    /// </summary>
    public Text[] lockedPopupMessage;
    public GameObject howToPlayPanel, mapPanel, startPanel, startPanelBackgroundImage;


    string playAgainString;

    /// <summary>
    /// This array is indexed by languageID - 1, so language 1 uses [0] and language 2 uses [1].
    /// </summary>
    public GameObject[] unlockTheCityMessage;

    void Start()
    {
        // Physics.gravity is a global setting, so this stronger downward gravity stays in effect
        // for the scenes loaded after the map.
        Physics.gravity = new Vector3(0, -60, 0);

        if (Application.platform == RuntimePlatform.Android)
        {
            // Only these two exact resolutions keep unit scale. Any other Android screen, for
            // example 2560×1440, gets the stretched scale in the else branch.
            if ((Screen.width == 1280 && Screen.height == 720) || (Screen.width == 1920 && Screen.height == 1080))
            {
                mapBackground.transform.localScale = new Vector3(1, 1, 1);
                howToPlayImage.transform.localScale = new Vector3(1.1f, 1.1f, 1);
            }
            else
            {
                mapBackground.transform.localScale = new Vector3(1.1f, 1.2f, 1);
                howToPlayImage.transform.localScale = new Vector3(1.1f, 1.2f, 1);
            }
        }
    }

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Gets the Unity player's current Android activity through JNI. It is the object that
            // receives the finishActivity call.
            javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        if (!instance)
        {
            instance = this;
        }
        // CommonUI.HowToPlay sets this static flag before loading this scene, so arriving from the
        // game opens the how-to-play panel straight away.
        if (CommonUI.how_To_Play_Menu)
        {
            HowToPlay();
        }
        // Labels the first ten city objects through their "text" child. Language 1 uses the
        // uppercase English name; any other language uses the shaped name from cityNameAr.
        for (int i = 0; i < 10; i++)
        {
            if (RTS_GameManager.instance.languageID == 1)
            {
                cities[i].transform.FindChild("text").gameObject.GetComponent<Text>().text = cities[i].GetComponent<CityObject>().cityName.ToUpper();
            }
            else
            {
                cities[i].transform.FindChild("text").gameObject.GetComponent<Text>().text = ArabicFixer.Fix(cities[i].GetComponent<CityObject>().cityNameAr, false, false);
            }
        }
    }

    void OnEnable()
    {
        // Time.timeScale persists across scene loads, and CommonUI.PauseGame lowers it to 0.0001.
        // Without this reset, the waits in Init and the fades would barely advance.
        Time.timeScale = 1;
        StartCoroutine(Init());
    }

    void LateUpdate()
    {
        // The Escape key, which is the Android back button, returns from how-to-play to the map,
        // or exits from the map through HomeButton. It does nothing while the start panel or the
        // locked popup is showing.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (howToPlayPanel.activeSelf)
            {
                mapPanel.SetActive(true);
                howToPlayPanel.SetActive(false);
            }
            else if (mapPanel.activeSelf)
            {
                HomeButton();
            }
        }
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(AnimateCanvasGroupAlpha(header, 1));
        StartCoroutine(AnimateCanvasGroupAlpha(footer, 1));
        UnlockMap();

    }

    void UnlockMap()
    {
        // Refreshes the manager's cached progress before the score, rank and unlockedCityID are
        // read below.
        RTS_GameManager.instance.GetLatestValuesFromDatabase();
        tournamentName_txt.text = RTS_GameManager.instance.GetTournamentName();

        // While the tournament total is zero the rank is left blank rather than shown.
        if (RTS_GameManager.instance.totalTournamentScore == 0)
            rank_txt.text = string.Empty;
        else
            rank_txt.text = RTS_GameManager.instance.rank.ToString();
        score_txt.text = RTS_GameManager.instance.totalTournamentScore.ToString();

        if (RTS_GameManager.instance.languageID == 1)
        {
            levelNumber_txt.text = "level " + RTS_GameManager.instance.unlockedCityID.ToString() + "/8";
        }
        else
        {
            levelNumber_txt.text = RTS_GameManager.instance.unlockedCityID.ToString() + "/8 " + ArabicFixer.Fix(Level_AR, false, false);
        }
        cityName_txt.text = RTS_GameManager.instance.GetCurrentCityName();

        // The replay prompt appears only when the selected city is 8 and the end popup set
        // playCitiesAgain after a win there. If languageID is neither 1 nor 2, the previous
        // playAgainString is kept.
        if (RTS_GameManager.instance.GetSelectedCityID() == 8 && CommonUI.playCitiesAgain == true)
        {
            if (RTS_GameManager.instance.languageID == 1)
            {
                playAgainString = "play again in any city to enhance your score and rank in the tournament";
            }
            else if (RTS_GameManager.instance.languageID == 2)
            {
                playAgainString = "إلعب مرة ثانية في أي مدينة عشان تحسن نتيجتك وترتيبك في البطولة";
            }
            playingAgainText.text = ArabicFixer.Fix(playAgainString, false, false);
        }

        // teamMaps[0] is the shared map layer, and [1] and [2] are the two team layers chosen in
        // UnlockMapPart2.
        teamMaps[0].SetActive(true);

        StartCoroutine(AnimateCanvasGroupAlpha(teamMaps[0], 1));

        // This loop only ever sets isOpen to false. Cities that have been reached keep whatever
        // isOpen value they already had.
        int unlockedCityID = RTS_GameManager.instance.unlockedCityID;

        // Example with unlockedCityID 3: cities 0, 1 and 2 get the pink dot and white label. Paths
        // 0 and 1 turn white (i < 2), because path i leads on to city i+1. Cities 3–5 are closed.
        // City 5's path is never coloured or faded here; the team map's own path continues from
        // it.
        for (int i = 0; i < 6; i++)
        {
            if (i < unlockedCityID)
            {
                cities[i].transform.FindChild("dot").gameObject.GetComponent<Image>().color = new Color32(226, 0, 122, 255);
                cities[i].transform.FindChild("text").gameObject.GetComponent<Text>().color = Color.white;
                if (i < unlockedCityID - 1 && i != 5)
                {
                    cities[i].transform.FindChild("path").gameObject.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                cities[i].GetComponent<CityObject>().isOpen = false;
            }

            if (i < 5)
            {
                StartCoroutine(AnimateCanvasGroupAlpha(cities[i].transform.FindChild("path").gameObject, 2));
            }
        }
        UnlockMapPart2(unlockedCityID);
    }

    public List<GameObject> teamMaps = new List<GameObject>();
    GameObject map, closeMap;
    /// <summary>
    /// Both teamMaps[1] and teamMaps[2] are assigned, and map and closeMap are set only when teamID
    /// is 1 or 2.
    /// </summary>
    void UnlockMapPart2(int unlockedCityID)
    {
        if (RTS_GameManager.instance.teamID == 1)
        {
            map = teamMaps[1];
            closeMap = teamMaps[2];
        }
        else if (RTS_GameManager.instance.teamID == 2)
        {
            map = teamMaps[2];
            closeMap = teamMaps[1];
        }
        map.SetActive(true);
        closeMap.SetActive(false);
        StartCoroutine(AnimateCanvasGroupAlpha(map, 1));
        StartCoroutine(AnimateCanvasGroupAlpha(map.transform.FindChild("path").gameObject, 2));
        // The offset shifts the two team slots in the cities list. For team 1, slots 6 and 7 use
        // indices 6 and 7; for team 2 they use 8 and 9.
        int teamOffset = 0;
        if (RTS_GameManager.instance.teamID == 1)
        {
            teamOffset = 0;
        }
        else if (RTS_GameManager.instance.teamID == 2)
        {
            teamOffset = 2;
        }

        // Example for team 2 with unlockedCityID 8: the team map path turns white, and cities[8]
        // and cities[9] get the pink dot. Only cities[8]'s path turns white, since 7 < 7 is false.
        // The i < 7 check means only the path leaving slot 6 is faded.
        for (int i = 6; i < 8; i++)
        {
            if (i < unlockedCityID)
            {
                map.transform.FindChild("path").gameObject.GetComponent<Image>().color = Color.white;
                cities[i + teamOffset].transform.FindChild("dot").gameObject.GetComponent<Image>().color = new Color32(226, 0, 122, 255);
                cities[i + teamOffset].transform.FindChild("text").gameObject.GetComponent<Text>().color = Color.white;
                if (i < unlockedCityID - 1)
                {
                    cities[i + teamOffset].transform.FindChild("path").gameObject.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                cities[i + teamOffset].GetComponent<CityObject>().isOpen = false;
            }
            if (i < 7)
            {
                StartCoroutine(AnimateCanvasGroupAlpha(cities[i + teamOffset].transform.FindChild("path").gameObject, 2));
            }
        }
    }

    /// <summary>
    /// Fades the CanvasGroup alpha from 0 to 1. On each resume i grows by deltaTime / time, so i
    /// reaches 1 after about `time` seconds of accumulated deltaTime. Objects without a CanvasGroup
    /// are not changed, but the loop still runs to the end.
    /// </summary>
    IEnumerator AnimateCanvasGroupAlpha(GameObject obj, float time)
    {
        float start = 0.0f;
        float end = 1.0f;

        float i = 0.0f;
        float step = (1.0f / time);

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            if (obj.GetComponent<CanvasGroup>())
            {
                obj.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(start, end, i);
            }
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    /// <summary>
    /// The button must carry a CityObject. cityIndex supplies the "n/8" label shown on the start
    /// panel.
    /// </summary>
    public void CityButton(GameObject button)
    {
        CityObject cityObj = button.GetComponent<CityObject>();

        if (cityObj.isOpen)
        {
            startPanel.SetActive(true);
            mapPanel.SetActive(false);

            startPanelLevelNumber_txt.text = cityObj.cityIndex.ToString() + "/8";

            if (RTS_GameManager.instance.languageID == 1)
            {
                startPanelCityName_txt.text = cityObj.cityName.ToUpper();
            }
            else
            {
                startPanelCityName_txt.text = ArabicFixer.Fix(cityObj.cityNameAr, false, false);
            }
            // The coroutine is started by name, so it can also be stopped by name.
            StartCoroutine("LoadingLevel");
        }
        else
        {
            lockedCityPopup.SetActive(true);
            unlockTheCityMessage[RTS_GameManager.instance.languageID - 1].SetActive(true);
            if (RTS_GameManager.instance.languageID == 1)
            {
                lockedPopupMessage[0].text = "THE CITY OF " + cityObj.cityName.ToUpper() + " IS LOCKED";
                backText.text = "BACK";
            }
            else
            {
                lockedPopupMessage[1].text = ArabicFixer.Fix(lock_AR[0], false, false) + ArabicFixer.Fix(cityObj.cityNameAr, false, false) + ArabicFixer.Fix(lock_AR[1], false, false);

                backText.text = ArabicFixer.Fix("العودة", false, false);
            }
        }

        // The selection is stored even when the city is locked. For languages other than 1, the
        // shaped Arabic name is stored instead of the English one.
        if (RTS_GameManager.instance.languageID == 1)
        {
            RTS_GameManager.instance.AssignValues(cityObj.cityIndex, cityObj.cityName);
        }
        else
        {
            RTS_GameManager.instance.AssignValues(cityObj.cityIndex, ArabicFixer.Fix(cityObj.cityNameAr, false, false));
        }

    }

    IEnumerator LoadingLevel()
    {
        howToPlayPanel.SetActive(false);
        // Clearing the static flag stops the how-to-play panel from reopening on the next visit to
        // the map.
        CommonUI.how_To_Play_Menu = false;
        // The two-second wait keeps the start panel visible before the scene loads. The scene name
        // comes from the tournament ID, for example "Tournament_3".
        yield return new WaitForSeconds(2);
        Application.LoadLevel("Tournament_" + RTS_GameManager.instance.tournamentID.ToString());
    }

    IEnumerator LoadLevel(string name)
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(name);
    }

    public void HowToPlay()
    {
        mapPanel.SetActive(false);
        howToPlayPanel.SetActive(true);
        if (RTS_GameManager.instance.languageID == 1)
        {
            howToPlayTitle_txt.text = "HOW TO PLAY";
        }
        else
        {
            howToPlayTitle_txt.text = ArabicFixer.Fix(howToPlayTitle_Str, false, false);
        }
    }

    /// <summary>
    /// Plays the current unlocked city directly. It overwrites the button's CityObject with the
    /// manager's current city ID and name, then loads with no delay. For languages other than 1,
    /// the name is written into cityNameAr.
    /// </summary>
    public void PlayNowButton(GameObject button)
    {
        CityObject cityObj = button.GetComponent<CityObject>();
        cityObj.cityID = RTS_GameManager.instance.unlockedCityID;

        if (RTS_GameManager.instance.languageID == 1)
        {
            cityObj.cityName = RTS_GameManager.instance.GetCurrentCityName();
            RTS_GameManager.instance.AssignValues(cityObj.cityID, cityObj.cityName);
        }
        else
        {
            cityObj.cityNameAr = RTS_GameManager.instance.GetCurrentCityName();
            RTS_GameManager.instance.AssignValues(cityObj.cityID, cityObj.cityNameAr);
        }

        howToPlayPanel.SetActive(false);
        CommonUI.how_To_Play_Menu = false;
        string tournamentName = "Tournament_" + RTS_GameManager.instance.tournamentID.ToString();
        Application.LoadLevel(tournamentName);
    }





	/// <summary>
	/// On Android this also asks the host activity to run finishActivity. On other platforms it
	/// only hides the how-to-play panel.
	/// </summary>
	public void HomeButton()
	{
        howToPlayPanel.SetActive(false);
        CommonUI.how_To_Play_Menu = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            javaObject.Call("finishActivity");
        }
	}
}
