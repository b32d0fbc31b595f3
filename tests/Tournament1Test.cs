/*
 * Plays the penalty level of tournament 1, city 1, through host commands. The tests cover pausing,
 * muting across a rematch, the end popup's scoring and host calls, sharing links, and full rounds
 * where a shown ball is tapped or left to run out. Each test starts from DATA, where every city
 * score is 0, and Game.Enter taps the city and waits for the level to load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tournament1Test
{
	/// <summary>
	/// All eight city scores are 0 and the tournament field is 1, so city 1 is the level reached
	/// and every best starts at 0.
	/// </summary>
	const string DATA = "Tester,1,0,0,1,1,0,0,0,0,0,0,0,0,1,1,https://example.com/app";

	[Fact]
	public void PauseResumesAndMuteIsKeptAcrossARematch()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			Assert.Equal("LEVEL 1", game.Text("Canvas/GamePanel/level"));
			Assert.Equal("Riyadh", game.Text("Canvas/GamePanel/cityName"));
			Assert.Equal("logo_real", game.Find("Canvas/GamePanel/teamLogo").GetComponent<Image>().sprite.name);
			// Pausing stops time: timeScale is near 0 while the popup is open, and Escape closes
			// it and puts timeScale back to 1.
			game.Run("click Canvas/GamePanel/Pause");
			Assert.True(game.Find("Canvas/PausePopup").activeSelf);
			Assert.True(Time.timeScale < 0.001f);
			game.Run("key Escape");
			Assert.False(game.Find("Canvas/PausePopup").activeSelf);
			Assert.Equal(1f, Time.timeScale);
			// The rematch loads a second Tournament_1 after the two scenes before it, and the mute
			// chosen beforehand survives the reload: volume 0, mute icon shown, music icon hidden.
			game.Run("click Canvas/GamePanel/MusicButton/music", "key Escape", "click Canvas/PausePopup/Rematch", "wait 0.1");
			Assert.Equal(new[] { "Tournament_1", "Tournament_1" }, game.host.scenes.Skip(2));
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(game.Find("Canvas/GamePanel/MusicButton/mute").activeSelf);
			Assert.False(game.Find("Canvas/GamePanel/MusicButton/music").activeSelf);
		}
	}

	[Fact]
	public void EndOfCitySavesTheBestAndTellsTheHostOfWins()
	{
		using (Game game = new Game(DATA))
		{
			// Lost (still the best), first win, replayed below the best, replayed above it (all added).
			var plays = new[] {
				(score: 250, title: "You lost this city try to play again", child: "lose", best: 250L, total: 0L, calls: 0),
				(score: 420, title: "City accomplished your total score is", child: "win", best: 420L, total: 420L, calls: 1),
				(score: 380, title: "You didn't break your current score", child: "win", best: 420L, total: 420L, calls: 1),
				(score: 450, title: "You have accomplished a new highscore", child: "win", best: 450L, total: 870L, calls: 2) };
			game.Enter(1);
			// The required score is 300. 250 loses but is still stored as the first best. 380 wins
			// below the 420 best, so neither the best, the total nor the host calls change. 450
			// beats the best, and the tournament total grows by the whole 450: 420 + 450 = 870.
			foreach (var play in plays)
			{
				// Opens the end popup directly with a score instead of playing a round; the
				// Rematch at the end of each pass reloads the level for the next one.
				CommonUI.instance.OpenEndPopup(play.score);
				game.Run("wait 0.5");
				Assert.True(game.Find("Canvas/EndPopup/" + play.child).activeSelf);
				Assert.Equal(play.title, game.Text("Canvas/EndPopup/title_EN"));
				Assert.Equal(play.score + " " + play.best + " 300", game.Text("Canvas/EndPopup/score") + " " + game.Text("Canvas/EndPopup/best") + " " + game.Text("Canvas/EndPopup/required"));
				Assert.Equal(play.best, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 1, 1));
				Assert.Equal(play.total, game.Query("SELECT TournamentScore FROM Tournaments WHERE TournamentID = $1", 1));
				Assert.Equal(play.calls, game.host.hostCalls.Count);
				game.Run("click Canvas/EndPopup/Rematch", "wait 0.1");
			}
			// Each UpdateScore carries the tournament total, then 1, then the eight city bests,
			// then the tournament ID. Only the two winning new bests reached the host.
			Assert.Equal(new[] { "UpdateScore 420,1,420,0,0,0,0,0,0,0,1", "UpdateScore 870,1,450,0,0,0,0,0,0,0,1" }, game.host.hostCalls);
			// After the city was won, the PlayerPrefs key for city 1 of tournament 1 holds 1.
			Assert.Equal(1, PlayerPrefs.GetInt("City_1_Tournament_1"));
		}
	}

	[Fact]
	public void SharingOpensTheTwoUrlsWithTheTotal()
	{
		using (Game game = new Game(DATA))
		{
			game.Enter(1);
			CommonUI.instance.OpenEndPopup(420);
			game.Run("wait 0.5", "click Canvas/EndPopup/Facebook", "click Canvas/EndPopup/Twitter");
			// Both links carry the score 420. The Facebook one also carries the link from DATA and
			// writes spaces as %20, while the tweet writes them as + and ends with the English
			// language code.
			Assert.StartsWith("https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=https://example.com/app&name=My%20New%20Score&caption=I%20just%20got%20420%20as%20score%20in%20penalty%20game%20of", game.host.urls[0]);
			Assert.StartsWith("http://twitter.com/intent/tweet?text=I+just+got+420+as+score+in+penalty+game+of", game.host.urls[1]);
			Assert.EndsWith("&lang=en", game.host.urls[1]);
		}
	}

	[Fact]
	public void ARoundWhoseClockRanOutTakesNoMoreShots()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(1);
			game.Enter(1);
			// Polls for up to 10 seconds until the penalty popup opens by itself, which happens
			// once the round's clock runs out with no tap.
			for (int i = 0; i < 100 && !game.Find("Canvas/PenaltyPopup").activeSelf; i++) game.Run("wait 0.1");
			// The target still showing its ball is the one with Ball on and Gloves off. Tapping it
			// after time is up still gives GOAL MISSED and leaves the score at 0.
			string shown = Enumerable.Range(1, 7).Select(t => "Canvas/GamePanel/Targets/Target" + t)
				.First(t => game.Find(t + "/Ball").activeSelf && !game.Find(t + "/Gloves").activeSelf);
			game.Run("click " + shown);
			Assert.Equal("GOAL MISSED", game.Text("Canvas/PenaltyPopup/title_EN"));
			Assert.Equal("0", game.Text("Canvas/GamePanel/score"));
		}
	}

	[Fact]
	public void PenaltyIsPlayedToItsEndByTappingTheBall()
	{
		using (Game game = new Game(DATA))
		{
			Random.InitState(3);
			game.Enter(1);
			int total = 0;
			for (int round = 1; round <= 5; round++)
			{
				if (round == 3)
				{
					// Nobody taps: the clock runs out and the round is missed.
					for (int i = 0; i < 100 && !game.Find("Canvas/PenaltyPopup").activeSelf; i++) game.Run("wait 0.1");
					// Round 3 is left untapped, so the timer reaches 0:0 and the third dot,
					// sibling #2, turns red.
					Assert.Equal("0:0", game.Text("Canvas/GamePanel/timer"));
					Assert.Equal("GOAL MISSED", game.Text("Canvas/PenaltyPopup/title_EN"));
					Assert.Equal(new Color32(240, 0, 0, 255), (Color32)game.Find("Canvas/GamePanel/Dots/#2").GetComponent<Image>().color);
					game.Run("wait 2.1");
					continue;
				}
				string target = null;
				// Polls every 0.05 seconds, for up to 5 seconds, until some target shows the ball
				// without gloves.
				for (int i = 0; i < 100 && target == null; i++)
				{
					game.Run("wait 0.05");
					target = Enumerable.Range(1, 7).Select(t => "Canvas/GamePanel/Targets/Target" + t)
						.FirstOrDefault(t => game.Find(t + "/Ball").activeSelf && !game.Find(t + "/Gloves").activeSelf);
				}
				// The clock shown at the tap; the hundredths have run one further since, and a goal adds one.
				int[] clock = game.Text("Canvas/GamePanel/timer").Split(':').Select(int.Parse).ToArray();
				game.Run("click " + target);
				Assert.Equal("GOAAAL !!!", game.Text("Canvas/PenaltyPopup/title_EN"));
				Assert.Equal(new Color32(0, 162, 4, 255), (Color32)game.Find("Canvas/GamePanel/Dots/#" + (round - 1)).GetComponent<Image>().color);
				// The two off-by-ones in the comment above cancel, so a goal scores the clock read
				// at the tap as seconds × 100 plus hundredths: "3:42" adds 342.
				total += 100 * clock[0] + clock[1];
				Assert.Equal(total.ToString(), game.Text("Canvas/GamePanel/score"));
				// Waits out the goal popup before the next round. After round 5, another 0.5
				// seconds brings up the end popup with the summed total.
				game.Run("wait 3.1");
			}
			game.Run("wait 0.5");
			Assert.True(game.Find("Canvas/EndPopup").activeSelf);
			Assert.Equal(total.ToString(), game.Text("Canvas/EndPopup/score"));
		}
	}
}
