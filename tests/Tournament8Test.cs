/*
 * Plays the memory grid of tournament 8, where players are shown on a grid of buttons, hidden, and
 * then have to be found by tapping. Play and Points drive one match and read its result. The tests
 * check scoring, the clock, and where players are placed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament8Test
{
	const string DATA = "Tester,1,0,0,1,1,200,0,0,0,0,0,0,0,8,1,https://example.com/app";

	/// <summary>
	/// Polls every 0.1 seconds for up to 40 seconds, and returns without failing if the condition
	/// never holds.
	/// </summary>
	static void Until(Game game, System.Func<bool> done) { for (int i = 0; i < 400 && !done(); i++) game.Run("wait 0.1"); }

	/// <summary>Waits for the players to hide, taps right players and wrong empty cells, and
	/// returns what the match's popup says once it opens; then waits for it to close.</summary>
	static string Play(Game game, int right, int wrong)
	{
		Transform grid = game.Find("Canvas/Board/Grid").transform;
		GameObject popup = game.Find("Canvas/Popup");
		// The cells' buttons become enabled once the players are hidden. A cell counts as a player
		// when its first child is named Player.
		Until(game, () => grid.GetChild(0).GetComponent<Button>().enabled);
		int[] players = Enumerable.Range(0, grid.childCount).Where(i => grid.GetChild(i).GetChild(0).name == "Player").ToArray();
		int[] empty = Enumerable.Range(0, grid.childCount).Where(i => grid.GetChild(i).GetChild(0).name != "Player").ToArray();
		foreach (int i in players.Take(right).Concat(empty.Take(wrong))) game.Run("click Canvas/Board/Grid/#" + i);
		Until(game, () => popup.activeSelf);
		// After a miss the "+1" text is empty, which leaves the trailing space in "YOU MISSED! ".
		string said = game.Text("Canvas/Popup/English Text") + " " + game.Text("Canvas/Popup/+1");
		Until(game, () => !popup.activeSelf);
		return said;
	}

	/// <summary>
	/// Gives the number after the first '+': "GOAL!!! +120" gives 120, and a text with no '+' gives
	/// 0.
	/// </summary>
	static int Points(string said) { return said.Contains('+') ? int.Parse(said.Substring(said.IndexOf('+') + 1)) : 0; }

	[Fact]
	public void FiveMatchesAreScoredAndEndInThePopupWithTheTotal()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(8);
			game.Enter(2);
			// City 2's grid has 25 cells and 4 players.
			Assert.Equal(25, game.Find("Canvas/Board/Grid").transform.childCount);
			Assert.Equal("4", game.Text("Canvas/Players"));

			string perfect = Play(game, 4, 0);
			Assert.StartsWith("GOAL!!! +", perfect);
			Assert.True(game.Find("Canvas/ExtraPoints").activeSelf);
			string half = Play(game, 2, 2);
			Assert.StartsWith("GOAL!!! +", half);
			Assert.True(Points(half) < Points(perfect));
			// One right tap with three wrong ones misses, and so does tapping nothing.
			Assert.Equal("YOU MISSED! ", Play(game, 1, 3));
			Assert.Equal("YOU MISSED! ", Play(game, 0, 0));
			string last = Play(game, 4, 0);
			game.Run("wait 0.5");

			int total = Points(perfect) + Points(half) + Points(last);
			Color32[] dots = Enumerable.Range(1, 5).Select(i => (Color32)game.Find("Canvas/Dots/dot" + i).GetComponent<Image>().color).ToArray();
			// Green dots have g 162 and red ones 0, so the dots read goal, goal, miss, miss, goal.
			Assert.Equal(new byte[] { 162, 162, 0, 0, 162 }, dots.Select(c => c.g));
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal(total.ToString(), game.Text("Canvas/EndPopup/score"));
			Assert.Equal(total.ToString(), game.Text("Canvas/GamePanel/score"));
			Assert.Equal(total, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 8, 2));
		}
	}

	[Fact]
	public void AMatchWhoseClockRanOutTakesNoMoreTaps()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(8);
			game.Enter(2);
			Transform grid = game.Find("Canvas/Board/Grid").transform;
			Until(game, () => grid.GetChild(0).GetComponent<Button>().enabled);
			int[] players = Enumerable.Range(0, grid.childCount).Where(i => grid.GetChild(i).GetChild(0).name == "Player").ToArray();
			foreach (int i in players.Take(3)) game.Run("click Canvas/Board/Grid/#" + i);
			Until(game, () => game.Text("Canvas/GamePanel/timer") == "0:0");
			// Tapping the fourth player after the clock reached 0:0 does not complete the match;
			// it counts as a miss, and the first dot turns red.
			game.Run("click Canvas/Board/Grid/#" + players[3]);
			Until(game, () => game.Find("Canvas/Popup").activeSelf);
			Assert.Equal("YOU MISSED!", game.Text("Canvas/Popup/English Text"));
			Assert.Equal(new Color32(240, 0, 0, 255), (Color32)game.Find("Canvas/Dots/dot1").GetComponent<Image>().color);
		}
	}

	[Fact]
	public void PlayersNeverStandSideBySideAndReachEveryRowAndColumn()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(3);
			game.Enter(1);
			bool[] rows = new bool[4], columns = new bool[4];
			for (int n = 0; n < 60; n++)
			{
				game.Run("send Canvas/Dots NextMatch");
				GameObject[,] cells = GeneratingPlayer.instance.playerObjects;
				// The 4 by 4 cells sit inside a 6 by 6 array with an empty border, so the
				// neighbours of edge cells can be read without bounds checks.
				bool[,] player = new bool[6, 6];
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++)
						player[r + 1, c + 1] = cells[r, c].transform.GetChild(0).name == "Player";
				int count = 0;
				for (int r = 1; r <= 4; r++)
					for (int c = 1; c <= 4; c++)
						if (player[r, c])
						{
							count++;
							rows[r - 1] = columns[c - 1] = true;
							// No two players touch along a row or column, and each match has
							// exactly 3. Over 60 matches every row and every column gets at least
							// one player.
							Assert.False(player[r - 1, c] || player[r + 1, c] || player[r, c - 1] || player[r, c + 1]);
						}
				Assert.Equal(3, count);
			}
			Assert.All(rows.Concat(columns), Assert.True);
		}
	}
}
