// Tournament_2: Free kick.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament2()
	{
		CommonUI ui = LevelCanvas();

		// The sky behind the stadium, with the city's icon and stands.
		GameObject back = Build.UI("Background", null, typeof(Canvas));
		Build.Img("Sky", back);
		// SkyImage sits on the Sky image itself, while the Icon image is its sibling under the
		// background.
		SkyImage sky = back.transform.Find("Sky").gameObject.AddComponent<SkyImage>();
		sky.iconImage = Build.Img("Icon", back).gameObject;
		sky.mySkyMaterial = new Material[6];
		sky.Icons = new List<Sprite>(Build.Arts("icon_city", 6));
		GameObject stadium = Build.Obj("Stadium", null);
		sky.LeftStadium = new GameObject[6];
		sky.RightStadium = new GameObject[6];
		// Cities 1–6 share one material and pair of stadium sides each. Cities 7 and 8 get
		// team-specific versions below, which also start off.
		for (int i = 0; i < 6; i++)
		{
			sky.mySkyMaterial[i] = new Material("sky_city" + (i + 1));
			sky.LeftStadium[i] = Build.Off(Build.Obj("Left" + (i + 1), stadium));
			sky.RightStadium[i] = Build.Off(Build.Obj("Right" + (i + 1), stadium));
		}
		sky.level71 = new Material("sky_city7_team1");
		sky.level72 = new Material("sky_city7_team2");
		sky.level81 = new Material("sky_city8_team1");
		sky.level82 = new Material("sky_city8_team2");
		sky.level7_1 = Build.Art("icon_city7_team1");
		sky.level7_2 = Build.Art("icon_city7_team2");
		sky.level8_1 = Build.Art("icon_city8_team1");
		sky.level8_2 = Build.Art("icon_city8_team2");
		sky.level71Left = Build.Off(Build.Obj("Left71", stadium));
		sky.level71Right = Build.Off(Build.Obj("Right71", stadium));
		sky.level72Left = Build.Off(Build.Obj("Left72", stadium));
		sky.level72Right = Build.Off(Build.Obj("Right72", stadium));
		sky.level81Left = Build.Off(Build.Obj("Left81", stadium));
		sky.level81Right = Build.Off(Build.Obj("Right81", stadium));
		sky.level82Left = Build.Off(Build.Obj("Left82", stadium));
		sky.level82Right = Build.Off(Build.Obj("Right82", stadium));

		// The goal: posts, bar, the zones the ball scores in, the keeper, and the crowd behind.
		GameObject goal = Build.Obj("Goal", null);
		// The goal is centred at z 7.5. Posts sit at x ±6, the bar 1.9 above centre, and the
		// keeper 0.7 below and 0.3 in front.
		goal.transform.position = new Vector3(0, 1.8f, 7.5f);
		Build.Obj("LPost", goal, typeof(BoxCollider)).transform.localPosition = new Vector3(-6, 0, 0);
		Build.Obj("RPost", goal, typeof(BoxCollider)).transform.localPosition = new Vector3(6, 0, 0);
		Build.Obj("Bar", goal, typeof(BoxCollider)).transform.localPosition = new Vector3(0, 1.9f, 0);
		GameObject keeper = Build.Obj("goalKeeper", goal, typeof(BoxCollider), typeof(SpriteRenderer), typeof(keeperScript));
		keeper.transform.localPosition = new Vector3(0, -0.7f, -0.3f);
		GameObject goals = Build.Obj("Goals", goal);
		List<GameObject> zones = new List<GameObject>();
		string[] names = { "Left", "Middle", "Right" };
		// Zones Left, Middle and Right sit at x -4, 0 and 4 (-4 + 4*i), 0.2 behind the goal line.
		// The side zones are worth 100 and the middle 50.
		int[] values = { 100, 50, 100 };
		for (int i = 0; i < 3; i++)
		{
			GameObject zone = Build.Obj(names[i], goals, typeof(BoxCollider), typeof(GoalTriggerEnter));
			zone.transform.localPosition = new Vector3(-4 + 4 * i, 0, 0.2f);
			zone.GetComponent<BoxCollider>().isTrigger = true;
			zone.GetComponent<GoalTriggerEnter>().goalValue = values[i];
			// Every zone gets the same list object, filled as the loop runs, so after the loop
			// each zone's goalScoreToAdd holds all three zones.
			zone.GetComponent<GoalTriggerEnter>().goalScoreToAdd = zones;
			zones.Add(zone);
		}
		// A collider behind the goal at z 12, beyond the posts.
		Build.Obj("Crowd", null, typeof(BoxCollider)).transform.position = new Vector3(0, 4, 12);
		GameObject keepers = Build.Obj("Keepers", null);

		// The camera the controller puts behind the ball; the ball rides on it as a child.
		GameObject cam = Build.Obj("Camera", null, typeof(Camera), typeof(AudioSource));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 2.63f, -20);
		// The ball is a child of the camera at local (0,-3,15). With the camera at (0,2.63,-20)
		// and no rotation, it starts at world (0,-0.37,-5). It is kinematic, with its trail off.
		GameObject ball = Build.Obj("Ball", cam, typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer), typeof(FreeKickSwipe_));
		ball.tag = "ball";
		ball.transform.localPosition = new Vector3(0, -3, 15);
		ball.GetComponent<Rigidbody>().isKinematic = true;
		ball.GetComponent<TrailRenderer>().enabled = false;

		GameObject dots = Build.UI("Dots", ui.gamePopup);
		GameObject[] dotsArray = new GameObject[5];
		// The dots are built here and handed only to the controller.
		for (int i = 0; i < 5; i++) dotsArray[i] = Build.Img("Dot" + (i + 1), dots).gameObject;

		GameObject controller = Build.Obj("FreeKick", null);
		FreeKick_Controller fk = controller.AddComponent<FreeKick_Controller>();
		fk.DotsArray = dotsArray;
		fk.mainCam = cam;
		fk.KeepersParent = keepers;
		fk.goals = goals;
		fk.goalPos = goal.transform;
		fk.timerLabel = ui.gamePopup.transform.Find("timer").GetComponent<Text>();
		fk.Arrow = Build.UI("Arrow", ui.gamePopup, typeof(Image));
		fk.gameCounter = 1;
		fk.ballShotSound = new AudioClip("ball_shot");
		fk.postHitSound = new AudioClip("post_hit");
		fk.bodyHitSound = new AudioClip("body_hit");
		fk.hitTheTarget = new AudioClip("target_hit");
		fk.missedSound = new AudioClip("missed");
		fk.goalSound = new AudioClip("goal");
		fk.myBackgrounds = new List<Sprite>(Build.Arts("defender_city", 6));
		fk.level71 = Build.Art("defender_city7_team1");
		fk.level72 = Build.Art("defender_city7_team2");
		fk.level81 = Build.Art("defender_city8_team1");
		fk.level82 = Build.Art("defender_city8_team2");

		// Prefabs: the ball on the spot, the target zone, its hit effect, and a defender.
		fk.football = Engine.Prefab(Build.Obj("Football", null));
		// The target prefab is a trigger worth 150, more than any goal zone.
		GameObject target = Engine.Prefab(Build.Obj("target", null, typeof(BoxCollider), typeof(SpriteRenderer), typeof(GoalTriggerEnter)));
		target.GetComponent<BoxCollider>().isTrigger = true;
		target.GetComponent<SpriteRenderer>().sprite = Build.Art("target");
		target.GetComponent<GoalTriggerEnter>().goalValue = 150;
		fk.target = target;
		fk.hit = Engine.Prefab(Build.Obj("hit", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken)));
		// The defender prefab has the same components as the keeper in the goal.
		fk.player = Engine.Prefab(Build.Obj("Keeper 2", null, typeof(BoxCollider), typeof(SpriteRenderer), typeof(keeperScript)));
	}
}
