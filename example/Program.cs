// Starts the game as the phone would, then reads the host's commands, one a line.
using System;
using System.IO;

static class Program
{
	static void Main(string[] args)
	{
		string folder = Environment.GetEnvironmentVariable("RTS_PERSISTENT_PATH");
		if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "rts-persistent");
		Host host = new Host(Console.WriteLine);
		host.Start(folder, args.Length > 0 ? args[0] : Host.NewPlayer);
		string line;
		while ((line = Console.ReadLine()) != null) host.Run(line);
	}
}
