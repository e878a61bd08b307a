// Stand-in for the Unity player's scenes: each scene is built in code out of the game's own
// components, wired the way their fields and calls show. Sprites are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register puts one builder for each scene index into Engine.scenes: 0 is the main menu, 1 a level
/// and 2 the editor. Each builder empties panels and drags and adds a camera before building its
/// objects. Wire fills the block, hint, cell and ball fields through reflection. It uses one prefab
/// set, made by MakePrefabs inside Engine.Prefab, so those objects stay out of every scene and
/// survive scene loads. Panels lists what Show prints as panels. Drags maps each level cell to the
/// Swiped call that the console player's Drag makes at each step of a swipe.
/// </summary>
static class Scenes
{
	public static readonly List<GameObject> panels = new List<GameObject>();
	// What a drag over a cell reaches, as Unity's EventTrigger would.
	public static readonly Dictionary<GameObject, Action> drags = new Dictionary<GameObject, Action>();
	static Dictionary<string, GameObject> prefabs;

	public static void Register()
	{
		Action[] builders = { MainMenu, Level, Editor };
		for (int i = 0; i < builders.Length; i++)
		{
			var build = builders[i];
			Engine.scenes[i] = () =>
			{
				panels.Clear();
				drags.Clear();
				Make("Camera").AddComponent<Camera>();
				build();
			};
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		var label = Make(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Click(string name, GameObject parent, Action onClick)
	{
		var button = Make(name, parent).AddComponent<Button>();
		button.gameObject.AddComponent<Image>();
		button.onClick.Add(onClick);
		return button;
	}

	static GameObject Panel(string name, GameObject parent, bool active)
	{
		var panel = Make(name, parent, active);
		panel.AddComponent<Image>();
		panels.Add(panel);
		return panel;
	}

	static GameObject Dialog(string name, GameObject parent)
	{
		var dialog = Panel(name, parent, false);
		Make("Animator", dialog).AddComponent<Animator>();
		return dialog;
	}

	static void Sounds(params string[] tags)
	{
		foreach (var tag in tags)
		{
			var sound = Make(tag);
			sound.tag = tag;
			sound.AddComponent<AudioSource>();
		}
	}

	static GameObject[] Stars(GameObject parent) => Enumerable.Range(0, 3).Select(i => Make("Star", parent, false)).ToArray();

	static GameObject Canvas(float scale)
	{
		var canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.transform.localScale = Vector3.one * scale;
		return canvas;
	}

	// The block, hint and ball prefabs, made once, given to each GameObject field of the same name.
	static void Wire(object target)
	{
		prefabs ??= Engine.Prefab(MakePrefabs);
		foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(GameObject) && prefabs.TryGetValue(field.Name, out var prefab)) field.SetValue(target, prefab);
		}
	}

	static Dictionary<string, GameObject> MakePrefabs()
	{
		var made = new Dictionary<string, GameObject>();
		void Block(string field, string name, string links)
		{
			var block = Make(name);
			((RectTransform)block.transform).sizeDelta = new Vector2(100, 100);
			var script = block.AddComponent<NewBlock>();
			script.CanMove = true;
			script.image = block.AddComponent<Image>();
			script.lockedsprite = new Sprite();
			block.AddComponent<AspectRatioFitter>().enabled = false;
			block.AddComponent<Rigidbody2D>().isKinematic = true;
			foreach (char side in links)
				Make("Link", block, true, side == 'L' ? -50 : side == 'R' ? 50 : 0, side == 'U' ? 50 : side == 'D' ? -50 : 0).tag = "Link";
			Make("Point", block).tag = "pathpoint";
			made[field] = block;
		}
		Block("NormalBlock", "NormalBlock", "");
		Block("verticalblock", "verticalblock", "UD");
		Block("horizontalblock", "horizontalblock", "LR");
		foreach (var turn in new[] { "DR", "DL", "UR", "UL" }) Block("turnBlock" + turn, "turnBlock" + turn, turn);
		foreach (var side in new[] { "Up", "Down", "Left", "Right" })
		{
			// Upper case, so that GridInitializer's TrimEnd of "(Clone)" leaves the names whole.
			Block("StartBlock" + side, "StartBlock" + side.ToUpper(), side.Substring(0, 1));
			Block("EndBlock" + side, "EndBlock" + side.ToUpper(), side.Substring(0, 1));
		}
		foreach (var hint in new[] { "hintRL", "hintLR" })
		{
			made[hint] = Make(hint);
			made[hint].tag = "hint";
			made[hint].AddComponent<HintDestroy>();
		}
		made["image"] = Make("Cell");
		made["image"].AddComponent<Image>();
		made["ball"] = Make("ball");
		made["ball"].AddComponent<Ballmove>();
		return made;
	}

	static void MainMenu()
	{
		Sounds("clicksound", "settingclick");
		var canvas = Canvas(1);
		var main = Panel("Main", canvas, true);
		var levels = Panel("Levels", canvas, false);
		var packages = Panel("Packages", levels, false);
		var level = Panel("Level", levels, false);
		var settings = Dialog("Settings", canvas);
		var quit = Dialog("Quit", canvas);
		var transition = Make("TransformationPanel", canvas, false);
		var trnspanel = transition.AddComponent<TransformationPanel>();
		trnspanel.Obj = transition;
		var animator = transition.AddComponent<Animator>();
		animator.events.Add((0.25f, "transformpanels"));
		animator.events.Add((0.5f, "turnoffobject"));

		var scripts = Make("Scripts");
		var db = scripts.AddComponent<Database>();
		var gui = scripts.AddComponent<MainMenuGui>();
		var qman = scripts.AddComponent<QuitManager>();
		scripts.AddComponent<GameManager>();
		scripts.AddComponent<userinput>().db = db;
		db.packagespanel = packages;
		db.levelsnumberpanel = level;
		db.trnspanel = trnspanel;
		gui.mainpanel = qman.Mainpanel = main;
		gui.levelspanel = qman.LEVELSpanel = levels;
		gui.settingpanel = qman.settingpanel = settings;
		gui.packagepanel = qman.packagespanel = packages;
		gui.levelpanel = qman.levelpanel = level;
		gui.trnspanel = qman.trnspanel = trnspanel;
		gui.qman = qman;
		qman.quitpanel = quit;
		gui.ontextuer = new Sprite();
		gui.offtextuer = new Sprite();

		Label("Title", main, "Tile Path");
		Click("Play", main, gui.Play);
		Click("Settings", main, gui.settings);
		Click("TryIt", main, qman.tryit);
		gui.buttontextuer = Click("Sound", settings, gui.soundonoff).GetComponent<Image>();
		Click("Back", settings, gui.settingback);
		Label("Question", quit, "Quit?");
		Click("Yes", quit, qman.quityes);
		Click("No", quit, qman.quitno);

		var pages = Make("Pages", packages);
		pages.AddComponent<gridsnap>().swpc = pages.AddComponent<SwipeControls>();
		pages.AddComponent<packageButtonTextuerManager>();
		for (int i = 0; i < 3; i++)
		{
			var button = Make("Package", pages, true, 1080 * i - 1080);
			button.tag = "packagebtn";
			button.AddComponent<Button>().interactable = false;
			button.AddComponent<BoxCollider>().size = new Vector3(300, 300, 1);
			var manager = button.AddComponent<packagebuttonmanager>();
			manager.starstext = Label("Stars", button, "", false).gameObject;
			manager.lockedsprite = Label("Lock", button, "locked").gameObject;
		}
		Click("Back", packages, gui.levelback);

		var list = Make("Buttons", level);
		list.AddComponent<ButtonTextuerManager>().startingnumber = 1;
		for (int i = 0; i < 6; i++)
		{
			var button = Make("Level", list, true, 200 * (i % 3) - 200, 100 - 200 * (i / 3));
			button.tag = "levelbtn";
			button.AddComponent<Button>();
			button.AddComponent<BoxCollider>().size = new Vector3(150, 150, 1);
			var manager = button.AddComponent<LevelButtonManager>();
			manager.backgroundimage = button.AddComponent<Image>();
			manager.lockedsprite = new Sprite();
			manager.unlockedsprite = new Sprite();
			manager.unlocktext = Label("Open", button, "").gameObject;
			manager.lockedtext = Label("Locked", button, "locked", false).gameObject;
			manager.stars = Stars(button);
		}
		Click("Back", level, db.levelnumberback);
	}

	static void Level()
	{
		Sounds("clicksound", "settingclick", "blockmovesound", "ballrollingsound", "wiinningsound", "ballstop");
		// A cell of a 4 by 4 board is one world unit.
		var canvas = Canvas(0.01f);
		var scripts = Make("Scripts");
		var manager = scripts.AddComponent<LevelManager>();
		var gm = scripts.AddComponent<GameManager>();
		var undo = scripts.AddComponent<UndoScript>();
		var gui = scripts.AddComponent<InGameGui>();
		var qman = scripts.AddComponent<QuitManager>();
		scripts.AddComponent<SwipeControls>();
		var swiped = scripts.AddComponent<Swiped>();

		var title = Label("Title", canvas, "Level");
		title.gameObject.AddComponent<PackagenamePrinter>().titleText = title;
		manager.currentleveltext = Label("LevelNumber", canvas, "");
		manager.bestmoves = gm.bestmovetext = Label("Best", canvas, "0");
		gm.movetextbox = Label("Moves", canvas, "0");
		manager.mainstars = Stars(Make("MainStars", canvas));
		var field = Make("GameField", Make("Board", canvas));
		((RectTransform)field.transform).sizeDelta = new Vector2(400, 400);
		field.AddComponent<AutoGridLayout>();
		var grid = field.AddComponent<GridInitializer>();
		for (int i = 0; i < 36; i++)
		{
			var cell = Make("Cell", field);
			drags[cell] = () => swiped.Draged(cell);
		}
		Wire(grid);
		grid.canvas = canvas.GetComponent<Canvas>();
		grid.completetext = Label("Status", canvas, "");

		Click("Undo", canvas, undo.UNDO);
		Click("Pause", canvas, gui.pause);
		gui.buttontextuer = Click("Sound", canvas, gui.soundonoff).GetComponent<Image>();
		gui.ontextuer = new Sprite();
		gui.offtextuer = new Sprite();
		var pause = Dialog("Pause", canvas);
		gui.pausepanel = qman.pausepanel = pause;
		Click("Resume", pause, gui.resume);
		Click("Restart", pause, gui.Restart);
		Click("Back", pause, gui.back);
		var complete = Panel("Complete", canvas, false);
		manager.levelcompletepanel = qman.completepanel = complete;
		var messages = Make("Messages", complete);
		Label("PackageComplete", messages, "package complete", false);
		Label("GameCompletetext", messages, "game complete", false);
		manager.stars = Stars(complete);
		Click("Next", complete, manager.loadnextlevel);
	}

	static void Editor()
	{
		var canvas = Canvas(1);
		var editor = Make("Editor").AddComponent<gridsettings>();
		var board = Make("Board", canvas);
		((RectTransform)board.transform).sizeDelta = new Vector2(400, 400);
		var layout = board.AddComponent<AutoGridLayout>();
		layout.m_IsColumn = true;
		layout.m_Column = 4;
		editor.panel = board;
		editor.autogridlayout = layout;
		editor.rows = 4;
		editor.spacing = new Vector2(4, 4);
		Wire(editor);
		editor.levelnumber = Label("LevelNumber", canvas, "1");
		editor.target = Label("Target", canvas, "1");
		var palette = Make("Palette", canvas);
		foreach (var code in "SD SL SR SU ED EL ER EU HY HN VY VN TDRY TDRN TDLY TDLN TULY TULN TURY TURN NORMAL EMPTY".Split(' '))
		{
			Button button = null;
			button = Click(code, palette, () => editor.addbrick(button.gameObject));
		}
		Click("ToXML", canvas, editor.toXML);
		Click("Restart", canvas, editor.restart);
	}
}
