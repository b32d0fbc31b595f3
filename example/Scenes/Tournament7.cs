// Tournament_7: Catching ball.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Builds the catching game: camera and trigger ground, then the catcher with its sounds, popup
	/// and sprites. Next comes the navigation with the ball and bomb prefabs. Last it makes the
	/// background and the canvas, which is switched to render through this camera.
	/// </summary>
	static void Tournament7()
	{
		GameObject cam = Build.Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		Build.Obj("Ground", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;

		// The catcher, made before the navigation, which reads it in Awake.
		GameObject player = Build.Obj("player", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(CollisonDetector), typeof(ControllerCatchingBallScript));
		player.GetComponent<BoxCollider2D>().isTrigger = true;
		player.GetComponent<ControllerCatchingBallScript>().CameraMain = cam;
		CollisonDetector detector = player.GetComponent<CollisonDetector>();
		detector.character_hit = new AudioClip("character_hit");
		detector.explosion = new AudioClip("explosion");
		detector.powerUp = new AudioClip("powerUp");
		detector.powerDown = new AudioClip("powerDown");
		// Each ScorePopup call makes its own prefab; the minus one below is shared by ball and
		// bomb.
		detector.plusFiveParticle = ScorePopup("PlusScore");
		detector.level71 = Build.Art("catcher_7_real");
		detector.level72 = Build.Art("catcher_7_manu");
		detector.level81 = Build.Art("catcher_8_real");
		detector.level82 = Build.Art("catcher_8_manu");
		detector.myBackgrounds = new List<Sprite>(Build.Arts("catcher_", 6));

		CatchingBallNavigation nav = Build.Obj("CatchingBallNavigation", null, typeof(CatchingBallNavigation)).GetComponent<CatchingBallNavigation>();
		GameObject minus = ScorePopup("MinusScore");
		// One set of three effect prefabs is shared by both falling prefabs.
		GameObject explosion = Effect("Explosion"), groundExplosion = Effect("GroundExplosion"), leaves = Effect("Leaves");
		nav.character = Falling("Ball", "Ball", minus, explosion, groundExplosion, leaves);
		// The art name is the lower-cased object name, so "ball" and "bomb"; the ball's tag keeps
		// its capital.
		nav.Bomb = Falling("Bomb", "bomb", minus, explosion, groundExplosion, leaves);

		GameBackground("catching");
		CommonUI ui = LevelCanvas();
		nav.pausePopup = ui.pausePopup;
		nav.timerLabel = ui.gamePopup.transform.Find("timer").GetComponent<Text>();
		nav.UICanvas = ui.GetComponent<Canvas>();
		// In ScreenSpaceCamera mode the canvas is drawn through the camera set as worldCamera,
		// here the one made first.
		nav.UICanvas.renderMode = RenderMode.ScreenSpaceCamera;
		nav.UICanvas.worldCamera = cam.GetComponent<Camera>();
	}

	/// <summary>A falling ball or bomb prefab.</summary>
	static GameObject Falling(string name, string tag, GameObject minus, GameObject explosion, GameObject groundExplosion, GameObject leaves)
	{
		GameObject go = Build.Obj(name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(GroundHit));
		go.tag = tag;
		go.GetComponent<SpriteRenderer>().sprite = Build.Art(name.ToLower());
		// As a trigger the falling body reports overlaps with the ground and catcher instead of
		// bouncing off them.
		go.GetComponent<BoxCollider2D>().isTrigger = true;
		GroundHit hit = go.GetComponent<GroundHit>();
		hit.minusFiveParticle = minus;
		hit.explosion = explosion;
		hit.groundExlposion = groundExplosion;
		hit.leavesGround = leaves;
		return Engine.Prefab(go);
	}

	/// <summary>The world-space score that pops over a catch or a miss.</summary>
	static GameObject ScorePopup(string name)
	{
		GameObject go = Build.UI(name, null, typeof(Canvas));
		Build.Label("score", go);
		return Engine.Prefab(go);
	}

	static GameObject Effect(string name)
	{
		return Engine.Prefab(Build.Obj(name, null, typeof(ParticleSystem), typeof(CFX_ShurikenThreadFix), typeof(CFX_AutoDestructShuriken)));
	}
}
