// Tournament_8: Memory.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	static void Tournament8()
	{
		LevelCanvas();
	}
}
