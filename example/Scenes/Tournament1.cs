// Tournament_1: Penalty.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament1()
	{
		LevelCanvas();
	}
}
