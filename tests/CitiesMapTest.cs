/*
 * Checks the cities map using only host data strings. The first test compares what the map shows
 * for an English team-1 player and for an Arabic team-2 player. The second follows the taps from a
 * locked city, through an open city's start panel into its level, and back out to the host. Each
 * using block builds its own Game, so the blocks share nothing but the statics that Game resets.
 */
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CitiesMapTest
{
	/// <summary>
	/// Reads one city's dot colour. Game.City picks the shared map for cities 1 to 6 and the team's
	/// own map from city 7 on, so this works for either team.
	/// </summary>
	static Color32 Dot(Game game, int city) { return game.Find(Game.City(city) + "/dot").GetComponent<Image>().color; }

	[Fact]
	public void TheMapShowsTheCitiesReachedAndThePlayersRoute()
	{
		// Only the first city score is 9999 and the rest are 0, so city 2 is the furthest reached.
		// The map shows level 2/8 and Jeddah, with magenta dots on cities 1 and 2 but not on 3,
		// and a rank of 0 shows as empty text.
		using (Game game = new Game("Tester,1,0,0,1,1,9999,0,0,0,0,0,0,0,1,1,https://example.com/app"))
		{
			game.Run("wait 0.5");
			Assert.Equal("level 2/8", game.Find("CitiesMap/Footer/levelNumber").GetComponent<Text>().text);
			Assert.Equal("Jeddah", game.Find("CitiesMap/Footer/cityName").GetComponent<Text>().text);
			Assert.Equal("", game.Find("CitiesMap/Header/rank").GetComponent<Text>().text);
			Assert.Equal(new Color32(226, 0, 122, 255).ToString(), Dot(game, 1).ToString());
			Assert.Equal(new Color32(226, 0, 122, 255).ToString(), Dot(game, 2).ToString());
			Assert.NotEqual(new Color32(226, 0, 122, 255).ToString(), Dot(game, 3).ToString());
			Assert.Equal(Color.white, game.Find(Game.City(1) + "/path").GetComponent<Image>().color);
			Assert.NotEqual(Color.white, game.Find(Game.City(2) + "/path").GetComponent<Image>().color);
			Assert.True(game.Find("CitiesMap/MapPanel/Team1Map").activeInHierarchy);
			Assert.False(game.Find("CitiesMap/MapPanel/Team2Map").activeInHierarchy);
		}
		// With 2 in the team and language fields and rank 7, the same level and city texts come
		// out in Arabic through ArabicFixer. Team 2's seventh city sits on Team2Map, and the rank
		// text shows 7.
		using (Game game = new Game("Tester,2,1500,7,1,2,9999,0,0,0,0,0,0,0,1,1,https://example.com/app"))
		{
			game.Run("wait 0.5");
			Assert.Equal("2/8 " + ArabicFixer.Fix("مستوى", false, false), game.Find("CitiesMap/Footer/levelNumber").GetComponent<Text>().text);
			Assert.Equal(ArabicFixer.Fix("جدة", false, false), game.Find("CitiesMap/Footer/cityName").GetComponent<Text>().text);
			Assert.Equal(ArabicFixer.Fix("لندن", false, false), game.Find("CitiesMap/MapPanel/Team2Map/City7/text").GetComponent<Text>().text);
			Assert.Equal("7", game.Find("CitiesMap/Header/rank").GetComponent<Text>().text);
			Assert.False(game.Find("CitiesMap/MapPanel/Team1Map").activeInHierarchy);
		}
	}

	[Fact]
	public void AnOpenCityStartsItsLevelALockedOneDoesNotAndHomeEndsTheActivity()
	{
		using (Game game = new Game("Tester,1,0,0,1,1,9999,0,0,0,0,0,0,0,1,1,https://example.com/app"))
		{
			// City 4 lies past the reached city 2, so the tap opens the locked popup instead of a
			// level. After Back and 3 seconds the scene is still CitiesMap.
			game.Run("wait 0.5", "click " + Game.City(4));
			Assert.True(game.Find("CitiesMap/LockedPopup/EN").activeSelf);
			Assert.Equal("THE CITY OF DOHA IS LOCKED", game.Find("CitiesMap/LockedPopup/EN/message").GetComponent<Text>().text);
			game.Run("click CitiesMap/LockedPopup/Back", "wait 3");
			Assert.Equal("CitiesMap", Engine.sceneName);

			// The start panel is still on the map at 1.5 seconds, and the level loads within the
			// next second with city 2 kept as the selected city. Game.Enter's 2.1 second wait
			// covers this.
			game.Run("click " + Game.City(2), "wait 1.5");
			Assert.Equal("2/8", game.Find("CitiesMap/StartPanel/levelNumber").GetComponent<Text>().text);
			Assert.Equal("start_1_city2", game.Find("CitiesMap/StartPanel/Background").GetComponent<Image>().sprite.name);
			Assert.Equal("CitiesMap", Engine.sceneName);
			game.Run("wait 1");
			Assert.Equal("Tournament_1", Engine.sceneName);
			Assert.Equal(2, RTS_GameManager.instance.GetSelectedCityID());

			// Back on the map, Escape sends the host exactly one call, finishActivity.
			game.Run("send Canvas LoadingCitiesMap", "wait 0.5", "key Escape");
			Assert.Equal(new[] { "finishActivity" }, game.host.hostCalls);
		}
	}
}
