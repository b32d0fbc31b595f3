// Tournament_1: Penalty.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament1()
	{
		// The city's background and its crowd, behind the canvas.
		GameObject background = GameBackground("penalty");
		CrowdImage crowds = background.AddComponent<CrowdImage>();
		crowds.myCrowds.AddRange(Build.Arts("crowd", 6));
		crowds.level71 = Build.Art("crowd7_real");
		crowds.level72 = Build.Art("crowd7_manu");
		crowds.level81 = Build.Art("crowd8_real");
		crowds.level82 = Build.Art("crowd8_manu");
		Build.Img("Crowd", background).gameObject.tag = "Crowd";

		// The navigation's panels are taken from the shared level canvas, whose popups are created
		// inactive except the game panel.
		CommonUI ui = LevelCanvas();
		PenaltyNavigation nav = Build.Obj("Penalty", null, typeof(PenaltyNavigation)).GetComponent<PenaltyNavigation>();
		nav.gamePanel = ui.gamePopup;
		nav.quitPanel = ui.quitPopup;
		nav.pausePanel = ui.pausePopup;
		nav.popUpPanel = ui.penaltyPopup;
		nav.Background = background;
		// LevelCanvas keeps no reference to the timer label, so it is found by its name under the
		// game panel.
		nav.timerLabel = ui.gamePopup.transform.Find("timer").GetComponent<Text>();
		nav.popUpImage = Build.Img("image", ui.penaltyPopup).gameObject;
		nav.popupText_EN = Build.Label("title_EN", ui.penaltyPopup);
		nav.popupText_AR = Build.Label("title_AR", ui.penaltyPopup);
		nav.popUpBallImages = new[] { Build.Art("popup_goal"), Build.Art("popup_saved"), Build.Art("popup_missed") };
		nav.myBallImages = Build.Arts("ball", 8);
		nav.ballLevel71 = Build.Art("ball7_real");
		nav.ballLevel72 = Build.Art("ball7_manu");
		// No value exceeds the nine targets built below.
		nav.numberOfTargets = new[] { 7, 7, 7, 7, 9, 9, 9, 9 };
		nav.errorSoundObject = Sound("ErrorSound", "sound_error");
		nav.rightAnswerSoundObject = Sound("GoalSound", "sound_goal");

		// Nine targets in the goal, each a button showing the ball, the gloves or nothing.
		GameObject targets = Build.UI("Targets", ui.gamePopup);
		nav.targetsArray = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// Each target starts off, with its ball and gloves images hidden. The listener
			// captures the loop-local target so Shoot gets the one clicked.
			GameObject target = nav.targetsArray[i] = Build.Off(Build.Btn("Target" + (i + 1), targets, null).gameObject);
			target.GetComponent<Button>().onClick.AddListener(() => nav.Shoot(target));
			Build.Off(Build.Img("Ball", target).gameObject);
			Build.Off(Build.Img("Gloves", target, Build.Art("gloves")).gameObject);
		}

		// One dot a round.
		GameObject dots = Build.UI("Dots", ui.gamePopup);
		// Five dots, one per round, under the game panel.
		nav.DotsArray = new GameObject[5];
		for (int i = 0; i < 5; i++) nav.DotsArray[i] = Build.Img("Dot" + (i + 1), dots).gameObject;
	}

	/// <summary>A sound prefab that plays on awake and goes away.</summary>
	static GameObject Sound(string name, string clip)
	{
		GameObject sound = Build.Obj(name, null, typeof(AudioSource), typeof(SelfDestroy));
		// destroyTime of 2 is handed to SelfDestroy. The object Engine.Prefab returns is what the
		// caller stores.
		sound.GetComponent<AudioSource>().clip = new AudioClip(clip);
		sound.GetComponent<SelfDestroy>().destroyTime = 2;
		return Engine.Prefab(sound);
	}
}
