// Tournament_3: Football maze.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament3()
	{
		LevelCanvas();
	}
}
