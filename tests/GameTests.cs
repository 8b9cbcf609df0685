/*
 * Before each test builds its Scene, the constructor captures console output and writes fresh
 * settings to PlayerPrefs, so every test launches with the same saved values unless it changes
 * them before NewGame. FoodAt places the only food by hand, which keeps the snake's path from (7,
 * 5) heading right known, and Ticks turns a count of moves into a wait. Printed returns and clears
 * the capture, so each check sees only the output since the previous call.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// Unity's state is static, as the engine's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scene and commands, reading its screen and the stand-ins'
/// lines. Saved speed 6 moves every 0.08 s, four frames.
/// </summary>
public class GameTests
{
	private StringWriter output = new StringWriter();
	private Scene scene;

	public GameTests()
	{
		// Console.SetOut is process-wide, which is another reason the tests must run one at a
		// time.
		System.Console.SetOut(output);
		PlayerPrefs.SetInt("highScore", 0);
		PlayerPrefs.SetInt("soundEnable", 1);
		PlayerPrefs.SetInt("vibrateEnable", 1);
		PlayerPrefs.SetInt("xModeEnable", 0);
		PlayerPrefs.SetInt("speedValue", 6);
	}

	string Run(string command)
	{
		return scene.Run(command);
	}

	// Starts or resumes, then waits half a tick so that later waits end between two moves.
	void Go()
	{
		Run("Numpad5");
		Run("wait 0.04");
	}

	void Ticks(int moves)
	{
		// Ticks(5) waits 0.4 s, which is 20 frames; formatting with the invariant culture gives
		// "0.4", and Run parses it invariantly.
		Run("wait " + (0.08 * moves).ToString(CultureInfo.InvariantCulture));
	}

	char At(int x, int y)
	{
		return Row(y)[x];
	}

	string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	// A new scene with its food at (15, 0), off every path below.
	void NewGame()
	{
		scene = new Scene();
		FoodAt(15, 0);
	}

	// Eats a food at (x, 5), in front of the head, and moves the next food aside.
	void EatAt(int x)
	{
		FoodAt(x, 5);
		Ticks(1);
		FoodAt(15, 0);
	}

	// Moves the food to the cell (x, y).
	void FoodAt(int x, int y)
	{
		// Every food is reset first, so afterwards the only food is at (x, y), or there is none if
		// no square has that position.
		foreach (Transform cell in scene.controller.displayPanel.transform)
		{
			Square square = cell.GetComponent<Square>();
			if (square.state == Square.FOOD)
			{
				square.Reset();
			}
			if (square.pos == new Vector2(x, y))
			{
				square.BecomeFood();
			}
		}
	}

	string Row(int y)
	{
		return scene.Draw().Split('\n')[Controller.GRID_SIZE_HEIGHT - 1 - y];
	}

	int Count(string text, string part)
	{
		// Split gives one piece more than there are matches: "a*b*c" split on "*" gives 3 pieces,
		// so the count is 2.
		return text.Split(part).Length - 1;
	}

	[Fact]
	public void Launch_RegistersPushLoadsAdsAndDrawsTheSavedGame()
	{
		PlayerPrefs.SetInt("highScore", 7);
		PlayerPrefs.SetInt("soundEnable", 0);
		PlayerPrefs.SetInt("speedValue", 2);
		scene = new Scene();
		string printed = Printed();
		Assert.Contains("[push] event Launch", printed);
		Assert.Contains("[ads] interstitial loaded", printed);
		Assert.Contains("[ads] banner loaded\n[ads] banner hidden", printed);
		string screen = scene.Draw();
		Assert.Equal(1, Count(screen, "*"));
		// The snake starts as three body cells and a head at columns 4 to 7 of row 5.
		Assert.Equal("oooH", Row(5).Substring(4, 4));
		Assert.EndsWith("| score: 0 | High Score: 7", screen);
		Assert.Contains("sound: Off\n  vibrate: On\n  mode: Off\n  speed: ##----", Run("Menu"));
	}

	[Fact]
	public void Numpad5_StartsPausesAndResumesOneTickLater()
	{
		NewGame();
		Go();
		Printed();
		Assert.Contains("console: Paused!", Run("Numpad5"));
		Assert.Contains("[ads] banner shown", Printed());
		Run("wait 1");
		Assert.Equal('H', At(7, 5));
		Run("Numpad5");
		Assert.Contains("[ads] banner hidden", Printed());
		// After resuming, the head still waits: there is no move after 0.06 s and one by 0.12 s,
		// so the half tick run before the pause is not carried over.
		Run("wait 0.06");
		Assert.Equal('H', At(7, 5));
		Run("wait 0.06");
		Assert.Equal('H', At(8, 5));
	}

	[Fact]
	public void Moving_OneCellEachTickOfTheSavedSpeed()
	{
		PlayerPrefs.SetInt("speedValue", 1);
		NewGame();
		Run("Numpad5");
		Run("wait 0.3");
		Assert.Equal('H', At(7, 5));
		Run("wait 0.1");
		Assert.Equal('H', At(8, 5));
		Run("wait 0.33");
		Assert.Equal("oooH", Row(5).Substring(6, 4));
		Assert.NotEqual('o', At(5, 5));
	}

	[Fact]
	public void Steering_TurnsButNeverStraightBack()
	{
		NewGame();
		Go();
		Run("Numpad4");
		Ticks(1);
		Assert.Equal('H', At(8, 5));
		Run("Numpad2");
		Ticks(1);
		Assert.Equal('H', At(8, 6));
		// Right then down within one tick: down is still checked against the last move, up.
		Run("Numpad6");
		Run("Numpad8");
		Ticks(1);
		Assert.Equal('H', At(9, 6));
		Run("Numpad8");
		// The diagonal keys leave the heading set by Numpad8, which moves the head from (9, 6) to
		// (9, 5).
		foreach (string key in new string[] { "Numpad1", "Numpad3", "Numpad7", "Numpad9" })
		{
			Run(key);
		}
		Ticks(1);
		Assert.Equal('H', At(9, 5));
	}

	[Fact]
	public void Eating_GrowsScoresTheSpeedAndPlacesNewFood()
	{
		NewGame();
		FoodAt(8, 5);
		Go();
		Ticks(1);
		string screen = scene.Draw();
		Assert.Equal("ooooH", Row(5).Substring(4, 5));
		Assert.Equal(1, Count(screen, "*"));
		Assert.Contains("score: 6 |", screen);
		Assert.Contains("[sound] eat", Printed());
	}

	[Fact]
	public void GameOver_OnTheWallBlinksAndSavesTheHighScore()
	{
		NewGame();
		Go();
		EatAt(8);
		Run("Numpad2");
		// From (8, 5), four moves reach (8, 9) in the top row, and the fifth hits the wall.
		Ticks(5);
		Assert.EndsWith("console: Gameover! | score: 6 | High Score: 6", scene.Draw());
		Assert.Equal(6, PlayerPrefs.GetInt("highScore", 0));
		string printed = Printed();
		Assert.Contains("[ads] banner shown\n[sound] die\n[vibrate]", printed);
		Assert.Equal('*', At(8, 9));
		Run("wait 0.3");
		Assert.Equal('o', At(8, 9));
		Run("wait 0.3");
		Assert.Equal('*', At(8, 9));
	}

	/// <summary>
	/// Plays the given number of games with that many foods each, ending each game on the top wall
	/// and restarting with Numpad5, and counts the interstitials shown across all games.
	/// </summary>
	int InterstitialsShown(int rounds, int foods)
	{
		Printed();
		for (int round = 0; round < rounds; round++)
		{
			Go();
			for (int food = 0; food < foods; food++)
			{
				EatAt(8 + food);
			}
			Run("Numpad2");
			Ticks(5);
			Run("Numpad5");
		}
		return Count(Printed(), "[ads] interstitial shown");
	}

	[Fact]
	public void GameOver_ShowsTheInterstitialAboutHalfTheTimeFrom12Points()
	{
		NewGame();
		// One food scores 6, and no ad shows in 10 games; two foods score 12, and in 20 games the
		// ad shows at least once but not every time.
		Assert.Equal(0, InterstitialsShown(10, 1));
		Assert.InRange(InterstitialsShown(20, 2), 1, 19);
	}

	[Fact]
	public void Restart_StopsTheBlinkClearsTheBoardAndLoadsANewInterstitial()
	{
		NewGame();
		Go();
		EatAt(8);
		Run("Numpad2");
		Ticks(5);
		Printed();
		string screen = Run("Numpad5");
		Assert.Contains("[ads] interstitial destroyed\n[ads] interstitial created\n[ads] interstitial loaded", Printed());
		Assert.Equal("oooH", Row(5).Substring(4, 4));
		Assert.Equal(3, Count(screen.Substring(0, 210), "o"));
		Assert.Equal(1, Count(screen, "*"));
		Assert.EndsWith("console:  | score: 0 | High Score: 6", screen);
		char dead = At(8, 9);
		Run("wait 0.6");
		Assert.Equal(dead, At(8, 9));
	}

	[Fact]
	public void Wrap_EntersAtTheOppositeEdge()
	{
		PlayerPrefs.SetInt("xModeEnable", 1);
		NewGame();
		Go();
		// With wrap on, 7 + 13 = 20 wraps to column 0 and 5 + 5 = 10 wraps to row 0; left from
		// column 0 gives 19, and Numpad8 from row 0 gives row 9.
		Ticks(13);
		Assert.Equal('H', At(0, 5));
		Run("Numpad2");
		Ticks(5);
		Assert.Equal('H', At(0, 0));
		Run("Numpad4");
		Ticks(1);
		Assert.Equal('H', At(19, 0));
		Run("Numpad8");
		Ticks(1);
		Assert.Equal('H', At(19, 9));
		Assert.Contains("console:  |", scene.Draw());
	}

	[Fact]
	public void Body_EndsTheGameButTheTailCellIsFree()
	{
		foreach (int length in new int[] { 4, 5 })
		{
			NewGame();
			Go();
			Ticks(1);
			if (length == 5)
			{
				EatAt(9);
			}
			// For length 4 the three turns bring the head back into (7, 5), the cell the tail
			// leaves in that same move; for length 5 they bring it into (8, 5), which is still
			// body.
			foreach (string turn in new string[] { "Numpad2", "Numpad4", "Numpad8" })
			{
				Run(turn);
				Ticks(1);
			}
			Assert.Equal(length == 5, scene.Draw().Contains("Gameover!"));
		}
	}

	[Fact]
	public void Settings_OpenFromTheGameEditWithWrapAndApplyOnClose()
	{
		NewGame();
		foreach (string button in new string[] { "Menu", "Choose", "ButtonUp", "ButtonDown" })
		{
			Go();
			Assert.StartsWith("> sound: On", Run(button));
			Assert.Equal("Paused!", scene.controller.consoleLog.text);
			Run("Menu");
		}
		Run("Menu");
		Assert.Contains("> speed: ######", Run("ButtonUp"));
		Run("Choose");
		// While changing, up and down step the speed and wrap around: up from 6 gives 1, and down
		// from 1 gives 6.
		Assert.Contains(">*speed: #-----", Run("ButtonUp"));
		Assert.Contains(">*speed: ######", Run("ButtonDown"));
		Assert.Contains(">*speed: #####-", Run("ButtonDown"));
		Run("Choose");
		Assert.StartsWith("> sound", Run("ButtonDown"));
		Run("Menu");
		Assert.Equal(5, PlayerPrefs.GetInt("speedValue", 0));
		// Speed 5 moves every 0.13 s.
		Go();
		// Go's 0.04 s plus 0.08 s makes 0.12 s, which is under one 0.13 s move; 0.04 s more passes
		// it.
		Run("wait 0.08");
		Assert.Equal('H', At(7, 5));
		Run("wait 0.04");
		Assert.Equal('H', At(8, 5));
	}

	[Fact]
	public void SoundAndVibrateOff_AreSilent()
	{
		PlayerPrefs.SetInt("soundEnable", 0);
		PlayerPrefs.SetInt("vibrateEnable", 0);
		NewGame();
		Go();
		Run("Numpad2");
		Ticks(5);
		Assert.Contains("Gameover!", scene.Draw());
		string printed = Printed();
		Assert.DoesNotContain("[sound]", printed);
		Assert.DoesNotContain("[vibrate]", printed);
	}

	[Fact]
	public void SavedSettings_AreOneOrZeroAndComeBackAtTheNextLaunch()
	{
		NewGame();
		Run("Menu");
		// While changing, ButtonUp turns vibrate Off and ButtonDown turns mode On; the menu then
		// closes while mode is still being changed.
		foreach (string button in new string[] { "ButtonDown", "Choose", "ButtonUp", "Choose", "ButtonDown", "Choose", "ButtonDown" })
		{
			Run(button);
		}
		Printed();
		Run("Menu");
		Assert.Contains("[ads] interstitial destroyed", Printed());
		Assert.Equal(1, PlayerPrefs.GetInt("soundEnable", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("vibrateEnable", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("xModeEnable", -1));
		NewGame();
		Assert.Contains("sound: On\n  vibrate: Off\n  mode: On", Run("Menu"));
	}

	[Fact]
	public void BackAndMenuKeys_PauseAndAskToConfirm()
	{
		NewGame();
		foreach (string key in new string[] { "key Escape", "key Menu" })
		{
			Go();
			Assert.EndsWith("confirm: RateAppBtn or CancelBtn", Run(key));
			Run("wait 0.5");
			Assert.Equal('H', At(7, 5));
			Assert.DoesNotContain("confirm", Run("CancelBtn"));
		}
		Printed();
		Run("RateAppBtn");
		Assert.Equal("[open] market://details?id=com.jalvatec.snake\n", Printed());
	}

	[Fact]
	public void BannerButtons_ShowAndHideTheBanner()
	{
		NewGame();
		Printed();
		Run("ShowBanner");
		Assert.Equal("[ads] banner shown\n", Printed());
		Run("HideBanner");
		Assert.Equal("[ads] banner hidden\n", Printed());
	}
}
