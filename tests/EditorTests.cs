/*
 * These tests drive the editor scene (--scene 2) through the console player. Typing sets the level
 * number and target, a click on each palette code places one brick, and ToXML prints the level.
 * The second test copies that printed level into the save file of the same data folder and opens
 * it in the game scene to compare the board.
 */
using System.Linq;
using Xunit;

public class EditorTests
{
	readonly GamePlayer player = new GamePlayer();

	/// <summary>
	/// Turns a space-separated list of palette codes into one click each, between the two typed
	/// fields and the final ToXML. For example, Place("3", "1", "SR HN") gives "type LevelNumber
	/// 3\ntype Target 1\nclick SR\nclick HN\nclick ToXML\n".
	/// </summary>
	static string Place(string number, string target, string bricks) =>
		$"type LevelNumber {number}\ntype Target {target}\n" + string.Concat(bricks.Split(' ').Select(brick => $"click {brick}\n")) + "click ToXML\n";

	/// <summary>
	/// Cuts from the first "&lt;level&gt;" through the end of the first "&lt;/level&gt;", where 8
	/// is the length of "&lt;/level&gt;". If no level was printed, IndexOf gives -1 and Substring
	/// throws.
	/// </summary>
	static string Printed(string output) => output.Substring(output.IndexOf("<level>"), output.IndexOf("</level>") + 8 - output.IndexOf("<level>"));

	[Fact]
	public void PalettePlacesBricksAndPrintsTheLevel()
	{
		// Sixteen codes fill the 4 by 4 board row by row. In the placement, ':' separates rows and
		// '|' separates the four cells of a row, which is why SD and EU open the first row.
		var output = player.Run(Place("7", "4", "SD EU HY HN VY VN TDRY TDRN TDLY TDLN TULY TULN TURY TURN NORMAL EMPTY"), "--scene 2");
		Assert.Equal("<level>\n<levelnumber>7</levelnumber>\n<stars>0</stars>\n<target>4</target>\n<best>0</best>\n"
			+ "<placment>start,D|end,U|horizontal,Y|horizontal,N:vertical,Y|vertical,N|turn,DR,Y|turn,DR,N:"
			+ "turn,DL,Y|turn,DL,N|turn,UL,Y|turn,UL,N:turn,UR,Y|turn,UR,N|normal|null</placment>\n</level>", Printed(output));
	}

	[Fact]
	public void PrintedLevelOpensInTheGameWithTheSameBoard()
	{
		var level = Printed(player.Run(Place("3", "1", "SR HN EMPTY EL EMPTY EMPTY HY EMPTY EMPTY VN EMPTY NORMAL EMPTY EMPTY EMPTY EMPTY"), "--scene 2"));
		// The next line reads Edit.txt, so this run with no commands has to leave the save file in
		// the data folder.
		player.Run("");
		int end = player.SaveFile.IndexOf("\n</package>");
		// Inserts the printed level, unlocked, before the first "\n</package>", which makes it the
		// last level of the first package in the save.
		player.Save(save => save.Insert(end, level.Replace("<best>0</best>", "<best>0</best><isunlocked>true</isunlocked>")));

		var show = GamePlayer.Shows(player.Run(GamePlayer.ToLevels + "tap 3\nwait 0.5\nshow\n"))[0];
		Assert.Contains("Canvas/LevelNumber: 3", show);
		// Each cell is padded to 20 characters, a '*' follows a block whose CanMove is false, and
		// "+ball" is a second child of the start cell.
		Assert.Contains("[StartBlockRIGHT*+ball] [horizontalblock*]   []                   [EndBlockLEFT*]\n"
			+ "[]                   []                   [horizontalblock]    []\n"
			+ "[]                   [verticalblock*]     []                   [NormalBlock]\n"
			+ "[]                   []                   []                   []", show);
	}
}
