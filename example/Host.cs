// The host phone app around the game: starts it, hands it the player's data, prints what the game
// hands back, and plays the commands of the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Default player record. Program passes it when started without an argument, and Start sends
	/// it unchanged as the argument of the manager's LoadScene message.
	/// </summary>
	public const string NewPlayer = "Player,1,0,0,1,1,0,0,0,0,0,0,0,0,1,1,https://example.com/app";
	/// <summary>
	/// These four lists are filled only by the handlers that Start assigns to Engine. Each entry is
	/// also printed, so callers can inspect the lists after Run.
	/// </summary>
	public readonly List<string> errors = new List<string>();
	public readonly List<string> hostCalls = new List<string>();
	public readonly List<string> urls = new List<string>();
	public readonly List<string> scenes = new List<string>();
	readonly Action<string> print;

	public Host(Action<string> print) { this.print = print; }

	/// <summary>Starts the game as the phone does and sends it the player's data.</summary>
	public void Start(string persistentFolder, string data)
	{
		Engine.Reset();
		// The folder is created before persistentDataPath points at it, so the game finds it
		// already there.
		Directory.CreateDirectory(persistentFolder);
		Application.persistentDataPath = persistentFolder;
		print("persistent folder: " + persistentFolder);
		Engine.Logged = (type, message) =>
		{
			// Only error logs are kept. Every other log type is neither recorded nor printed.
			if (type != LogType.Error) return;
			errors.Add(message);
			print("error: " + message);
		};
		Engine.SceneLoaded = name => { scenes.Add(name); print("scene: " + name); };
		Engine.HostCall = (method, args) =>
		{
			// Arguments are formatted with the invariant culture so numbers print with a dot on
			// any machine locale. Trim drops the trailing space when there are no arguments, so a
			// method "Quit" with no args is recorded as "Quit".
			string call = (method + " " + string.Join(",", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)))).Trim();
			hostCalls.Add(call);
			print("host: " + call);
		};
		Engine.UrlOpened = url => { urls.Add(url); print("url: " + url); };
		Scenes.RegisterAll();
		Engine.LoadScene("Start");
		// Runs frames until the manager's component is enabled, capped at 600 so a manager that
		// never enables cannot hang the start; after the cap Start carries on anyway.
		for (int i = 0; i < 600 && !RTS_GameManager.instance.enabled; i++) Engine.Frame();
		RTS_GameManager.instance.gameObject.SendMessage("LoadScene", data);
		// Records how many scenes have loaded, then runs up to 120 frames until a further load is
		// reported. Start therefore returns once the data has led to a new scene, or when the cap
		// runs out.
		int loads = scenes.Count;
		for (int i = 0; i < 120 && scenes.Count == loads; i++) Engine.Frame();
	}

	/// <summary>An object by its path from a scene root: names, or #N for the N-th child.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		// For example, "CitiesMap/Footer/PlayNow" walks children by name from root CitiesMap, and
		// "Canvas/#0" takes the first child. Roots sharing the first name are tried in order until
		// one resolves the whole path.
		foreach (GameObject root in Engine.SceneRoots().Where(r => r.name == parts[0]))
		{
			Transform t = root.transform;
			for (int i = 1; i < parts.Length && t != null; i++)
				t = parts[i].StartsWith("#") ? (int.Parse(parts[i].Substring(1)) < t.childCount ? t.GetChild(int.Parse(parts[i].Substring(1))) : null) : t.Find(parts[i]);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	static object Arg(string text)
	{
		int i;
		float f;
		string[] xy = text.Split(',');
		// Tries int, then float, then an "x,y" pair, then falls back to the raw text: "3" becomes
		// 3, "2.5" becomes 2.5f, "1,2" becomes Vector2(1,2). A bad second half such as "1,x"
		// throws FormatException.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return new Vector2(f, float.Parse(xy[1], CultureInfo.InvariantCulture));
		return text;
	}

	static float Num(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line; what it shows goes to print.</summary>
	public void Run(string line)
	{
		// Runs of spaces count as one separator. Blank lines and lines starting with # do nothing.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try
		{
			switch (w[0])
			{
				// wait, show, look and unknown commands return before the trailing Frame. Every
				// other command runs one frame after its action so its effects take hold.
				case "wait": Engine.Run(Num(w[1])); return;
				case "show": Show(); return;
				case "look": Look(Need(string.Join(" ", w.Skip(1)))); return;
				case "click": Click(Need(string.Join(" ", w.Skip(1)))); break;
				case "send":
					// The path and message are single words, unlike look and click, which join
					// every remaining word. With no further words the message is sent with null.
					Need(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(string.Join(" ", w.Skip(3))) : null);
					break;
				case "mouse":
					Input.mousePosition = new Vector3(Num(w[3]), Num(w[4]), 0);
					// Form is "mouse down|drag|up path x y". Any word other than down or drag
					// sends OnMouseUp.
					Engine.Send(Need(w[2]), w[1] == "down" ? "OnMouseDown" : w[1] == "drag" ? "OnMouseDrag" : "OnMouseUp");
					break;
				case "touch":
					if (w[1] == "end") Input.TouchEnd();
					else Input.TouchAt(new Vector2(Num(w[1]), Num(w[2])));
					break;
				// The key is parsed by its KeyCode name. An unknown name throws ArgumentException,
				// which is reported as a bad command.
				case "key": Input.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
				case "hit": Hit(Need(w[1]), Need(w[2])); break;
				case "trigger": Trigger(Need(w[1]), Need(w[2]), "Enter"); break;
				case "exit": Trigger(Need(w[1]), Need(w[2]), "Exit"); break;
				default: print("unknown command: " + w[0]); return;
			}
			Engine.Frame();
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
		{
			print("bad command: " + line + " (" + e.Message + ")");
		}
	}

	static GameObject Need(string path)
	{
		GameObject go = Find(path);
		if (go == null) throw new KeyNotFoundException("no object " + path);
		return go;
	}

	void Click(GameObject go)
	{
		Button b = go.GetComponent<Button>();
		// The click happens only for an enabled, interactable Button on an object active in the
		// hierarchy. Otherwise the path is printed instead. Invoke calls the listeners directly.
		if (b == null || !b.enabled || !b.interactable || !go.activeInHierarchy) print("not clickable: " + PathOf(go.transform));
		else b.onClick.Invoke();
	}

	static bool Is2D(GameObject go) { return go.GetComponent<Collider2D>() != null || go.GetComponent<Rigidbody2D>() != null; }

	static Vector3 Velocity(GameObject go)
	{
		if (go.GetComponent<Rigidbody2D>() != null) return go.GetComponent<Rigidbody2D>().velocity;
		return go.GetComponent<Rigidbody>() != null ? go.GetComponent<Rigidbody>().velocity : Vector3.zero;
	}

	/// <summary>A collision, sent to both objects, each seeing the other.</summary>
	static void Hit(GameObject a, GameObject b)
	{
		// If either object has a 2D collider or body, both receive the 2D message.
		bool flat = Is2D(a) || Is2D(b);
		foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } })
		{
			// Relative velocity is the other object's velocity minus the receiver's, and an object
			// without a body counts as zero. A ball moving at (0,0,10) into a static post gives
			// the post (0,0,10) and the ball (0,0,-10).
			Vector3 relative = Velocity(pair[1]) - Velocity(pair[0]);
			if (flat) Engine.Send(pair[0], "OnCollisionEnter2D", new Collision2D { gameObject = pair[1], relativeVelocity = relative });
			else Engine.Send(pair[0], "OnCollisionEnter", new Collision { gameObject = pair[1], relativeVelocity = relative });
		}
	}

	static void Trigger(GameObject a, GameObject b, string phase)
	{
		bool flat = Is2D(a) || Is2D(b);
		foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } })
		{
			// Each side receives the other's collider of the matching kind, or null if it has
			// none.
			if (flat) Engine.Send(pair[0], "OnTrigger" + phase + "2D", pair[1].GetComponent<Collider2D>());
			else Engine.Send(pair[0], "OnTrigger" + phase, pair[1].GetComponent<Collider>());
		}
	}

	void Show()
	{
		print("scene " + Engine.sceneName);
		foreach (GameObject g in Engine.SceneObjects(true))
		{
			Text t = g.GetComponent<Text>();
			// Only enabled Text components are printed, each with its full path.
			if (t != null && t.enabled) print(PathOf(g.transform) + ": " + t.text);
		}
	}

	void Look(GameObject go)
	{
		StringBuilder s = new StringBuilder(PathOf(go.transform));
		// Distinguishes active in the hierarchy, switched on but under an inactive ancestor, and
		// switched off itself.
		s.Append(go.activeInHierarchy ? " active" : go.activeSelf ? " inactive (parent off)" : " inactive");
		s.Append(" at " + go.transform.position);
		Text t = go.GetComponent<Text>();
		// Colors are cast to Color32 so they print as 0–255 channel values.
		if (t != null) s.Append(" text \"" + t.text + "\" " + (Color32)t.color);
		Image i = go.GetComponent<Image>();
		if (i != null) s.Append(" image " + (i.sprite == null ? "none" : i.sprite.name) + " " + (Color32)i.color);
		SpriteRenderer r = go.GetComponent<SpriteRenderer>();
		if (r != null) s.Append(" sprite " + (r.sprite == null ? "none" : r.sprite.name) + (r.enabled ? "" : " (hidden)"));
		print(s.ToString());
		// Lists direct children only, marking those switched off themselves.
		foreach (Transform c in go.transform)
			print("  " + c.name + (c.gameObject.activeSelf ? "" : " (off)"));
	}
}
