// Tournament_3: Football maze.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament3()
	{
		// The background is a root object that nothing keeps a reference to.
		GameBackground("maze");
		CommonUI ui = LevelCanvas();

		// The stadium picture far behind the lanes, set for the phone's screen.
		Build.Obj("Scenery", null, typeof(SpriteRenderer), typeof(ScalingBackground)).GetComponent<SpriteRenderer>().sprite = Build.Art("maze_background");

		FootballMaze_Controller maze = Build.Obj("GameController", null, typeof(FootballMaze_Controller)).GetComponent<FootballMaze_Controller>();
		maze.timerLabel = ui.gamePopup.transform.Find("timer").GetComponent<Text>();
		// The two lists differ only in their last two cities.
		maze.cities_RM = MazeCities("Riyadh", "Jeddah", "Dubai", "Doha", "Cairo", "Paris", "Barcelona", "Madrid");
		maze.cities_MN = MazeCities("Riyadh", "Jeddah", "Dubai", "Doha", "Cairo", "Paris", "London", "Manchester");
		maze.coin = new List<Sprite>(Build.Arts("maze_coin", 8));
		maze.bonus = new List<Sprite>(Build.Arts("maze_balloon", 8));
		maze.barrier = new List<Sprite>(Build.Arts("maze_barrier", 8));
		maze.cone = new List<Sprite>(Build.Arts("maze_cone", 8));

		// The pooled items, in the draw's order: coin, balloon, free slot, block, cone, block with a coin above.
		GameObject block2 = MazeItem("Block2", "block");
		// A child 3 units above Block2 is what FootBallMaze2item receives as its second item.
		GameObject second = Build.Obj("SecondItem", block2);
		second.transform.localPosition = new Vector3(0, 3, 0);
		block2.AddComponent<FootBallMaze2item>().SecondiItem = second.transform;
		// The tags stand as given: coin, baloon, Untagged, block, corner, and block again for
		// Block2.
		maze.obj = new List<GameObject> { MazeItem("Coin", "coin"), MazeItem("Balloon", "baloon"), MazeItem("Free", "Untagged"), MazeItem("Block", "block"), MazeItem("Cone", "corner"), block2 };

		// The row prefab: three lane slots.
		GameObject row = Build.Obj("Row", null, typeof(BoxCollider), typeof(FootBallMaze_PowerUp));
		row.tag = "Finish";
		// The row collider is 12 wide, matching the grounds' width and the slots at x -4, 0 and 4
		// (4*i - 4).
		row.GetComponent<BoxCollider>().size = new Vector3(12, 1, 1);
		string[] slots = { "Left", "Middle", "Right" };
		for (int i = 0; i < 3; i++) Build.Obj(slots[i], row).transform.localPosition = new Vector3(4 * i - 4, 0, 0);
		maze.spwanPosition = Engine.Prefab(row);
		maze.ObstaclesParent = Build.Obj("ObstaclesParent", null);
		maze.Pool = Build.Obj("Pool", null);
		maze.powerUpsPool = Build.Obj("PowerUpsPool", null);
		// The spawn zone is at z 53, ahead of the ball at z -7, and the trigger zone at z -20,
		// behind it.
		MazeZone("spawn", 53);
		MazeZone("TriggerZone", -20);

		// Four ground pieces in a loop, each wrapping behind the one before it; off until the controller starts.
		for (int i = 0; i < 4; i++)
		{
			GameObject ground = Build.Obj("Ground" + (i + 1), null, typeof(BoxCollider), typeof(FootballMaze_GroundControl));
			// Centres at z 30.4, 125.8, 221.2 and 316.6 are 95.4 apart, equal to each piece's
			// length, so the pieces abut. Ground1, for example, spans z -17.3 to 78.1.
			ground.transform.position = new Vector3(0, 0.6f, 30.4f + 95.4f * i);
			ground.transform.localScale = new Vector3(12, 1, 95.4f);
			ground.GetComponent<FootballMaze_GroundControl>().enabled = false;
			maze.grounds.Add(ground);
		}
		// NextGround is grounds[(i+3)%4]: ground 0 points to 3, 1 to 0, 2 to 1 and 3 to 2.
		for (int i = 0; i < 4; i++) maze.grounds[i].GetComponent<FootballMaze_GroundControl>().NextGround = maze.grounds[(i + 3) % 4];
		Build.Obj("groundCollider", null, typeof(BoxCollider)).transform.position = new Vector3(0, 0.6f, -7);

		// The ball starts above groundCollider, which sits at the same z of -7.
		GameObject ball = Build.Obj("Ball", null, typeof(Rigidbody), typeof(SphereCollider), typeof(FootBallMaze_PlayerControl));
		ball.transform.position = new Vector3(0, 1.5f, -7);
		maze.playerController = ball.GetComponent<FootBallMaze_PlayerControl>();
		// The player control gets a reference back to the controller that holds it.
		maze.playerController.control = maze;
	}

	static Levels[] MazeCities(params string[] names)
	{
		Levels[] cities = new Levels[names.Length];
		// Speed rises by 30 per city: the first city gets 300 and the eighth 510.
		for (int i = 0; i < names.Length; i++) cities[i] = new Levels { cityName = names[i], objectSpeed = 300 + 30 * i };
		return cities;
	}

	/// <summary>An item prefab: a trigger with FadingInScript fading its child sprite.</summary>
	static GameObject MazeItem(string name, string tag)
	{
		GameObject item = Build.Obj(name, null, typeof(BoxCollider), typeof(FadingInScript));
		item.tag = tag;
		item.GetComponent<BoxCollider>().isTrigger = true;
		GameObject sprite = Build.Obj("Sprite", item, typeof(SpriteRenderer), typeof(Animator));
		// The art name comes from the lower-cased item name, so "Block2" uses "maze_block2".
		sprite.GetComponent<SpriteRenderer>().sprite = Build.Art("maze_" + name.ToLower());
		item.GetComponent<FadingInScript>().MySprite = sprite;
		return Engine.Prefab(item);
	}

	static void MazeZone(string name, float z)
	{
		GameObject zone = Build.Obj(name, null, typeof(BoxCollider), typeof(FootBallMaze_TriggerZone));
		zone.transform.position = new Vector3(0, 1.5f, z);
		// The zone is 12 wide like the lanes, 5 tall and 1 deep.
		zone.transform.localScale = new Vector3(12, 5, 1);
		zone.GetComponent<BoxCollider>().isTrigger = true;
	}
}
