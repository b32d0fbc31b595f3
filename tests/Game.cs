// Each test's game: a fresh engine and persistent folder, started through the example's host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	public readonly Host host;
	public readonly List<string> output = new List<string>();
	public readonly string folder = Path.Combine(Path.GetTempPath(), "rts-test-" + Guid.NewGuid().ToString("N"));

	public Game(string data = Host.NewPlayer)
	{
		// The game's statics start as in a new process.
		foreach (Type type in typeof(RTS_GameManager).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		host = new Host(output.Add);
		host.Start(folder, data);
	}

	public void Run(params string[] lines) { foreach (string line in lines) host.Run(line); }

	public GameObject Find(string path) { return Host.Find(path); }

	public string Text(string path) { return Find(path).GetComponent<UnityEngine.UI.Text>().text; }

	/// <summary>The map's city N (1-8) on the player's team route.</summary>
	public static string City(int city)
	{
		return "CitiesMap/MapPanel/" + (city <= 6 ? "Map" : "Team" + RTS_GameManager.instance.teamID + "Map") + "/City" + city;
	}

	/// <summary>Taps city N on the map and waits for its level.</summary>
	public void Enter(int city)
	{
		Run("wait 0.2", "click " + City(city), "wait 2.1");
	}

	/// <summary>One value from the persistent copy of the database.</summary>
	public long Query(string sql, params object[] values)
	{
		using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(folder, "roadtothestars.db") + ";Pooling=false"))
		{
			c.Open();
			SqliteCommand cmd = c.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("$" + (i + 1), values[i]);
			return (long)cmd.ExecuteScalar();
		}
	}

	public void Dispose()
	{
		Assert.True(host.errors.Count == 0, string.Join("\n", host.errors));
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
