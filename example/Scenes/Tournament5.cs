// Tournament_5: Angry fan.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament5()
	{
		LevelCanvas();
	}
}
