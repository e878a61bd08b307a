// Stand-in for the Unity player: loads scene 0 (or --scene N), runs frames of 1/60 s and feeds the
// scenes the user's input, one command a line from standard input. Data goes to --data DIR.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Run splits each input line into a command, a name and the rest of the line, acts on the loaded
/// scene, and then steps one frame; show is the exception, because it steps first and then prints.
/// Main returns after the end of input, or once the game sets Engine.quit. A wait of s seconds runs
/// s times 60, minus one, frames in its loop, plus the frame after the switch. For example, wait
/// 0.5 gives 29 + 1 = 30 frames.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		string data = Path.Combine(AppContext.BaseDirectory, "Data");
		int scene = 0;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--scene") scene = int.Parse(args[++i]);
		}
		Directory.CreateDirectory(data);
		Application.dataPath = Path.GetFullPath(data);
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			Run(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
		}
		return 0;
	}

	static void Run(string[] words)
	{
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.onClick.Count > 0);
				if (button) Engine.Guard(button.Click);
				else Console.WriteLine("no button " + name);
				break;
			case "tap":
			case "swipe":
			case "flick":
				var target = Find(name);
				if (target == null)
				{
					Console.WriteLine("nothing named " + name);
					break;
				}
				Drag(target, words[0] == "tap" ? "" : words[2], words[0] == "flick");
				break;
			case "key":
				Input.SetKey(Enum.Parse<KeyCode>(name));
				break;
			case "wait":
				for (int frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * 60); frames > 1 && !Engine.quit; frames--) Engine.Frame();
				break;
			case "show":
				Engine.Frame();
				Show();
				return;
			case "type":
				var text = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name);
				if (text) text.text = words.Length > 2 ? words[2] : "";
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
		Engine.Frame();
	}

	// A cell of the level's board by "row,column", else the active object of that name.
	static GameObject Find(string name)
	{
		var grid = Object.FindObjectOfType<GridInitializer>();
		var cell = name.Split(',');
		if (grid && grid.blocks != null && cell.Length == 2)
			return grid.blocks[int.Parse(cell[0]), int.Parse(cell[1])];
		return Engine.SceneObjects().FirstOrDefault(go => go.name == name);
	}

	// Button 0 goes down on the object's screen point, moves 100 pixels toward the direction, then goes up;
	// a fast one jumps the 100 pixels in the frame it goes up.
	static void Drag(GameObject target, string direction, bool fast)
	{
		var start = target.transform.position;
		var step = direction switch
		{
			"Left" => new Vector3(-20, 0, 0),
			"Right" => new Vector3(20, 0, 0),
			"Up" => new Vector3(0, 20, 0),
			"Down" => new Vector3(0, -20, 0),
			_ => new Vector3(0, 0, 0),
		};
		Input.SetMouse(start, true, false);
		Engine.Frame();
		for (int i = 1; i <= 5 && step.magnitude > 0 && !fast; i++)
		{
			Input.SetMouse(start + step * i, false, false);
			if (Scenes.drags.TryGetValue(target, out var drag)) Engine.Guard(drag);
			Engine.Frame();
		}
		Input.SetMouse(start + step * 5, false, true);
	}

	// What is on screen: the active panels and buttons, each active Text, the stars lit, and the board.
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel);
		Console.WriteLine("panels: " + string.Join(", ", Scenes.panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Where(b => b.onClick.Count > 0).Select(b => b.name)));
		foreach (var go in Engine.SceneObjects())
		{
			var text = go.GetComponent<Text>();
			if (text != null) Console.WriteLine(go.transform.parent.name + "/" + go.name + ": " + text.text);
			int stars = go.transform.Cast<Transform>().Count(child => child.name == "Star" && child.gameObject.activeSelf);
			if (stars > 0) Console.WriteLine(go.name + " stars: " + stars);
			if (go.GetComponent<gridsnap>() != null) Console.WriteLine(go.name + " at x=" + (int)Math.Round(go.transform.localPosition.x));
		}
		var grid = Object.FindObjectOfType<GridInitializer>();
		var editor = Object.FindObjectOfType<gridsettings>();
		if (grid && grid.blocks != null)
		{
			for (int row = 0; row < grid.blocks.GetLength(0); row++)
				Console.WriteLine(string.Join(" ", Enumerable.Range(0, grid.blocks.GetLength(1)).Select(column => Cell(grid.blocks[row, column]))).TrimEnd());
		}
		else if (editor && editor.rows > 0)
		{
			for (int row = 0; row * editor.rows < editor.blocks.Count; row++)
				Console.WriteLine(string.Join(" ", editor.blocks.Skip(row * editor.rows).Take(editor.rows).Select(Cell)).TrimEnd());
		}
	}

	static string Cell(GameObject cell)
	{
		var names = cell.transform.Cast<Transform>().Select(child =>
			child.name.Replace("(Clone)", "") + (child.GetComponent<NewBlock>() is NewBlock block && !block.CanMove ? "*" : ""));
		return ("[" + string.Join("+", names) + "]").PadRight(20);
	}
}
