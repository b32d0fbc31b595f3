// CitiesMap: the map of the tournament's cities, its header and footer, and the start, how-to-play
// and locked-city panels, wired as the inspector would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Index t holds the game of Tournament_(t+1), matching the scene files: Penalty for
	/// Tournament_1, Football maze for Tournament_3. Only the English how-to-play strings use it.
	/// </summary>
	static readonly string[] GameNames = { "Penalty", "Free kick", "Football maze", "Flappy ball", "Angry fan", "Tiny goalie", "Catching ball", "Memory" };

	static void CitiesMap()
	{
		GameObject root = Build.UI("CitiesMap", null, typeof(Canvas));
		CitiesMap map = root.AddComponent<CitiesMap>();
		map.howToPlayTitle_Str = "طريقة اللعب";
		map.Level_AR = "مستوى";
		map.lock_AR = new[] { "مدينة ", " مقفولة" };
		map.lockedCityColor = Color.gray;

		GameObject header = map.header = Build.UI("Header", root, typeof(CanvasGroup));
		map.tournamentName_txt = Build.Label("tournamentName", header);
		map.score_txt = Build.Label("score", header);
		map.rank_txt = Build.Label("rank", header);
		Build.Btn("Home", header, map.HomeButton);

		GameObject footer = map.footer = Build.UI("Footer", root, typeof(CanvasGroup));
		map.levelNumber_txt = Build.Label("levelNumber", footer);
		map.cityName_txt = Build.Label("cityName", footer);
		map.playingAgainText = Build.Label("playingAgain", footer);
		Button playNow = Build.Btn("PlayNow", footer, null);
		// The listener is added after the button exists so the lambda can pass the button's own
		// object to PlayNowButton.
		playNow.onClick.AddListener(() => map.PlayNowButton(playNow.gameObject));
		playNow.gameObject.AddComponent<CityObject>();
		// This label is kept so it can go into the how-to-play panel's playNowText array further
		// down.
		Text playNowText = Build.Label("text", playNow.gameObject);
		Build.Btn("HowToPlay", footer, map.HowToPlay);

		GameObject panel = map.mapPanel = Build.UI("MapPanel", root);
		map.mapBackground = Build.Img("Background", panel).gameObject;
		map.teamMaps = new List<GameObject>();
		for (int m = 0; m < 3; m++)
		{
			// The first map is named Map, then Team1Map and Team2Map. Only the two team maps have
			// their path greyed to lockedCityColor.
			GameObject teamMap = Build.UI(m == 0 ? "Map" : "Team" + m + "Map", panel, typeof(CanvasGroup));
			Build.Img("path", teamMap).gameObject.AddComponent<CanvasGroup>();
			if (m > 0) teamMap.transform.Find("path").GetComponent<Image>().color = map.lockedCityColor;
			map.teamMaps.Add(teamMap);
		}
		// Six shared cities on the map, then the two of each team on its route.
		List<CityItem> team1 = MyQueries.instance.GetCities(1), team2 = MyQueries.instance.GetCities(2);
		map.cities = new List<GameObject>();
		// Ten cities are built. i 0–7 take team1 rows 0–7, and i 8–9 take team2 rows 6–7. The
		// first six go under Map, 6–7 under Team1Map and 8–9 under Team2Map. For example, i=9
		// takes team2[7] under Team2Map, so each team list needs at least eight rows.
		for (int i = 0; i < 10; i++)
		{
			CityItem row = i < 8 ? team1[i] : team2[i - 2];
			// The object is named from the row's cityIndex, not the loop position, so Find paths
			// must use "City" plus that index.
			GameObject city = Build.UI("City" + row.cityIndex, map.teamMaps[i < 6 ? 0 : i < 8 ? 1 : 2], typeof(Image), typeof(Button));
			CityObject cityObj = city.AddComponent<CityObject>();
			cityObj.cityID = row.cityID;
			cityObj.cityIndex = row.cityIndex;
			cityObj.cityName = row.cityName;
			cityObj.cityNameAr = row.cityNameAr;
			cityObj.teamID = row.teamID;
			// The lambda captures the loop-local city, so each button passes its own object.
			city.GetComponent<Button>().onClick.AddListener(() => map.CityButton(city));
			// The text, dot and path all start in the locked grey.
			Build.Label("text", city).color = map.lockedCityColor;
			Build.Img("dot", city).color = map.lockedCityColor;
			Build.Img("path", city, null).gameObject.AddComponent<CanvasGroup>();
			city.transform.Find("path").GetComponent<Image>().color = map.lockedCityColor;
			map.cities.Add(city);
		}

		// Off returns its argument, so the panel is built, switched off and stored in one line.
		GameObject start = map.startPanel = Build.Off(Build.UI("StartPanel", root));
		GameObject background = map.startPanelBackgroundImage = Build.Img("Background", start).gameObject;
		background.AddComponent<MenuBackground>();
		StartPanelBackgrounds backgrounds = background.AddComponent<StartPanelBackgrounds>();
		// Five backgrounds serve other tournaments. Each of the eight own tournaments gets eight
		// city backgrounds plus four sprites for levels 7 and 8.
		backgrounds.otherTournamentsBackgrounds = Build.Arts("start_other_", 5);
		backgrounds.myTournamentsBackgrounds = new StartPanelBackgrounds.TournamentsBackgrounds[8];
		for (int t = 0; t < 8; t++)
			backgrounds.myTournamentsBackgrounds[t] = new StartPanelBackgrounds.TournamentsBackgrounds
			{
				backgrounds = Build.Arts("start_" + (t + 1) + "_city", 8),
				level71 = Build.Art("start_" + (t + 1) + "_71"), level72 = Build.Art("start_" + (t + 1) + "_72"),
				level81 = Build.Art("start_" + (t + 1) + "_81"), level82 = Build.Art("start_" + (t + 1) + "_82")
			};
		map.startPanelLevelNumber_txt = Build.Label("levelNumber", start);
		map.startPanelCityName_txt = Build.Label("cityName", start);

		GameObject howTo = map.howToPlayPanel = Build.Off(Build.UI("HowToPlayPanel", root));
		HowToPlay help = howTo.AddComponent<HowToPlay>();
		// One image object is shared by the map's howToPlayImage and HowToPlay's instructionImage.
		map.howToPlayImage = help.instructionImage = Build.Img("instructionImage", howTo).gameObject;
		help.howToPlaySprites = Build.Arts("how_to_play_", 8);
		help.instructionText = Build.Label("instruction", howTo);
		// One Text serves both as HowToPlay's howToPlayText and the map's title text.
		help.howToPlayText = map.howToPlayTitle_txt = Build.Label("title", howTo);
		Button playNow2 = Build.Btn("PlayNow", howTo, null);
		playNow2.onClick.AddListener(() => map.PlayNowButton(playNow2.gameObject));
		playNow2.gameObject.AddComponent<CityObject>();
		// The footer's PlayNow label comes first and the how-to-play panel's second.
		help.playNowText = new[] { playNowText, Build.Label("text", playNow2.gameObject) };
		help.howToPlayString_EN = new string[8];
		help.howToPlayString_AR = new string[8];
		help.textColor = new Color[8];
		for (int t = 0; t < 8; t++)
		{
			help.howToPlayString_EN[t] = "How to play " + GameNames[t];
			// The Arabic strings use the tournament number where the English ones use the game
			// name.
			help.howToPlayString_AR[t] = "طريقة لعب " + (t + 1);
			help.textColor[t] = Color.white;
		}

		GameObject locked = map.lockedCityPopup = Build.Off(Build.UI("LockedPopup", root));
		GameObject en = Build.Off(Build.UI("EN", locked)), ar = Build.Off(Build.UI("AR", locked));
		// Index 0 is English and 1 Arabic, in both this array and lockedPopupMessage.
		map.unlockTheCityMessage = new[] { en, ar };
		map.lockedPopupMessage = new[] { Build.Label("message", en), Build.Label("message", ar) };
		// The hint exists only under the Arabic holder, and its text goes through
		// FixingArabicWords rather than the label's own text.
		Build.Label("hint", ar).gameObject.AddComponent<FixingArabicWords>().text = "كمل المدن اللي قبلها عشان تفتحها";
		// Back switches off the popup and both language holders, so whichever language was shown
		// is hidden again.
		Button back = Build.Btn("Back", locked, () => { locked.SetActive(false); en.SetActive(false); ar.SetActive(false); });
		map.backText = Build.Label("text", back.gameObject);
	}
}
