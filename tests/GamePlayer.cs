/*
 * Each instance keeps one temporary data folder. Successive Run calls within one test therefore
 * share the save file Edit.txt, which the helpers read as XML or rewrite as plain text between
 * runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

// Runs the player as its users do, with a data folder of the test's own, and gives what it printed.
class GamePlayer
{
	/// <summary>
	/// Commands end in a newline, because the player reads one command per line. ToLevel1 continues
	/// ToLevels with a tap on the object named 1.
	/// </summary>
	public const string ToLevels = "click Play\nwait 1\ntap 0\nwait 1\n";
	public const string ToLevel1 = ToLevels + "tap 1\nwait 0.5\n";
	public readonly string data = Path.Combine(Path.GetTempPath(), "tilepath-" + Guid.NewGuid().ToString("N"));

	public string SaveFile => File.ReadAllText(Path.Combine(data, "Edit.txt"));

	/// <summary>
	/// ElementAt counts from zero and throws if the save holds fewer packages, so Package(1) is the
	/// second package.
	/// </summary>
	public XElement Package(int package) => XDocument.Parse(SaveFile).Root.Elements("package").ElementAt(package);

	public XElement Level(int package, int level) => Package(package).Elements("level").ElementAt(level);

	public void Save(Func<string, string> edit) => File.WriteAllText(Path.Combine(data, "Edit.txt"), edit(SaveFile));

	public string Run(string input, string arguments = "")
	{
		// Paths are quoted so that a data folder with spaces stays one argument; arguments such as
		// "--scene 2" are appended last.
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" --data \"{data}\" {arguments}")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using var process = Process.Start(start);
		process.StandardInput.Write(input);
		// Closing standard input makes the player's ReadLine give null, which ends its loop so the
		// process exits. Reading all output before WaitForExit keeps a full pipe from stalling the
		// child.
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	// What each "show" printed, in order.
	public static string[] Shows(string output) => output.Split("> show").Skip(1).ToArray();
}
