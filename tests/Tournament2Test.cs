/*
 * Plays the free-kick level of tournament 2 using swipes on the ball and trigger or hit events
 * fired straight at colliders. It then checks scores, result dots, sounds, the end popup and host
 * calls. Kicks are separated by waits of 1.5 to 2 seconds before the next swipe.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament2Test
{
	const string DATA = "Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,2,1,https://example.com/app";

	// A swipe up from the ball through screen x 660 (straight) or bending out to x and back.
	static void Kick(Game game, int x)
	{
		// The release point moves a sixth of the bend back toward 660, using integer division: x
		// 900 releases at 700 and x 400 at 617.
		game.Run("mouse down Camera/Ball 660 150", "mouse drag Camera/Ball " + x + " 300", "wait 0.3", "mouse up Camera/Ball " + (660 + (x - 660) / 6) + " 450");
	}

	static string Dot(Game game, int n) { return ((Color32)game.Find("Canvas/GamePanel/Dots/Dot" + n).GetComponent<Image>().color).ToString(); }

	[Fact]
	public void FiveKicksWithTwoGoalsEndInThePopupWithTheTotal()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			Kick(game, 660);
			// The controller's score is read after the kick and before the goal trigger. A middle
			// goal adds 50 to it, and the target hit further down adds 150.
			int total = FreeKick_Controller.instance.score + 50;
			game.Run("trigger Goal/Goals/Middle Camera/Ball");
			Assert.Equal(total.ToString(), game.Text("Canvas/GamePanel/score"));
			game.Run("wait 2");
			Kick(game, 900);
			Assert.True(FreeKickSwipe_.instance.curveRight);
			total += FreeKick_Controller.instance.score + 150;
			// A hit target hides its sprite and spawns hit(Clone).
			game.Run("trigger target(Clone) Camera/Ball");
			Assert.Equal(total.ToString(), game.Text("Canvas/GamePanel/score"));
			Assert.False(game.Find("target(Clone)").GetComponent<SpriteRenderer>().enabled);
			Assert.NotNull(game.Find("hit(Clone)"));
			game.Run("wait 2");
			// The last three kicks hit nothing, so they count as misses. The dots end green,
			// green, red, red, red, and the missed sound plays three times.
			for (int i = 0; i < 3; i++) { Kick(game, 660); game.Run("wait 2"); }
			game.Run("wait 0.5");

			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal(total.ToString(), game.Text("Canvas/EndPopup/score"));
			Assert.Equal(total, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 2, 1));
			string green = new Color32(0, 162, 4, 255).ToString(), red = new Color32(240, 0, 0, 255).ToString();
			Assert.Equal(new[] { green, green, red, red, red }, new[] { Dot(game, 1), Dot(game, 2), Dot(game, 3), Dot(game, 4), Dot(game, 5) });
			// Ball shot sounds are filtered out; the target kick plays both goal and target_hit.
			Assert.Equal(new[] { "goal", "goal", "target_hit", "missed", "missed", "missed" }, Camera.main.audio.played.ConvertAll(c => c.name).FindAll(n => n != "ball_shot"));
			// The game is over: neither a kick behind the popup nor a clock reports the total again.
			Kick(game, 660);
			// The 14 second wait lets any leftover clock run out, yet the host still gets only one
			// UpdateScore call.
			game.Run("wait 14");
			Assert.Single(game.host.hostCalls, c => c.StartsWith("UpdateScore"));
		}
	}

	[Fact]
	public void CitySevensDefendersWearTheTeamsCitySevenArt()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,9999,9999,9999,9999,9999,9999,0,0,2,1,https://example.com/app"))
		{
			game.Enter(7);
			foreach (Transform keeper in game.Find("Keepers").transform)
				Assert.Equal("defender_city7_team1", keeper.GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void ALaterKickReadsItsOwnCurve()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			// The first kick curves right and ends on the crowd. The second, bent to x 400, must
			// set curveLeft and fly with negative x velocity rather than reuse the first kick's
			// curve.
			Kick(game, 900);
			game.Run("hit Camera/Ball Crowd", "wait 2");
			Kick(game, 400);
			Assert.True(FreeKickSwipe_.instance.curveLeft);
			Assert.True(game.Find("Camera/Ball").GetComponent<Rigidbody>().velocity.x < 0);
		}
	}

	[Fact]
	public void EachKickFliesByItsOwnSwipeAndATapOnTheFlyingBallIsNoKick()
	{
		using (Game game = new Game(DATA))
		{
			// Drags to 690 and releases at 720, a slant that Kick cannot produce.
			string[] slanted = { "mouse down Camera/Ball 660 150", "mouse drag Camera/Ball 690 300", "wait 0.3", "mouse up Camera/Ball 720 450", "wait 0.5" };
			game.Enter(1);
			Transform ball = game.Find("Camera/Ball").transform;
			game.Run(slanted);
			Vector3 first = ball.position;
			game.Run("wait 1.5");
			Kick(game, 900);
			game.Run("wait 0.5");
			Vector3 curved = ball.position;
			// A tap with no drag while the ball is flying. After its reset the ball stays put, and
			// dots 3 and 4 still match, so no kick was counted.
			game.Run("mouse down Camera/Ball 660 300", "mouse up Camera/Ball 660 300", "wait 1.5");
			Vector3 spot = ball.position;
			game.Run("wait 1");
			Assert.Equal(spot, ball.position);
			Assert.Equal(Dot(game, 4), Dot(game, 3));
			game.Run(slanted);
			// Repeating the same swipe puts the ball at the same point 0.5 seconds later, and
			// repeating the curved kick lands within 0.05 in x.
			Assert.Equal(first, ball.position);
			game.Run("wait 1.5");
			Kick(game, 900);
			game.Run("wait 0.5");
			Assert.Equal(curved.x, ball.position.x, 0.05f);
		}
	}

	[Fact]
	public void AKicksClockRunningOutEndsTheGameWithTheTotal()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			Kick(game, 660);
			game.Run("trigger Goal/Goals/Left Camera/Ball", "wait 2");
			string total = game.Text("Canvas/GamePanel/score");
			// The ball is still in the air when the clock runs out: its reset starts no new clock.
			for (int i = 0; i < 200 && !game.Text("Canvas/GamePanel/timer").StartsWith("0:"); i++) game.Run("wait 0.1");
			// This kick comes once the timer shows under a second, after polling for up to 20
			// seconds. It adds nothing: the end popup shows the score read before it, and the host
			// gets a single UpdateScore.
			Kick(game, 660);
			game.Run("wait 16");
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal("0:0", game.Text("Canvas/GamePanel/timer"));
			Assert.Equal(total, game.Text("Canvas/EndPopup/score"));
			Assert.Single(game.host.hostCalls, c => c.StartsWith("UpdateScore"));
		}
	}
}
