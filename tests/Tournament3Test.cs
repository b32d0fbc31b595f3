/*
 * Plays the lane runner of tournament 3. Drags and TouchKit swipes move the ball between lanes and
 * make it jump, coins, balloons and blocks are hit by triggering their colliders, and the run ends
 * on a block or when the clock runs out. PathOf and Item turn a spawned, tagged object into the
 * host's path syntax so that commands can reach it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament3Test
{
	const string DATA = "Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,3,1,https://example.com/app";

	/// <summary>The host's path of a spawned item: the root's name, then child numbers.</summary>
	static string PathOf(GameObject go)
	{
		Transform t = go.transform;
		string path = "";
		// Walks up to the root, putting each level's sibling index in front: an object at child 0
		// of child 2 of a root named Spawner gives "Spawner/#2/#0".
		for (; t.parent != null; t = t.parent) path = "/#" + t.GetSiblingIndex() + path;
		return t.name + path;
	}

	/// <summary>
	/// Takes the first object FindGameObjectsWithTag returns; it throws when no object has the tag.
	/// </summary>
	static string Item(string tag) { return PathOf(GameObject.FindGameObjectsWithTag(tag).First()); }

	[Fact]
	public void DragsChangeLanesCoinAndBalloonCountAndABlockEndsTheRun()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(3);
			game.Enter(1);
			Transform ball = game.Find("Ball").transform;
			// After the 3 second start, a 240-point drag left moves the ball into the lane at x
			// -4.
			game.Run("wait 3", "touch 640 360", "touch 400 360", "touch end", "wait 1");
			Assert.Equal(-4, ball.position.x, 2);
			// A jump while the ball still changes lanes: it lands in the new lane all the same.
			game.Run("touch 640 360", "touch 900 380", "touch end", "wait 0.05", "touch 640 360", "touch 650 600", "touch end", "wait 1");
			Assert.Equal(0, ball.position.x, 2);

			int score = int.Parse(game.Text("Canvas/GamePanel/score"));
			game.Run("trigger Ball " + Item("coin"));
			Assert.InRange(int.Parse(game.Text("Canvas/GamePanel/score")) - score, 10, 11);
			string seconds = game.Text("Canvas/GamePanel/timer").Split(':')[0];
			game.Run("trigger Ball " + Item("baloon"));
			Assert.Equal(int.Parse(seconds) + 1, int.Parse(game.Text("Canvas/GamePanel/timer").Split(':')[0]));

			// A block ends the run within a second. The score read right after the block is the
			// one the popup shows and the database keeps.
			game.Run("trigger Ball " + Item("block"));
			score = int.Parse(game.Text("Canvas/GamePanel/score"));
			game.Run("wait 1");
			Assert.True(FootballMaze_Controller.instance.isGameOver);
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal(score.ToString(), game.Text("Canvas/EndPopup/score"));
			Assert.Equal(score, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 3, 1));
		}
	}

	[Fact]
	public void TheClockRunningOutEndsTheRun()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			// At 14 seconds the run is still going, and by 16 the timer reads 0:0. With no pickups
			// the score is at least 100, and since the tournament total started at 0 it equals
			// that score.
			game.Run("wait 14");
			Assert.False(game.Find("Canvas/EndPopup").activeSelf);
			game.Run("wait 2");
			Assert.Equal("0:0", game.Text("Canvas/GamePanel/timer"));
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			int score = int.Parse(game.Text("Canvas/EndPopup/score"));
			Assert.True(score >= 100);
			Assert.Equal(score, game.Query("SELECT TournamentScore FROM Tournaments WHERE TournamentID = $1", 3));
			Assert.StartsWith("UpdateScore " + score + ",1," + score + ",", game.host.hostCalls.Last());
		}
	}

	[Fact]
	public void ASwipeRegisteredByControlsMovesTheBall()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			// 80 points: a TouchKit swipe, too short for the ball's own drag.
			game.Run("send Ball Controls", "touch 640 360", "touch 560 360", "touch end", "wait 0.05", "touch 640 360", "touch 640 440", "touch end", "wait 1");
			// After "send Ball Controls", an 80-point swipe left and then one up are enough; lane
			// 0 is the one at x -4.
			Assert.Equal(0, game.Find("Ball").GetComponent<FootBallMaze_PlayerControl>().currentPosition);
			Assert.Equal(-4, game.Find("Ball").transform.position.x, 2);
		}
	}
}
