// Tournament_2: Free kick.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament2()
	{
		LevelCanvas();
	}
}
