/*
 * Plays the flappy ball level of tournament 4. Taps start the run and flap, a trigger on an
 * obstacle's hit child scores 10, a coin scores 50, and a hand or the ground ends the run, after
 * which nothing spawns or moves. A rematch then checks that a run ending on the ground scores 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament4Test
{
	const string Data = "Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,4,1,https://example.com/app";

	[Fact]
	public void FlapPassTwoObstaclesTakeACoinAndHitAHandThenTheGround()
	{
		using (Game game = new Game(Data))
		{
			Random.InitState(4);
			game.Enter(1);
			Transform spawn = game.Find("Spawn").transform;
			Rigidbody2D ball = game.Find("Ball").GetComponent<Rigidbody2D>();
			game.Run("click Canvas/TapToStart", "wait 0.5", "click Canvas/Tap", "wait 0.1");
			Assert.False(game.Find("Canvas/TapToStart").activeSelf);
			// One flap gives an upward speed above 8, and the first spawned obstacle slides left
			// at 4.9.
			Assert.True(ball.velocity.y > 8);
			Assert.Equal(-4.9f, spawn.GetChild(0).rigidbody2D.velocity.x, 3);

			game.Run("trigger Ball Spawn/#0/hit", "wait 1.5", "trigger Ball Spawn/#1/hit", "wait 5");
			Assert.Equal("20", game.Text("Canvas/GamePanel/score"));
			Assert.Equal("coin_city1", game.Find("Spawn/Coin1(Clone)").GetComponent<SpriteRenderer>().sprite.name);
			game.Run("trigger Ball Spawn/Coin1(Clone)");
			Assert.Equal("+50", game.Text("TextScore"));
			// After the hand, the children of Spawn are listed. Three seconds later there is no
			// new child and every velocity is zero; the 70 is 20 + 50.
			game.Run("trigger Ball Spawn/Obstacle1(Clone)/hand", "wait 0.5");
			List<Transform> left = new List<Transform>();
			foreach (Transform t in spawn) left.Add(t);
			game.Run("wait 3");
			foreach (Transform t in spawn)
			{
				Assert.Contains(t, left);
				Assert.Equal(Vector2.zero, t.rigidbody2D.velocity);
			}
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal("70", game.Text("Canvas/EndPopup/score"));
			Assert.Contains("UpdateScore 70,1,70,0,0,0,0,0,0,0,4", game.host.hostCalls);
			Assert.Equal(70, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 4, 1));

			// Rematch reloads FlappyBall. Hitting the ground before any point ends that run at 0
			// and disables the player controller.
			game.Run("click Canvas/EndPopup/Rematch", "wait 0.1", "click Canvas/TapToStart", "wait 0.5", "hit Ball Ground", "wait 0.5");
			Assert.Equal("FlappyBall", game.host.scenes[game.host.scenes.Count - 1]);
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal("0", game.Text("Canvas/EndPopup/score"));
			Assert.False(game.Find("Ball").GetComponent<Flappy_PlayerController>().enabled);
		}
	}
}
