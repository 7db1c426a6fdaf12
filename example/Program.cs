// The start: `dotnet run --project example [-- LEVEL]` loads level 0 (logo), 1 (game) or 2 (test scene)
// and runs the commands read from standard input, 60 frames a second, at the pace of the clock.
using System;
using System.Globalization;

public static class Program {
	public static void Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Commands.realTime = true;
		Scenes.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Commands.Execute(line, Console.Out);
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
	}
}
