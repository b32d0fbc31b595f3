// Tournament_8: Memory.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Builds the memory game: a tap sound on the canvas and a cell button prefab. It wires a
	/// GeneratingPlayer to the board, timer, score and sounds, then adds a popup and five dots for
	/// BattleBallNavigation.
	/// </summary>
	static void Tournament8()
	{
		CommonUI ui = LevelCanvas();
		GameObject canvas = ui.gameObject;
		canvas.AddComponent<AudioSource>().clip = new AudioClip("tap");

		// The cell prefab: a button tagged "Button" whose child "Image" shows what stands there.
		Button cell = Build.Btn("Cell", null, null);
		cell.tag = "Button";
		cell.GetComponent<Image>().sprite = Build.Art("cell");
		cell.gameObject.AddComponent<Cell>();
		Build.Off(Build.Img("Image", cell.gameObject).gameObject);
		// The result of Engine.Prefab is not kept; game.player refers to cell.gameObject itself.
		Engine.Prefab(cell.gameObject);

		GameObject memory = Build.Obj("Memory", null, typeof(AudioSource), typeof(GeneratingPlayer));
		GeneratingPlayer game = memory.GetComponent<GeneratingPlayer>();
		game.player = cell.gameObject;
		game.gridParent = Build.UI("Board", canvas);
		game.gameCanvasParent = Build.UI("Grid", game.gridParent, typeof(GridLayoutGroup));
		game.canvasAudioSource = canvas;
		game.timerLabel = canvas.transform.Find("GamePanel/timer").GetComponent<Text>();
		// BattleBallNavigation copies these three values in Start and restores them before every
		// match, so each match starts from 10 seconds.
		game.timerLabel.text = "10:0";
		game.seconds = 10;
		game.milliseconds = 100;
		game.score_Label = ui.score_txt;
		game.NumberOfPlayersText = Build.Label("Players", canvas);
		game.extraPointsImage = Build.Off(Build.Img("ExtraPoints", canvas, Build.Art("extra_points")).gameObject);
		// 0 a player, 1 a wrong tap, 2 a tap, 3 a player found.
		game.playersImages = new[] { Build.Art("player"), Build.Art("wrong"), Build.Art("tap"), Build.Art("found") };
		game.winningAudio = new AudioClip("win");
		game.winningAudio2 = new AudioClip("win_fast");
		game.losingAudio = new AudioClip("lose");

		GameObject popup = game.popupPanel = Build.Off(Build.UI("Popup", canvas));
		Build.Label("English Text", popup);
		Build.Label("Arabic Text", popup);
		Build.Label("+1", popup);

		GameObject dots = Build.UI("Dots", canvas);
		BattleBallNavigation navigation = dots.AddComponent<BattleBallNavigation>();
		navigation.dotsArray = new Image[5];
		// One dot per match: BattleBallNavigation colours dotsArray[gameCounter - 1], so match 1
		// uses dot1 and match 5 dot5.
		for (int i = 0; i < 5; i++) navigation.dotsArray[i] = Build.Img("dot" + (i + 1), dots, Build.Art("dot"));
	}
}
