// CitiesMap: the map of the tournament's cities.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void CitiesMap()
	{
	}
}
