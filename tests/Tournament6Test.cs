/*
 * Plays the goalie level of tournament 6. Catches, a streak, an X2 power-up and a conceded goal
 * move the manager's Score, and the length of the round clock depends on the city's difficulty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament6Test
{
	[Fact]
	public void CatchesAStreakAPowerUpAndAGoalThenTheClockEndsTheRound()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,6,1,https://example.com/app"))
		{
			Random.InitState(6);
			game.Enter(1);
			TinyGoalieManager m = TinyGoalieManager.Instance;
			Assert.StartsWith("17:", game.Text("Canvas/GamePanel/timer"));
			game.Run("send Field/Goalie Down_UpButton", "wait 0.5", "send Field/Goalie Up_UpButton");
			Assert.True(game.Find("Field/Goalie").transform.localPosition.y > 1);

			// Five catches: 10 and the quick-catch bonus each, the streak bonus at the fourth, a full bar at the fifth.
			for (int i = 1; i <= 5; i++)
			{
				float t = game.Find("Field/Ball(Clone)").GetComponent<BallScript>().timeScoreAdding;
				int before = m.Score;
				game.Run("hit Field/Goalie Field/Ball(Clone)");
				// A catch scores 10, plus 20 for each second of 1.2 left after the ball's
				// timeScoreAdding, cut to an integer, plus 20 on the fourth catch: at t 0.5 that
				// is 10 + 14 = 24.
				Assert.Equal(before + 10 + (int)((1.2f - t) * 20f) + (i == 4 ? 20 : 0), m.Score);
				if (i == 4) Assert.Equal("20", game.Text("Canvas/GamePanel/streak"));
				game.Run("wait 1.2");
			}
			Assert.Equal("X2", game.Text("Field/PowerUp(Clone)/text"));
			game.Run("trigger Field/Goalie Field/PowerUp(Clone)");
			Assert.Equal(2, m.Multiplication);
			Assert.False(game.Find("Field/PowerUpPool/PowerUp(Clone)").activeSelf);

			int score = m.Score;
			game.Run("trigger Field/Ball(Clone) Field/Goal", "hit Field/Ball(Clone) Field/Goal");
			// Under X2 a conceded goal costs (10 + 5) × 2 = 30 points; the streak reads 4 and the
			// minus text -28.
			Assert.Equal(score - (10 + 5) * 2, m.Score);
			Assert.Equal(4, m.streak);
			Assert.Equal("-28", game.Text("Canvas/GamePanel/minus"));

			// The game is still running after 15 seconds, and 15 seconds later it ends with the
			// timer at 0:0.
			game.Run("wait 15");
			Assert.True(m.Game);
			game.Run("wait 15");
			Assert.Equal("0:0", game.Text("Canvas/GamePanel/timer"));
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal(m.Score.ToString(), game.Text("Canvas/EndPopup/score"));
			Assert.Equal(m.Score, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 6, 1));
		}
	}

	[Fact]
	public void TeamTwoReadsItsRowsAndTheRoundGrowsTwoSecondsADifficulty()
	{
		using (Game game = new Game("Tester,2,0,0,1,1,9999,9999,9999,9999,9999,9999,0,0,6,1,https://example.com/app"))
		{
			game.Enter(7);
			TinyGoalieManager m = TinyGoalieManager.Instance;
			// City 7 on team 2 starts at 29 seconds, 12 more than city 1's 17, which is 2 seconds
			// for each of the 6 difficulty steps between them.
			Assert.StartsWith("29:", game.Text("Canvas/GamePanel/timer"));
			Assert.Equal("goalie8", game.Find("Field/Goalie").GetComponent<SpriteRenderer>().sprite.name);

			// Emptying cities_RM and zeroing Difficulty shows that team 2's difficulty does not
			// come from that list: IdentifyingDifficulty still finds 7.
			m.cities_RM = new LevelItem[0];
			m.Difficulty = 0;
			game.Run("send TinyGoalie IdentifyingDifficulty");
			Assert.Equal(7, m.Difficulty);
		}
	}
}
