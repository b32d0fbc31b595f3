// The in-level canvas of CommonUI, shared by every tournament: the game panel with its score,
// city, level and timer, and the pause, quit, end and penalty popups, wired as the inspector would.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>Makes the root "Canvas" with CommonUI; returns its CommonUI.</summary>
	public static CommonUI LevelCanvas()
	{
		GameObject canvas = Build.UI("Canvas", null, typeof(Canvas));
		CommonUI ui = canvas.AddComponent<CommonUI>();
		ui.realLogo = Build.Art("logo_real");
		ui.manULogo = Build.Art("logo_manu");
		ui.goToMapButtonSprite = Build.Art("button_map");
		ui.nextCityButtonSprite = Build.Art("button_next_city");
		ui.Level_AR = "مستوى";
		ui.endOfCityTitlesAR = new[] { "خسرت المدينة دي حاول تاني", "خلصت كل المدن بنتيجة", "كسبت المدينة ونتيجتك", "ماكسرتش نتيجتك", "حققت نتيجة جديدة" };

		GameObject game = ui.gamePopup = Build.UI("GamePanel", canvas);
		ui.teamLogo = Build.Img("teamLogo", game);
		ui.score_txt = Build.Label("score", game);
		ui.cityName = Build.Label("cityName", game);
		ui.level = Build.Label("level", game);
		Build.Label("timer", game);
		Build.Btn("Pause", game, ui.PauseGame);
		GameObject music = Build.UI("MusicButton", game);
		ui.music = Build.Btn("music", music, ui.MusicButtonClicked).gameObject;
		ui.mute = Build.Btn("mute", music, ui.MusicButtonClicked).gameObject;

		GameObject pause = ui.pausePopup = Build.Off(Build.UI("PausePopup", canvas));
		Build.Btn("Resume", pause, ui.ResumeGame);
		Build.Btn("Rematch", pause, ui.RematchGame);
		Build.Btn("Map", pause, ui.LoadingCitiesMap);
		Build.Btn("HowToPlay", pause, ui.HowToPlay);

		GameObject end = ui.endPopup = Build.Off(Build.UI("EndPopup", canvas, typeof(Animator), typeof(CanvasGroup)));
		end.GetComponent<Animator>().enabled = false;
		end.GetComponent<CanvasGroup>().alpha = 0;
		Build.Off(Build.UI("lose", end));
		Build.Off(Build.UI("win", end));
		ui.endOfCityTitle_EN = Build.Label("title_EN", end);
		ui.endOfCityTitle_AR = Build.Label("title_AR", end);
		ui.score_endOfCity_txt = Build.Label("score", end);
		ui.best_score_endOfCity_txt = Build.Label("best", end);
		ui.requiredScore_endOfCity_txt = Build.Label("required", end);
		Build.Btn("Rematch", end, ui.RematchGame);
		ui.goToMapButton = Build.Btn("Map", end, ui.LoadingCitiesMap).GetComponent<Image>();
		Build.Btn("Facebook", end, ui.FacebookShare);
		Build.Btn("Twitter", end, ui.TwitterShare);

		// The quit buttons open the quit popup over the pause or end popup; "No" closes it.
		GameObject quit = ui.quitPopup = Build.Off(Build.UI("QuitPopup", canvas));
		Build.Btn("Quit", pause, () => quit.SetActive(true));
		Build.Btn("Quit", end, () => quit.SetActive(true));
		Build.Btn("Yes", quit, ui.LoadingCitiesMap);
		Build.Btn("No", quit, () => quit.SetActive(false));

		ui.penaltyPopup = Build.Off(Build.UI("PenaltyPopup", canvas));
		return ui;
	}

	/// <summary>The level's background image, chosen by GameBackgrounds for the city and team.</summary>
	static GameObject GameBackground(string game)
	{
		GameObject background = Build.UI("Background", null, typeof(Image), typeof(GameBackgrounds));
		GameBackgrounds backgrounds = background.GetComponent<GameBackgrounds>();
		backgrounds.myBackgrounds.AddRange(Build.Arts(game + "_background", 6));
		backgrounds.level71 = Build.Art(game + "_background7_real");
		backgrounds.level72 = Build.Art(game + "_background7_manu");
		backgrounds.level81 = Build.Art(game + "_background8_real");
		backgrounds.level82 = Build.Art(game + "_background8_manu");
		return background;
	}
}
