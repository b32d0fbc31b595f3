// The host's scenes, built in code with only the objects, fields and wiring the scripts use.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("Start", StartScene);
		Engine.RegisterScene("CitiesMap", CitiesMap);
		Engine.RegisterScene("Tournament_1", Tournament1);
		Engine.RegisterScene("Tournament_2", Tournament2);
		Engine.RegisterScene("Tournament_3", Tournament3);
		Engine.RegisterScene("Tournament_4", Tournament4);
		Engine.RegisterScene("FlappyBall", Tournament4);
		Engine.RegisterScene("Tournament_5", Tournament5);
		Engine.RegisterScene("Tournament_6", Tournament6);
		Engine.RegisterScene("Tournament_7", Tournament7);
		Engine.RegisterScene("Tournament_8", Tournament8);
	}

	/// <summary>The manager that lives through every scene, and the emulation button.</summary>
	static void StartScene()
	{
		GameObject manager = Build.Obj("RTS_GameManager", null, typeof(DBManager), typeof(RTS_GameManager), typeof(MyQueries));
		RTS_GameManager gm = manager.GetComponent<RTS_GameManager>();
		gm.teamID = 1;
		gm.languageID = 1;
		gm.tournamentID = 1;
		Build.Obj("ScreenRatio", null, typeof(ScreenRatio));
		Button emulation = Build.Btn("NativeEmulation", null, null);
		emulation.onClick.AddListener(emulation.gameObject.AddComponent<NativeEmulation>().NativeCall);
	}
}
