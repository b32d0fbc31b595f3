// Tournament_6: Tiny goalie.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament6()
	{
		LevelCanvas();
	}
}
