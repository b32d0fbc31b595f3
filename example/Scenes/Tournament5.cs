// Tournament_5: Angry fan.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Builds the angry fan scene: a kinematic catapult, a camera carrying the follow, zoom and
	/// sound scripts, and five balls on springs to the catapult with only the last armed. It adds
	/// the boundary, the field trigger, and the score popup and explosion prefabs. Last comes the
	/// AngryFan_Controller, holding one structure prefab per city plus the team variants of cities
	/// 7 and 8.
	/// </summary>
	static void Tournament5()
	{
		CommonUI ui = LevelCanvas();

		GameObject catapult = Build.Obj("Catapult", null, typeof(Rigidbody2D), typeof(SpriteRenderer));
		catapult.transform.position = new Vector3(-6, -1, 0);
		// Kinematic, the catapult is not moved by the spring joints, so the balls are pulled
		// toward it rather than the other way.
		catapult.GetComponent<Rigidbody2D>().isKinematic = true;
		catapult.GetComponent<SpriteRenderer>().sprite = Build.Art("catapult");

		GameObject cameraObj = Build.Obj("Camera", null, typeof(Camera), typeof(AudioSource), typeof(ProjectileFollow), typeof(CameraZoom), typeof(CameraFlash));
		// The MainCamera tag is what lets Camera.main, used by BallController while pulling, find
		// this camera.
		cameraObj.tag = "MainCamera";
		cameraObj.transform.position = new Vector3(0, 0, -10);

		// The waiting balls stand in line; ballsLeft[4] ("Ball1") is armed first, then 3, 2, 1, 0.
		GameObject balls = Build.Obj("Balls", null);
		GameObject[] ballsLeft = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject ball = ballsLeft[i] = Build.Obj("Ball" + (5 - i), balls, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpringJoint2D), typeof(Animation), typeof(BallController));
			bool armed = i == 4;
			ball.tag = "Ball";
			// Waiting balls line up at x = -12 + i, so Ball5 to Ball2 stand at -12, -11, -10 and
			// -9 on y -3.5.
			ball.transform.position = armed ? catapult.transform.position : new Vector3(-12 + i, -3.5f, 0);
			ball.GetComponent<SpriteRenderer>().sprite = Build.Art("ball");
			// Every ball, waiting or armed, is springed to the same catapult body.
			ball.GetComponent<SpringJoint2D>().connectedBody = catapult.GetComponent<Rigidbody2D>();
			ball.GetComponent<Animation>().clip = new AnimationClip { name = "BallToSling" };
			// Without an enabled collider a waiting ball gets no mouse messages; BallController
			// also checks enabled itself.
			ball.GetComponent<CircleCollider2D>().enabled = armed;
			ball.GetComponent<BallController>().enabled = armed;
			if (armed)
			{
				ball.GetComponent<CircleCollider2D>().radius = 1.8f;
				// Only the armed ball gets the script that ends its shot after flightTime seconds.
				ball.AddComponent<AngryFan_PlayerController>();
			}
		}

		GameObject boundary = Build.Obj("Boundary", null, typeof(BoxCollider2D));
		boundary.transform.position = new Vector3(-4, -1, 0);
		GameObject field = Build.Obj("Field", null, typeof(BoxCollider2D), typeof(Resetter));
		field.GetComponent<BoxCollider2D>().isTrigger = true;
		// The trigger is centred on the origin, so it spans x -30 to 30 and y -15 to 15.
		field.GetComponent<BoxCollider2D>().size = new Vector2(60, 30);
		field.GetComponent<Resetter>().projectileArray = ballsLeft;

		GameObject popup = Build.UI("ScorePopup", null, typeof(Canvas));
		popup.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
		Build.Label("score", popup);
		ItemsScript items = Build.Obj("Items", null, typeof(ItemsScript)).GetComponent<ItemsScript>();
		items.boundary = boundary;
		items.scoreParticle = Engine.Prefab(popup);
		items.ballHittingPlayer = new AudioClip("ball_hitting_player");
		items.ballHittingCone = new AudioClip("ball_hitting_cone");

		GameObject explosion = Build.Obj("Explosion", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken), typeof(CFX_ShurikenThreadFix));

		GameObject complete = Build.Off(Build.UI("CityComplete", ui.gameObject, typeof(CanvasGroup)));
		complete.GetComponent<CanvasGroup>().alpha = 0;

		AngryFan_Controller fan = Build.Obj("AngryFan", null, typeof(AudioSource), typeof(AngryFan_Controller)).GetComponent<AngryFan_Controller>();
		fan.citiesPlanks = new GameObject[8];
		// City i+1 gets i+1 targets, so city 1 has one and city 8 has eight.
		for (int i = 0; i < 8; i++) fan.citiesPlanks[i] = AngryFanStructure(i + 1, "city" + (i + 1));
		// The team variants keep their city's target count: 7 for both city 7 prefabs, 8 for both
		// city 8 prefabs.
		fan.plank71 = AngryFanStructure(7, "city7_team1");
		fan.plank72 = AngryFanStructure(7, "city7_team2");
		fan.plank81 = AngryFanStructure(8, "city8_team1");
		fan.plank82 = AngryFanStructure(8, "city8_team2");
		fan.ballsLeft = ballsLeft;
		fan.cityCompletePanel = complete;
		fan.ballexplosionObject = Engine.Prefab(explosion);
		fan.catapult = catapult.GetComponent<Rigidbody2D>();
		fan.extraScoreSound = new AudioClip("extra_score");

		// AddListener adds to whatever the buttons already call; nothing is removed here.
		ui.transform.Find("GamePanel/Pause").GetComponent<Button>().onClick.AddListener(fan.PausingGame);
		ui.pausePopup.transform.Find("Resume").GetComponent<Button>().onClick.AddListener(fan.ResumingGame);
	}

	/// <summary>A city's structure prefab: two planks, a cone, a net and the targets, planks and targets with their broken look.</summary>
	static GameObject AngryFanStructure(int targets, string art)
	{
		GameObject s = Build.Obj("Structure", null);
		AngryFanPiece("Plank1", s, "Plank", new Vector3(-1, 0, 0), "plank_" + art);
		AngryFanPiece("Plank2", s, "Plank", new Vector3(1, 0, 0), "plank_" + art);
		AngryFanPiece("Cone", s, "Cone", new Vector3(-3, -1, 0), "cone");
		AngryFanPiece("Net", s, "Net", new Vector3(3, -1, 0), "net");
		// Target i sits at local x i - 4, so a lone target stands at -3 and eight run from -3 to
		// 4, all at y 1.5 above the planks.
		for (int i = 1; i <= targets; i++)
			AngryFanPiece("Target" + i, s, "Damager", new Vector3(i - 4, 1.5f, 0), "fan").AddComponent<ParticleSystem>();
		return Engine.Prefab(s);
	}

	static GameObject AngryFanPiece(string name, GameObject parent, string tag, Vector3 position, string art)
	{
		GameObject go = Build.Obj(name, parent, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
		go.tag = tag;
		go.transform.localPosition = position;
		go.GetComponent<SpriteRenderer>().sprite = Build.Art(art);
		// Only planks and targets get a Broken child, with the art name plus "_broken"; cones and
		// nets have none.
		if (tag == "Plank" || tag == "Damager")
			Build.Off(Build.Obj("Broken", go, typeof(SpriteRenderer))).GetComponent<SpriteRenderer>().sprite = Build.Art(art + "_broken");
		return go;
	}
}
