/*
 * Plays the angry fan tournament (TournamentID 5) through the host's text commands: it pulls and
 * releases balls with mouse down, drag and up, reports hits and field exits, waits out game time,
 * then checks the score labels, the end popup, the host calls and the saved database rows. Each
 * test builds a fresh Game from a player data line. Disposing the Game fails the test if the host
 * logged any errors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament5Test
{
	// Pulls the ball from the sling (-6, -1) back to (-8, -2.5) and lets it go.
	static void Shoot(Game game, string ball)
	{
		// Down arms the ball on the sling, drag pulls it back, and up releases it. The pull from
		// (-6, -1) to (-8, -2.5) is (2, 1.5), length 2.5, inside maxStretch 3, so BallController
		// launches at (2, 1.5) * 8 = (16, 12).
		game.Run("mouse down Balls/" + ball + " 208 288", "mouse drag Balls/" + ball + " 64 180", "mouse up Balls/" + ball + " 64 180");
	}

	[Fact]
	public void TwoShotsAndAKnockedPlankClearTheCityWithABonusThenRunningOutOfBallsEndsIt()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,9999,0,0,0,0,0,0,0,5,1,https://example.com/app"))
		{
			game.Enter(2);
			game.Run("wait 6");
			Shoot(game, "Ball1");
			game.Run("wait 0.5");
			// Half a second into the flight, BallController has switched the boundary off,
			// ProjectileFollow moves the camera along x with the ball, and CameraZoom eases toward
			// zoomedOutSize.
			Assert.False(game.Find("Boundary").GetComponent<BoxCollider2D>().enabled);
			Assert.True(Camera.main.transform.position.x > 0);
			Assert.True(Camera.main.orthographicSize > 5);

			// Ball1 takes a target down; its time flown, Ball2 is armed, then Ball1 goes and the camera comes back.
			game.Run("hit Structure(Clone)/Target1 Balls/Ball1", "wait 7");
			Assert.Equal("500", game.Text("Canvas/GamePanel/score"));
			Assert.Null(game.Find("Balls/Ball1"));
			Assert.Equal(0, Camera.main.transform.position.x);
			Assert.True(game.Find("Boundary").GetComponent<BoxCollider2D>().enabled);

			// While Ball2 flies, a plank knocked at speed 15 takes the last target (health 70) down: 2 + 800;
			// Ball2 then leaves the field, which leaves 3 unused balls.
			Shoot(game, "Ball2");
			// The plank is given a speed, so the hit reported next carries 15.
			game.Find("Structure(Clone)/Plank1").GetComponent<Rigidbody2D>().velocity = new Vector2(0, -15);
			game.Run("hit Structure(Clone)/Target2 Structure(Clone)/Plank1", "exit Field Balls/Ball2", "wait 0.5");
			Assert.True(game.Find("Canvas/CityComplete").activeSelf);
			game.Run("wait 6");
			Assert.Null(game.Find("Balls/Ball2"));
			Assert.Equal("1362", game.Text("Canvas/EndPopup/score"));
			Assert.Contains("UpdateScore 1362,2,9999,1362,0,0,0,0,0,0,5", game.host.hostCalls);
			Assert.Equal(1362, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 5, 2));

			// Again, all five balls leave the field with both targets standing: no bonus, the city is lost.
			game.Run("click Canvas/EndPopup/Rematch", "wait 0.5");
			// Each ball leaves the field right after release, so no target is hit and all five are
			// used up.
			for (int i = 1; i <= 5; i++)
			{
				Shoot(game, "Ball" + i);
				game.Run("exit Field Balls/Ball" + i);
			}
			game.Run("wait 4");
			Assert.False(game.Find("Canvas/CityComplete").activeSelf);
			Assert.Equal("0", game.Text("Canvas/EndPopup/score"));
			Assert.True(game.Find("Canvas/EndPopup/lose").activeSelf);
			Assert.Equal(1362, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 5, 2));
		}
	}

	[Fact]
	public void TheBallThatTakesTheLastTargetAndStaysInTheFieldIsSpentForTheBonus()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,5,1,https://example.com/app"))
		{
			game.Enter(1);
			game.Run("wait 6");
			Shoot(game, "Ball1");
			// Ball1 stays in the field, so AngryFan_PlayerController ends its shot once no target
			// remains, and it is not counted as unused.
			game.Run("hit Structure(Clone)/Target1 Balls/Ball1", "wait 8");
			Assert.Equal("580", game.Text("Canvas/EndPopup/score"));
		}
	}

	[Fact]
	public void APlankThatTakesTheLastTargetAfterTheLastBallOpensTheEndPopupOnce()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,5,1,https://example.com/app"))
		{
			game.Enter(1);
			game.Run("wait 6");
			for (int i = 1; i <= 5; i++)
			{
				Shoot(game, "Ball" + i);
				game.Run("exit Field Balls/Ball" + i);
			}
			game.Find("Structure(Clone)/Plank1").GetComponent<Rigidbody2D>().velocity = new Vector2(0, -15);
			game.Run("wait 1", "hit Structure(Clone)/Target1 Structure(Clone)/Plank1", "wait 5");
			Assert.Equal("802", game.Text("Canvas/EndPopup/score"));
			// The plank's hit after every ball is spent still sends exactly one score update.
			Assert.Single(game.host.hostCalls, c => c.StartsWith("UpdateScore"));
			Assert.Equal(802, game.Query("SELECT TournamentScore FROM Tournaments WHERE TournamentID = $1", 5));
		}
	}

	[Fact]
	public void ABallHitTakesAPlanksHealthOnce()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,5,1,https://example.com/app"))
		{
			game.Enter(1);
			game.Run("wait 6");
			Shoot(game, "Ball1");
			// Speed 3 takes 30 of the plank's 40.
			game.Find("Balls/Ball1").GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
			game.Run("hit Structure(Clone)/Plank1 Balls/Ball1");
			// City 1 uses PlanksHealth[0], which is 40, so 10 remains and the plank stays.
			// Counting the same hit twice would take 60 and remove it.
			Assert.NotNull(game.Find("Structure(Clone)/Plank1"));
			Assert.Equal("3", game.Text("Canvas/GamePanel/score"));
		}
	}
}
