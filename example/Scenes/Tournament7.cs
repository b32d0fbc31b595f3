// Tournament_7: Catching ball.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament7()
	{
		LevelCanvas();
	}
}
