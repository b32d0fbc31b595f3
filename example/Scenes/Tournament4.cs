// Tournament_4: Flappy ball.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Builds the flappy scene in one pass: background and canvas, three clouds, the tagged ground
	/// and a spawn point. Then it makes the ball with its player controller and the controller
	/// holding the obstacle and coin prefabs. Last come the tap buttons and the rematch wiring,
	/// which call into that player and controller.
	/// </summary>
	static void Tournament4()
	{
		GameBackground("flappy");
		CommonUI ui = LevelCanvas();

		// The clouds lie turned a quarter left: their own up is the screen's left.
		GameObject clouds = Build.Obj("Clouds", null);
		for (int i = 1; i <= 3; i++)
		{
			GameObject cloud = Build.Obj("Cloud" + i, clouds, typeof(SpriteRenderer), typeof(CloudScript));
			// Cloud i sits at x = -10 + 6i, so the three land at x -4, 2 and 8, all at y 2 under
			// the Clouds parent.
			cloud.transform.localPosition = new Vector3(-10 + i * 6, 2, 0);
			cloud.transform.localRotation = Quaternion.Euler(0, 0, 90);
			cloud.GetComponent<SpriteRenderer>().sprite = Build.Art("cloud" + i);
		}

		GameObject ground = Build.Obj("Ground", null, typeof(BoxCollider2D), typeof(SpriteRenderer));
		ground.tag = "ground";
		ground.transform.position = new Vector3(0, -5, 0);
		ground.GetComponent<SpriteRenderer>().sprite = Build.Art("ground");

		GameObject spawn = Build.Obj("Spawn", null);
		// The spawn point stands at x 10, to the right of the ball at x -3; the controller
		// receives it below as obstaclesSpawn.
		spawn.transform.position = new Vector3(10, 0, 0);

		GameObject ball = Build.Obj("Ball", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer), typeof(Flappy_PlayerController));
		ball.transform.position = new Vector3(-3, 0, 0);
		// With gravity scale 0 the ball does not fall under physics from its start point.
		ball.GetComponent<Rigidbody2D>().gravityScale = 0;
		ball.GetComponent<SpriteRenderer>().sprite = Build.Art("ball");
		Flappy_PlayerController player = ball.GetComponent<Flappy_PlayerController>();
		player.audio_wingSound = new AudioClip("wing");
		player.audio_HitBarrier = new AudioClip("hit_barrier");

		Flappy_Controller controller = Build.Obj("Controller", null, typeof(Flappy_Controller)).GetComponent<Flappy_Controller>();
		controller.obstaclesSpawn = spawn;
		// Indexes 0-5 cities 1-6, 6-7 team 2's cities 7-8, then team 1's (obstacles: one for both).
		string[] hands = { "1", "2", "3", "4", "5", "6", "7_team2", "8_team2", "7_team1" };
		// Each prefab is numbered by the list's count before it is added, so the nine hands become
		// Obstacle1 to Obstacle9, the last one with the 7_team1 art.
		foreach (string art in hands) controller.Obstacles.Add(FlappyObstacle(controller.Obstacles.Count + 1, art));
		string[] coins = { "1", "2", "3", "4", "5", "6", "7_team2", "8_team2", "7_team1", "8_team1" };
		// The same numbering gives Coin1 to Coin10; unlike the hands, team 1 has its own city 8
		// coin.
		foreach (string art in coins) controller.Coins.Add(FlappyCoin(controller.Coins.Count + 1, art));

		// The tap button covers the screen; tap to start lies over it until tapped.
		Build.Btn("Tap", ui.gameObject, player.TouchButton);
		// Made after Tap, TapToStart is the later sibling, which Unity UI draws and hit-tests on
		// top.
		GameObject start = controller.tapToStart = Build.Btn("TapToStart", ui.gameObject, controller.GameStart).gameObject;
		start.GetComponent<Button>().onClick.AddListener(() => start.SetActive(false));
		foreach (string popup in new[] { "PausePopup", "EndPopup" })
		{
			// Transform.Find returns null for a missing path, so a popup without a Rematch child
			// makes this line throw.
			Button rematch = ui.transform.Find(popup + "/Rematch").GetComponent<Button>();
			// Only listeners added from script are cleared, so a click runs controller.Rematch
			// alone rather than after earlier scripted handlers.
			rematch.onClick.RemoveAllListeners();
			rematch.onClick.AddListener(controller.Rematch);
		}
	}

	/// <summary>A hand from below with its score trigger in the gap above it.</summary>
	static GameObject FlappyObstacle(int n, string art)
	{
		GameObject o = Build.Obj("Obstacle" + n, null, typeof(Rigidbody2D), typeof(SelfDestroy));
		o.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject hand = Build.Obj("hand", o, typeof(PolygonCollider2D), typeof(SpriteRenderer));
		hand.tag = "hand";
		hand.GetComponent<PolygonCollider2D>().isTrigger = true;
		hand.GetComponent<SpriteRenderer>().sprite = Build.Art("hand_city" + art);
		GameObject hit = Build.Obj("hit", o, typeof(BoxCollider2D));
		hit.tag = "hit";
		// The hit trigger sits 5 units above the hand's origin and, as a child, moves with the
		// obstacle root.
		hit.transform.localPosition = new Vector3(0, 5, 0);
		hit.GetComponent<BoxCollider2D>().isTrigger = true;
		return Engine.Prefab(o);
	}

	static GameObject FlappyCoin(int n, string art)
	{
		GameObject c = Build.Obj("Coin" + n, null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(Flappy_Coins));
		c.tag = "coins";
		c.GetComponent<Rigidbody2D>().gravityScale = 0;
		c.GetComponent<CircleCollider2D>().isTrigger = true;
		c.GetComponent<SpriteRenderer>().sprite = Build.Art("coin_city" + art);
		Build.Off(Build.Label("TextScore", c, "+50").gameObject);
		return Engine.Prefab(c);
	}
}
