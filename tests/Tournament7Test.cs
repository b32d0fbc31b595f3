/*
 * Plays the catcher level of tournament 7 in city 2. A touch moves the player, caught balls, a
 * bomb and a ball on the ground change the score, and the clock ends the round.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament7Test
{
	[Fact]
	public void CatchesAStreakABombAndAMissThenTheClockEndsTheRound()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,9999,0,0,0,0,0,0,0,7,1,https://example.com/app"))
		{
			Random.InitState(7);
			game.Enter(2);
			game.Run("touch 320 100", "wait 0.1", "touch end");
			// A touch at screen x 320 puts the player at x -4.44, wearing city 2's catcher sprite.
			Assert.Equal(-4.44f, game.Find("player").transform.position.x, 2);
			Assert.Equal("catcher_2", game.Find("player").GetComponent<SpriteRenderer>().sprite.name);

			// (70 x 2) / 4 = 35 a catch, 50 more on the fifth in a row; (20 x 2) / 3 = 13 a bomb or a miss.
			for (int i = 0; i < 5; i++) game.Run("trigger player Ball(Clone)", "wait 1.1");
			Assert.Equal("225", game.Text("Canvas/GamePanel/score"));
			// A bomb and a ball on the ground take 13 each (225 − 26 = 199) and reset the catch
			// counter.
			game.Run("trigger player Bomb(Clone)", "trigger Ball(Clone) Ground");
			Assert.Equal("199", game.Text("Canvas/GamePanel/score"));
			Assert.Equal(0, CollisonDetector.instance.counter);

			// 15 displayed seconds of 99 one-frame ticks each.
			game.Run("wait 18");
			Assert.False(game.Find("Canvas/EndPopup").activeSelf);
			game.Run("wait 2");
			Assert.Equal("0:0", game.Text("Canvas/GamePanel/timer"));
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal("199", game.Text("Canvas/EndPopup/score"));
			Assert.Equal(199, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 7, 2));
		}
	}
}
