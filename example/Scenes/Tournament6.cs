// Tournament_6: Tiny goalie.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Builds the tiny goalie scene around a TinyGoalieManager. It fills the manager's per-city
	/// rows, sprite lists and HUD texts, then lays out a rotated field with pools, goal, posts and
	/// borders. It adds the goalie with its PlayerControl, then hands the manager the ball, shooter
	/// and power-up prefabs.
	/// </summary>
	static void Tournament6()
	{
		CommonUI ui = LevelCanvas();
		GameObject hud = ui.gamePopup;
		// The debug labels for the manager and PlayerControl are placed under this panel.
		GameObject debug = Build.Off(Build.UI("Debug", hud));

		GameObject root = Build.Obj("TinyGoalie", null, typeof(AudioSource));
		TinyGoalieManager manager = root.AddComponent<TinyGoalieManager>();
		// The city's difficulty is its index on both teams' routes.
		manager.cities_RM = new LevelItem[8];
		manager.cities_MN = new LevelItem[8];
		// City i+1 gets difficulty i+1 on both routes, so index 0 holds 1 and index 7 holds 8.
		for (int i = 0; i < 8; i++)
		{
			manager.cities_RM[i] = new LevelItem { Difficulty = i + 1 };
			manager.cities_MN[i] = new LevelItem { Difficulty = i + 1 };
		}
		// Ten sprites a list: cities 1-6, then city 7 of Real Madrid and of Manchester, then city 8 of each.
		manager.PowerUpList = new List<Sprite>(Build.Arts("powerup", 10));
		manager.GoalieList = new List<Sprite>(Build.Arts("goalie", 10));
		manager.SidePlayerList = new List<Sprite>(Build.Arts("shooter_side", 10));
		manager.BallList = new List<Sprite>(Build.Arts("ball", 10));
		manager.PlayerUpList = new List<Sprite>(Build.Arts("shooter_front", 10));
		manager.BallMovingList = new List<Sprite>(Build.Arts("ball_shadow", 10));
		manager.Score_Text = ui.score_txt;
		manager.Timer_Text = hud.transform.Find("timer").GetComponent<Text>();
		manager.MultiplicationText = Build.Label("multiplier", hud);
		manager.Bar = Build.Img("bar", hud);
		manager.tetst = Build.Label("tetst", debug);

		// The field is laid out along x toward the goal on the left, turned upright on the screen.
		GameObject field = manager.GamePanel = Build.Obj("Field", null);
		// Turned by -90 degrees, a local (x, y) lands at world (y, -x): the goal at local (-8.5,
		// 0.5) ends at world (0.5, 8.5), near the top.
		field.transform.localRotation = Quaternion.Euler(0, 0, -90);
		manager.BallPool = Build.Obj("BallPool", field);
		manager.PowerUpPool = Build.Obj("PowerUpPool", field);
		manager.PlayerPool = Build.Obj("PlayerPool", field);
		Build.Obj("AfterShotingTarget", field).transform.localPosition = new Vector3(6, -9, 0);

		// GetComponent returns one of the two box colliders, so only that one is made a trigger
		// below; the other keeps its defaults.
		GameObject goal = manager.Goal = Build.Obj("Goal", field, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BoxCollider2D));
		goal.tag = "Goal";
		goal.GetComponent<BoxCollider2D>().isTrigger = true;
		goal.transform.localPosition = new Vector3(-8.5f, 0.5f, 0);
		GoalScript goalScript = goal.AddComponent<GoalScript>();
		// The same sprite is both shown now and kept as the goal's Normal look.
		goalScript.Normal = goal.GetComponent<SpriteRenderer>().sprite = Build.Art("goal");
		goalScript.On = Build.Art("goal_on");
		foreach (string name in new[] { "PostUp", "PostDown" })
		{
			GameObject post = Build.Obj(name, field, typeof(BoxCollider2D));
			post.tag = "Tiny Goalie Post";
			post.GetComponent<BoxCollider2D>().isTrigger = true;
			// The posts stand at y 5.5 and -4.5, five units either side of the goal's centre at y
			// 0.5.
			post.transform.localPosition = new Vector3(-8, name == "PostUp" ? 5.5f : -4.5f, 0);
		}
		foreach (string name in new[] { "BorderUp", "BorderDown", "BorderBack" })
		{
			GameObject border = Build.Obj(name, field, typeof(BoxCollider2D));
			border.tag = "Tiny Goalie Boarder";
			// The side borders sit at y 7 and -6, again centred near 0.5, and the back border at x
			// -10 lies behind the goal at -8.5.
			border.transform.localPosition = name == "BorderBack" ? new Vector3(-10, 0, 0) : new Vector3(0, name == "BorderUp" ? 7 : -6, 0);
		}

		GameObject goalie = manager.Goalie = Build.Obj("Goalie", field, typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D));
		// Turned so that its own x runs along the field's y.
		goalie.transform.localRotation = Quaternion.Euler(0, 0, 90);
		PlayerControl control = goalie.AddComponent<PlayerControl>();
		control.CatchedSound = new AudioClip("catch");
		control.PowerUpSound = new AudioClip("powerup");
		control.StreakSound = new AudioClip("streak");
		control.NetSound = new AudioClip("net");
		control.MyFirst = Build.Label("MyFirst", debug);
		control.MyVariable = Build.Label("MyVariable", debug);
		control.My = Build.Label("My", debug);
		control.Score = Build.Label("points", hud);
		control.Streak = Build.Label("streak", hud);
		control.Negative = Build.Label("minus", hud);
		control.OutputScore = Build.Obj("PointsPop", field);
		control.streak = Build.Obj("StreakPop", field);
		control.ArrowsAnimator = Build.Obj("Arrows", field, typeof(Animator));
		control.ArrowsAnimator.GetComponent<Animator>().enabled = false;

		// Edits below go to the object Engine.Prefab returned, the same one manager.Ball holds.
		GameObject ball = manager.Ball = Engine.Prefab(Build.Obj("Ball", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D)));
		ball.tag = "Ball";
		ball.GetComponent<Rigidbody2D>().gravityScale = 0;
		BallScript ballScript = ball.AddComponent<BallScript>();
		ballScript.postSound = new AudioClip("post");
		ballScript.BallKickSound = new AudioClip("kick");
		ballScript.PositionWherePlayerShotsTheBall = 5;

		GameObject shooter = manager.Player = Engine.Prefab(Build.Obj("Player", null));
		// The shooter's sprite lives on a child Graphic, which ShoterScript is given.
		shooter.AddComponent<ShoterScript>().Graphic = Build.Obj("Graphic", shooter, typeof(SpriteRenderer));

		GameObject powerUp = manager.PowerUp = Engine.Prefab(Build.Obj("PowerUp", null, typeof(BoxCollider2D)));
		powerUp.tag = "Tiny Goalie PowerUp";
		powerUp.GetComponent<BoxCollider2D>().isTrigger = true;
		PowerUpScript powerUpScript = powerUp.AddComponent<PowerUpScript>();
		powerUpScript.Graphics = Build.Obj("Graphics", powerUp, typeof(SpriteRenderer));
		// The power-up likewise shows through a child Graphics object and a text label.
		powerUpScript.PowerUpText = Build.Label("text", powerUp);
	}
}
