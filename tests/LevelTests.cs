/*
 * These tests play level scenes through the console player and check its show output and the save
 * file it writes. The board is addressed as "row,column", for example "swipe 1,2 Up". Each test
 * starts with an empty data folder of its own, so runs within one test see the progress saved by
 * the runs before them.
 */
using Xunit;

public class LevelTests
{
	/// <summary>
	/// In level 1, row 0 reads StartBlockRIGHT, horizontalblock, hint, EndBlockLEFT, and the
	/// movable horizontalblock sits just below the gap at row 1, column 2. Moving it up fills the
	/// gap in one move.
	/// </summary>
	const string SolveLevel1 = "swipe 1,2 Up\n";
	/// <summary>
	/// Five moves that complete level 2 of the first package, used to reach that package's end.
	/// </summary>
	const string SolveLevel2 = "swipe 2,2 Up\nswipe 2,3 Up\nswipe 3,1 Up\nswipe 2,1 Right\nswipe 2,2 Right\n";
	readonly GamePlayer player = new GamePlayer();

	/// <summary>
	/// Replace swaps every false flag in the save, so each level and package the file lists becomes
	/// unlocked.
	/// </summary>
	void UnlockAll()
	{
		player.Run("");
		player.Save(save => save.Replace("<isunlocked>false</isunlocked>", "<isunlocked>true</isunlocked>"));
	}

	[Fact]
	public void LevelBuildsItsBoardAndSwipesMoveTiles()
	{
		// Moving the tile at row 1, column 2 one cell left puts it at column 1 and raises the move
		// count from 0 to 1.
		var shows = GamePlayer.Shows(player.Run(GamePlayer.ToLevel1 + "show\nswipe 1,2 Left\nshow\n"));
		Assert.Contains("Canvas/Title: Level  A\nCanvas/LevelNumber: 1\nCanvas/Best: 0\nCanvas/Moves: 0\nCanvas/Status: Path Incomplete", shows[0]);
		Assert.Contains("[StartBlockRIGHT*+ball] [horizontalblock*]   [hintLR]             [EndBlockLEFT*]", shows[0]);
		Assert.Contains("\n[]                   []                   [horizontalblock]    []", shows[0]);
		Assert.Contains("Canvas/Moves: 1", shows[1]);
		Assert.Contains("\n[]                   [horizontalblock]    []                   []", shows[1]);
	}

	[Fact]
	public void TilesDontMoveOntoFullCellsOffTheBoardOrWhenFixed()
	{
		// Of the eight swipes, only "swipe 1,2 Left" moves a tile. Rows 0,0, 0,1, 0,3 and 2,1 hold
		// fixed blocks. Moving 2,3 Right would leave the 4-column board. After the move, 1,1 is
		// blocked by full cells below (verticalblock) and above (horizontalblock).
		var show = GamePlayer.Shows(player.Run(GamePlayer.ToLevel1 + "swipe 0,0 Down\nswipe 0,3 Down\nswipe 0,1 Down\nswipe 2,1 Up\nswipe 2,3 Right\nswipe 1,2 Left\nswipe 1,1 Down\nswipe 1,1 Up\nshow\n"))[0];
		Assert.Contains("Canvas/Moves: 1", show);
		Assert.Contains("[StartBlockRIGHT*+ball] [horizontalblock*]   [hintLR]             [EndBlockLEFT*]", show);
		Assert.Contains("\n[]                   [horizontalblock]    []                   []", show);
		Assert.Contains("\n[]                   [verticalblock*]     []                   [NormalBlock]", show);
	}

	[Fact]
	public void HintVanishesUnderATile()
	{
		UnlockAll();
		// After swiping in level 2 of the first package, row 0 column 2 holds a tile, and the show
		// prints no cell named hint at all.
		var show = GamePlayer.Shows(player.Run(GamePlayer.ToLevels + "tap 2\nwait 0.5\nswipe 2,2 Up\nshow\n"))[0];
		Assert.DoesNotContain("hint", show);
		Assert.Contains("[turnBlockUR*]       [horizontalblock*]   [horizontalblock]    []", show);
	}

	[Fact]
	public void UndoPutsTheLastTileBack()
	{
		// Two moves and then three undos: the first undo leaves one move with the tile at column
		// 1. The next two undos bring it back to column 2, and the count stays at 0 rather than
		// going below.
		var shows = GamePlayer.Shows(player.Run(GamePlayer.ToLevel1 + "swipe 1,2 Left\nswipe 1,1 Left\nclick Undo\nshow\nclick Undo\nclick Undo\nshow\n"));
		Assert.Contains("Canvas/Moves: 1", shows[0]);
		Assert.Contains("\n[]                   [horizontalblock]    []                   []", shows[0]);
		Assert.Contains("Canvas/Moves: 0", shows[1]);
		Assert.Contains("\n[]                   []                   [horizontalblock]    []", shows[1]);
	}

