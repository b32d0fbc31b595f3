// Tournament_4: Flappy ball.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament4()
	{
		LevelCanvas();
	}
}
