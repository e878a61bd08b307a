/*
 * Each test drives the menu through a GamePlayer that runs a newline-separated script of commands
 * (click, wait, tap, swipe, flick, key, show) and returns text output; Shows splits that output
 * into the snapshots taken at each show. Some tests run an empty script first to create the save
 * file, then edit it with Save before the real run. Parallel execution is turned off for the whole
 * assembly.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	/// <summary>
	/// xUnit creates a new class instance per test, so every test starts with its own player.
	/// </summary>
	readonly GamePlayer player = new GamePlayer();

	[Fact]
	public void FirstStartCopiesTheLevelListAndOpensPackageOne()
	{
		var shows = GamePlayer.Shows(player.Run("click Play\nwait 1\nshow\n"));
		Assert.Contains("0/Stars: 0/6", shows[0]);
		Assert.Contains("1/Lock: locked", shows[0]);
		// After a first start, the save holds a copy of the bundled level list with two packages.
		Assert.Contains("end,U</placment>", player.SaveFile);
		Assert.Equal(2, player.SaveFile.Split("<package>").Length - 1);
	}

	[Fact]
	public void LaterStartReadsProgressAndMergesBundledLevels()
	{
		player.Run("");
		// The cut drops the last level from the save, sets every saved star count to 2, then
		// closes the tags again so the XML stays whole.
		int cut = player.SaveFile.LastIndexOf("\n\t<level>");
		player.Save(save => save.Substring(0, cut).Replace("<stars>0</stars>", "<stars>2</stars>") + "\n</package></packages>");
		Assert.DoesNotContain("start,U", player.SaveFile);

		var shows = GamePlayer.Shows(player.Run("click Play\nwait 1\nshow\n"));
		// A total of 4 shows that the saved stars were kept, and the returning "start,U" shows
		// that the dropped level was merged back in from the bundled list.
		Assert.Contains("0/Stars: 4/6", shows[0]);
		Assert.Contains("start,U", player.SaveFile);
	}

	[Fact]
	public void MainMenuOpensPlaySettingsAndQuits()
	{
		var output = player.Run("click Play\nwait 1\nshow\nclick Back\nwait 1.5\nclick Settings\nshow\nclick Back\nwait 1.5\nshow\nclick TryIt\nkey Escape\nshow\nclick No\nwait 1.5\nkey Escape\nwait 0.1\nclick Yes\nshow\n");
		var shows = GamePlayer.Shows(output);
		Assert.Contains("panels: Levels, Packages\n", shows[0]);
		Assert.Contains("panels: Main, Settings\n", shows[1]);
		Assert.Contains("panels: Main\n", shows[2]);
		Assert.Contains("open https://play.google.com/", output);
		Assert.Contains("panels: Main, Quit\n", shows[3]);
		Assert.Equal(4, shows.Length);
	}

	[Fact]
	public void SoundButtonTurnsEverySoundOffAndOn()
	{
		var output = player.Run("click Settings\nclick Sound\nclick Back\nwait 1.5\nclick Settings\nclick Sound\nclick Back\nwait 1.5\nclick Play\n");
		// Sound is off between the first and last Sound clicks, so no click sound may appear in
		// that slice of output.
		int off = output.IndexOf("click Sound"), on = output.LastIndexOf("click Sound");
		Assert.Contains("(sound settingclick)", output);
		Assert.DoesNotContain("(sound clicksound)", output.Substring(off, on - off));
		Assert.Contains("(sound clicksound)", output.Substring(output.LastIndexOf("click Sound")));
	}

	[Fact]
	public void PackagesOpenTheirLevelsAndLockedOnesStayShut()
	{
		// A swipe left moves the pages from x=1080 to 0, and a flick right moves them back before
		// package 0 is tapped.
		var shows = GamePlayer.Shows(player.Run("click Play\nwait 1\ntap 1\nwait 1\nshow\nswipe 0 Left\nwait 2\nshow\nflick 0 Right\nwait 2\nshow\ntap 0\nwait 1\nshow\n"));
		Assert.Contains("panels: Levels, Packages\n", shows[0]);
		Assert.Contains("Pages at x=1080", shows[0]);
		Assert.Contains("Pages at x=0", shows[1]);
		Assert.Contains("Pages at x=1080", shows[2]);
		Assert.Contains("panels: Levels, Level\n", shows[3]);
		Assert.Contains("1/Open: 1", shows[3]);
		Assert.Contains("2/Locked: locked", shows[3]);
	}

	[Fact]
	public void OpenLevelStartsAndLockedLevelDoesNothing()
	{
		player.Run("");
		player.Save(save => save.Replace("<stars>0</stars>", "<stars>2</stars>"));
		// Tapping level 2 leaves scene 0 loaded, and tapping level 1 loads scene 1.
		var shows = GamePlayer.Shows(player.Run(GamePlayer.ToLevels + "show\ntap 2\nwait 1\nshow\ntap 1\nwait 0.5\nshow\n"));
		Assert.Contains("1 stars: 2", shows[0]);
		Assert.Contains("scene 0\npanels: Levels, Level\n", shows[1]);
		Assert.Contains("scene 1", shows[2]);
		Assert.Contains("Canvas/LevelNumber: 1", shows[2]);
	}

	[Fact]
	public void BackAndEscapeWalkBackOneScreenAtATime()
	{
		// Back and Escape each step back one panel, from levels to packages to the main menu.
		var shows = GamePlayer.Shows(player.Run(GamePlayer.ToLevels + "click Back\nwait 1.5\nshow\nclick Back\nwait 1.5\nshow\nclick Play\nwait 1\ntap 0\nwait 1\nkey Escape\nwait 1.5\nshow\nkey Escape\nwait 1.5\nshow\n"));
		Assert.Contains("panels: Levels, Packages\n", shows[0]);
		Assert.Contains("panels: Main\n", shows[1]);
		Assert.Contains("panels: Levels, Packages\n", shows[2]);
		Assert.Contains("panels: Main\n", shows[3]);
	}
}
