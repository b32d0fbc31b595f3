using UnityEngine;
using Xunit;

public class StartUpTest
{
	[Fact]
	public void HostDataIsSavedReadBackAndTheMapIsAskedFor()
	{
		using (Game game = new Game("Tester,2,1500,7,1,2,500,300,0,0,0,0,0,0,3,1,https://example.com/app"))
		{
			Assert.Equal(500, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = 3 AND CityID = 1"));
			Assert.Equal(300, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = 3 AND CityID = 2"));
			Assert.Equal(0, game.Query("SELECT HightScore FROM Matches WHERE TournamentID = 3 AND CityID = 3"));
			Assert.Equal(1500, game.Query("SELECT TournamentScore FROM Tournaments WHERE TournamentID = 3"));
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
}