	[Fact]
	public void CompletingALevelRollsTheBallSavesAndOpensTheNext()
	{
		// The first show comes right after the winning move, and wait 3 lets the complete panel
		// appear. The save then holds best 1 and stars 3 for level 1 and unlocks level 2, and Next
		// opens level 2.
		var shows = GamePlayer.Shows(player.Run(GamePlayer.ToLevel1 + SolveLevel1 + "show\nwait 3\nshow\nclick Next\nshow\n"));
		Assert.Contains("Canvas/Status: Path Complete", shows[0]);
		Assert.DoesNotContain("verticalblock", shows[0]);
		Assert.Contains("panels: Complete\n", shows[1]);
		Assert.Contains("Complete stars: 3", shows[1]);
		Assert.Equal("1", player.Level(0, 0).Element("best").Value);
		Assert.Equal("3", player.Level(0, 0).Element("stars").Value);
		Assert.Equal("true", player.Level(0, 1).Element("isunlocked").Value);
		Assert.Contains("Canvas/LevelNumber: 2", shows[2]);

		// A fresh run reads the save back, so the level shows the stored best move count and
		// stars.
		var show = GamePlayer.Shows(player.Run(GamePlayer.ToLevel1 + "show\n"))[0];
		Assert.Contains("Canvas/Best: 1", show);
		Assert.Contains("MainStars stars: 3", show);
	}

	[Fact]
	public void MoreMovesThanTheTargetEarnFewerStars()
	{
		// Left and then Right returns the tile to column 2, so the solving swipe is the third
		// move. That earns 2 stars on the complete panel and stores best 3.
		const string InThreeMoves = GamePlayer.ToLevel1 + "swipe 1,2 Left\nswipe 1,1 Right\n" + SolveLevel1 + "wait 3\nshow\n";
		var show = GamePlayer.Shows(player.Run(InThreeMoves))[0];
		Assert.Contains("Complete stars: 2", show);
		Assert.Equal("2", player.Level(0, 0).Element("stars").Value);
		Assert.Equal("3", player.Level(0, 0).Element("best").Value);

		player.Run(GamePlayer.ToLevel1 + SolveLevel1 + "wait 3\n");
		// After a one-move solve has stored 3 stars, a later three-move solve still shows 2 stars
		// on its panel, but the saved stars stay at 3.
		show = GamePlayer.Shows(player.Run(InThreeMoves))[0];
		Assert.Contains("Complete stars: 2", show);
		Assert.Equal("3", player.Level(0, 0).Element("stars").Value);
	}

	[Fact]
	public void PackagesLastLevelOpensTheNextPackage()
	{
		player.Run("");
		// Only flags directly followed by a placement beginning "start,D" are switched, which
		// leaves the other locked levels and packages as they are.
		player.Save(save => save.Replace("<isunlocked>false</isunlocked>\n\t\t\t<placment>start,D", "<isunlocked>true</isunlocked>\n\t\t\t<placment>start,D"));
		const string CompleteLevel2 = GamePlayer.ToLevels + "tap 2\nwait 0.5\n" + SolveLevel2 + "wait 5\n";
		var show = GamePlayer.Shows(player.Run(CompleteLevel2 + "show\n"))[0];
		Assert.Contains("Messages/PackageComplete: package complete", show);
		Assert.DoesNotContain("GameCompletetext", show);
		Assert.Equal("true", player.Package(1).Element("isunlocked").Value);
		// This second run repeats the completion, and here Next goes back to scene 0 with the main
		// panel instead of opening a level.
		show = GamePlayer.Shows(player.Run(CompleteLevel2 + "click Next\nshow\n"))[0];
		Assert.Contains("scene 0\npanels: Main\n", show);
	}

	[Fact]
	public void LastLevelOfTheLastPackageCompletesTheGame()
	{
		UnlockAll();
		// This run taps package 1 rather than 0, so it cannot use ToLevels; the two swipes
		// complete that package's level 2.
		var show = GamePlayer.Shows(player.Run("click Play\nwait 1\ntap 1\nwait 1\ntap 2\nwait 0.5\nswipe 1,0 Down\nswipe 0,1 Down\nwait 5\nshow\n"))[0];
		Assert.Contains("Canvas/Title: Level  B", show);
		Assert.Contains("Messages/GameCompletetext: game complete", show);
		Assert.DoesNotContain("PackageComplete", show);
	}

	[Fact]
	public void InGameControlsPauseRestartGoBackAndMute()
	{
		// Pause opens the Pause panel, Resume and a wait close it, and Escape opens it again.
		// Restart puts the board and the move count back, Sound turns sound off before the last
		// clicks, and Back returns to scene 0 with the level list open.
		var output = player.Run(GamePlayer.ToLevel1 + "swipe 1,2 Left\nclick Pause\nshow\nclick Resume\nwait 1.5\nshow\nkey Escape\nshow\nclick Restart\nshow\nclick Sound\nclick Pause\nclick Back\nshow\n");
		var shows = GamePlayer.Shows(output);
		Assert.Contains("panels: Pause\n", shows[0]);
		Assert.Contains("panels: \n", shows[1]);
		Assert.Contains("panels: Pause\n", shows[2]);
		Assert.Contains("Canvas/Moves: 0", shows[3]);
		Assert.Contains("\n[]                   []                   [horizontalblock]    []", shows[3]);
		// Only output after the Sound click is checked, because earlier clicks still play the
		// click sound.
		Assert.DoesNotContain("(sound clicksound)", output.Substring(output.IndexOf("> click Sound")));
		Assert.Contains("scene 0\npanels: Levels, Level\n", shows[4]);
	}
}
