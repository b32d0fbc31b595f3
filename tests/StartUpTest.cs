/*
 * Checks start-up in two ways. A host data string must land both in the persistent database and on
 * the game manager. The screen-ratio check must read a 4:3 screen as an iPad even under a culture
 * that writes decimals with a comma. Game.Query opens the database file itself, so its asserts see
 * what was stored rather than the manager's fields.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartUpTest
{
	[Fact]
	public void HostDataIsSavedReadBackAndTheMapIsAskedFor()
	{
		// The city scores 500, 300 and zeros are stored under tournament 3, the third field from
		// the end, with 1500 as that tournament's total.
		using (Game game = new Game("Tester,2,1500,7,1,2,500,300,0,0,0,0,0,0,3,1,https://example.com/app"))
		{
			Assert.Equal(500, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 3, 1));
			Assert.Equal(300, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 3, 2));
			Assert.Equal(0, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = $1 AND CityID = $2", 3, 3));
			Assert.Equal(1500, game.Query("SELECT TournamentScore FROM Tournaments WHERE TournamentID = $1", 3));
			RTS_GameManager gm = RTS_GameManager.instance;
			Assert.Equal("Tester", gm.userName);
			Assert.Equal(2, gm.teamID);
			Assert.Equal(2, gm.languageID);
			Assert.Equal(7, gm.rank);
			Assert.Equal(3, gm.tournamentID);
			Assert.Equal("https://example.com/app", gm.chosenLink);
			Assert.Contains("CitiesMap", game.host.scenes);
		}
	}

	[Fact]
	public void AFourToThreeScreenIsAnIPadWhereADecimalCommaIsUsed()
	{
		// The culture and Screen size are set before the Game starts and put back in finally, even
		// when the assertion throws, so later tests do not run under them.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Screen.width = 1024;
		Screen.height = 768;
		try
		{
			using (Game game = new Game())
				Assert.True(ScreenRatio.isiPad());
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
			Screen.width = 1280;
			Screen.height = 720;
		}
	}
}

public class MyQueriesTest
{
	[Fact]
	public void CitiesComeInIndexOrderAndScoresAreKeptPerTournamentAndCity()
	{
		using (Game game = new Game())
		{
			// GetCities(1) and GetCities(2) agree on the sixth city's name and differ on the
			// seventh, the same split as Game.City's shared map for cities 1 to 6.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, MyQueries.instance.GetCities(2).ConvertAll(c => c.cityIndex));
			Assert.Equal(MyQueries.instance.GetCities(1)[5].cityName, MyQueries.instance.GetCities(2)[5].cityName);
			Assert.NotEqual(MyQueries.instance.GetCities(1)[6].cityName, MyQueries.instance.GetCities(2)[6].cityName);
			// The arguments are tournament then city. A score for tournament 4, city 3 leaves
			// tournament 5 city 3 and tournament 4 city 2 at 0, and appears as the third of
			// tournament 4's matches.
			MyQueries.instance.UpdateHighScore(4, 3, 250);
			Assert.Equal(250, MyQueries.instance.GetHighScore(4, 3));
			Assert.Equal(0, MyQueries.instance.GetHighScore(5, 3));
			Assert.Equal(0, MyQueries.instance.GetHighScore(4, 2));
			Assert.Equal(250, MyQueries.instance.GetMatchesByTournamentID(4)[2].highScore);
			// GetTournaments is indexed from zero, so index 5 is tournament 6 and index 4,
			// tournament 5, keeps 0.
			MyQueries.instance.UpdateTotalTournamentScore(6, 900);
			Assert.Equal(900, MyQueries.instance.GetTournaments()[5].tournamentTotalScore);
			Assert.Equal(0, MyQueries.instance.GetTournaments()[4].tournamentTotalScore);
		}
	}
}
