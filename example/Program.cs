// The program's start: `dotnet run --project example [-- SCENE] [-- COMMANDS_FILE]` starts the game
// at scene 0 (or at a scene registered by name, e.g. gaircraft), runs the commands of the file if
// one is given, then those typed on standard input.
using System;
using System.IO;

public static class Program {
	public static int Main(string[] args) {
		string scene = null, file = null;
		foreach (string arg in args) {
			if (Host.IsSceneName(arg)) scene = arg; else file = arg;
		}
		Host host = new Host();
		host.Start(scene);
		if (file != null) {
			foreach (string line in File.ReadAllLines(file)) {
				if (!Run(host, line)) return 0;
			}
		}
		string typed;
		while ((typed = Console.ReadLine()) != null) {
			if (!Run(host, typed)) return 0;
		}
		return 0;
	}

	private static bool Run(Host host, string line) {
		string output = host.Execute(line);
		if (output.Length > 0) Console.WriteLine(output);
		return !host.quit;
	}
}
