/*
 * Checks the menus, ads, purchases, sounds, state history and saving outside play. Each test
 * starts a new player whose stats go to a new temp file, and reads the stack from the last printed
 * "menus:" line. Some tests set GameManager fields directly, such as removeAds and levelTwo, to
 * reach a state without playing for it. Lines naming a closed screen or an unknown method only
 * print a reply.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartOpensTheMainMenuWithItsMusic ()
	{
		string output = Start ();
		// Start opens only MainMenu and plays its music.
		Assert.Contains ("music: mainMenu", output);
		Assert.Equal ("MainMenu", Menus (output));
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreens ()
	{
		Start ();
		Assert.Equal ("MainMenu > ModeSelection", Menus (Run ("MainMenu PlayButtonClicked")));
		// Going back from ModeSelection and choosing quit opens the confirm popup over MainMenu.
		Assert.Equal ("MainMenu > Quit", Menus (Run ("ModeSelection BackBtnPressed", "MainMenu QuitButtonClicked")));
		Assert.Equal ("MainMenu", Menus (Run ("Quit NoClicked")));
		// Opening a link only prints it.
		Assert.Contains ("open url: https://play.google.com/store/apps/developer?id=Example+Studio", Run ("MainMenu MoreAppsButtonClicked"));
		Assert.Equal ("MainMenu", Menus (Run ("MainMenu RateUsButtonClicked", "RateUs NoClicked")));
		// Saying yes to the rating prompt prints the store listing link and still closes the
		// popup.
		string rated = Run ("MainMenu RateUsButtonClicked", "RateUs YesClicked");
		Assert.Contains ("open url: market://details?id=com.examplestudio.bank.cashier.atm.simulator", rated);
		Assert.Equal ("MainMenu", Menus (rated));
		Assert.Equal ("MainMenu > Store", Menus (Run ("MainMenu StoreButtonClicked")));
		Assert.Equal ("MainMenu", Menus (Run ("Store BackBtnPressed")));
		// A confirmed quit prints "quit".
		Assert.Contains ("quit", Run ("MainMenu QuitButtonClicked", "Quit YesClicked"));
	}

	[Fact]
	public void ModeSelectionShowsAnAdUnlessRemovedAndOpensLevelSelection ()
	{
		Start ("MainMenu PlayButtonClicked");
		string output = Run ("ModeSelection ModeButtonClicked 2");
		// Picking a mode shows an interstitial and stores the mode number in currentCategory.
		Assert.Contains ("ad: interstitial 0", output);
		Assert.Equal ("MainMenu > ModeSelection > LevelSelection", Menus (output));
		Assert.Equal (2, GameManager.Instance.currentCategory);

		// With removeAds set to 1, picking a mode prints no ad line.
		GameManager.Instance.removeAds = 1;
		Assert.DoesNotContain ("ad:", Run ("LevelSelection BackBtnPressed", "ModeSelection ModeButtonClicked 1"));
		// BackButtonCallBack pushes MainMenu on top instead of popping, so ModeSelection stays
		// beneath it.
		Assert.Equal ("MainMenu > ModeSelection > MainMenu", Menus (Run ("LevelSelection BackBtnPressed", "ModeSelection BackButtonCallBack")));
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels ()
	{
		Start ("MainMenu PlayButtonClicked", "ModeSelection ModeButtonClicked 1");
		// A new player has only level 0 open. A locked level plays wrongInput and leaves the stack
		// as it was.
		string locked = Run ("LevelSelection LevelButtonClicked 1");
		Assert.Contains ("sound: wrongInput", locked);
		Assert.Equal ("MainMenu > ModeSelection > LevelSelection", Menus (locked));
		Assert.EndsWith ("LevelSelection > ATM > HUD > LevelTarget", Menus (Run ("LevelSelection LevelButtonClicked 0")));

		// Setting levelTwo to 1 opens the counter mode's level 1, and that button's index becomes
		// currentLevel.
		GameManager.Instance.levelTwo = 1;
		Run ("LevelTarget HomeButtonClicked", "LevelSelection BackBtnPressed", "ModeSelection ModeButtonClicked 2");
		Assert.EndsWith ("LevelSelection > Gameplay > HUD > LevelTarget", Menus (Run ("LevelSelection LevelButtonClicked 1")));
		Assert.Equal (1, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void LevelTargetSellsPowerUpsForCash ()
	{
		Start ("MainMenu PlayButtonClicked", "ModeSelection ModeButtonClicked 1", "LevelSelection LevelButtonClicked 0");
		// The first ATM level's target screen shows 2 customers, a 100 reward and 100 cash.
		Assert.Contains ("level: 1\ncustomers: 2\nlevelRewardCoins: 100\nlollipopCount: 0\ncandyCount: 0\ncashCount: 100\n", Run ("show LevelTarget"));
		// A candy costs 80, so cash goes from 100 to 20.
		Assert.Contains ("candyCount: 1\ncashCount: 20\n", Run ("LevelTarget BuyPowerUpButtonCallBack 1", "show LevelTarget"));

		// With 20 cash, the lollipop is refused, the popup opens over LevelTarget and nothing is
		// bought.
		string poor = Run ("LevelTarget BuyPowerUpButtonCallBack 2", "show InsufficientCurrency");
		Assert.Contains ("messageText: You have insufficient coins.", poor);
		Assert.EndsWith ("LevelTarget > InsufficientCurrency", Menus (poor));
		Assert.Equal (0, GameManager.Instance.lollipop);
		Assert.Contains ("ad: rewarded video 6", Run ("InsufficientCurrency FreeCoinsButtonClicked"));
		Assert.EndsWith ("InsufficientCurrency > Store", Menus (Run ("InsufficientCurrency OpenStoreClicked")));
		// Backing out of the store and closing the popup returns to LevelTarget.
		Assert.EndsWith ("> LevelTarget", Menus (Run ("Store BackBtnPressed", "InsufficientCurrency CloseButtonCallBack")));
		Assert.Contains ("ad: rewarded video 6", Run ("LevelTarget FreeCoinsButtonCallBack"));
		Assert.Equal ("MainMenu > ModeSelection > LevelSelection", Menus (Run ("LevelTarget HomeButtonClicked")));
	}

	[Fact]
	public void SoundManagerPlaysMutesAndKeepsOneCopy ()
	{
		Start ();
		SoundManager sound = SoundManager.Instance;
		// Output is captured here because these calls bypass Run.
		var output = new System.IO.StringWriter ();
		System.Console.SetOut (output);
		sound.Play_OneShot (sound.poof);
		sound.Play_OneShotTwo (sound.uiPop);
		sound.Play_Loop (sound.clockTick);
		sound.Play_BGM (sound.gameplayTwo);
		// The beep played while muted prints nothing. Loop and background clips print as music.
		sound.MuteSounds ();
		sound.Play_OneShot (sound.beep);
		sound.UnMuteSounds ();
		sound.Play_OneShot (sound.bellRing);
		Assert.Equal ("sound: poof\nsound: uiPop\nmusic: clockTick\nmusic: gameplayTwo\nsound: bellRing\n", output.ToString ());
		// LowerVolume sets the background music to 0.3 and the other three sources to 0.2.
		// RaiseVolume sets the background music to 0.1 and the others to 1.
		sound.LowerVolume ();
		Assert.Equal (new[] { 0.3f, 0.2f, 0.2f, 0.2f }, new[] { sound.bgm.volume, sound.oneshot.volume, sound.oneshot2.volume, sound.loop.volume });
		sound.RaiseVolume ();
		Assert.Equal (new[] { 0.1f, 1f, 1f, 1f }, new[] { sound.bgm.volume, sound.oneshot.volume, sound.oneshot2.volume, sound.loop.volume });

		// A second object tagged SoundManager is destroyed by the next frame, and the first stays
		// Instance.
		GameObject copy = new GameObject ("SoundManager") { tag = "SoundManager" };
		copy.AddComponent<SoundManager> ();
		Run ("wait 0");
		Assert.True (copy == null);
		Assert.Same (sound, SoundManager.Instance);
	}

	[Fact]
	public void LinesNamingNothingOpenOrNoMethodChangeNothing ()
	{
		Start ();
		// A closed screen, an unknown method or a missing dragged object only prints a reply.
		Assert.Equal ("nothing named LevelTarget is open\n", Run ("LevelTarget PlayButtonClicked"));
		Assert.Equal ("MainMenu has no method Fly\n", Run ("MainMenu Fly"));
		Assert.Equal ("nothing named Card is open\n", Run ("drop Card Bag"));
	}

	[Fact]
	public void StateHistorySkipsPopupsAndStaysOnPop ()
	{
		// The history holds the current state and the three before it.
		Start ("MainMenu PlayButtonClicked", "ModeSelection ModeButtonClicked 1", "LevelSelection LevelButtonClicked 0");
		GameManager game = GameManager.Instance;
		Assert.Equal (new[] { GameManager.GameState.LevelTarget, GameManager.GameState.ATM, GameManager.GameState.LevelSelection, GameManager.GameState.ModeSelection },
			new[] { game.currentState, game.previousState, game.previousState2, game.previousState3 });
		// Pause and LevelTarget are not recorded: after RateUs the states before it are HUD and
		// then ATM.
		Run ("LevelTarget PlayButtonClicked", "HUD PauseButtonCallBack", "Pause RateUsClicked");
		Assert.Equal (new[] { GameManager.GameState.RateUs, GameManager.GameState.HUD, GameManager.GameState.ATM, GameManager.GameState.LevelSelection },
			new[] { game.currentState, game.previousState, game.previousState2, game.previousState3 });
		// Closing RateUs does not shift the history. Going home makes MainMenu current and keeps
		// the older entries.
		Run ("RateUs NoClicked", "Pause HomeClicked");
		Assert.Equal (new[] { GameManager.GameState.MainMenu, GameManager.GameState.HUD, GameManager.GameState.ATM, GameManager.GameState.LevelSelection },
			new[] { game.currentState, game.previousState, game.previousState2, game.previousState3 });
	}

	[Fact]
	public void StatsAreSavedAndLoadedBack ()
	{
		Start ();
		GameManager game = GameManager.Instance;
		Assert.Equal (100, game.cash);
		(game.cash, game.candies, game.lollipop, game.removeAds) = (5, 2, 3, 1);
		// SetStoreStats saves cash, candies, lollipop and removeAds. SetProgressStats saves level,
		// levelTwo and the stars.
		game.SetStoreStats ();
		(game.level, game.levelTwo, GameStats.levelStars [3]) = (4, 2, 2);
		game.SetProgressStats ();
		// The star is cleared in memory and Restart, unlike Start, does not clear stars. The 2
		// seen afterwards must therefore come from the saved stats.
		GameStats.levelStars [3] = 0;

		Restart ();
		game = GameManager.Instance;
		Assert.Equal (new[] { 5, 2, 3, 1, 4, 2, 2 }, new[] { game.cash, game.candies, game.lollipop, game.removeAds, game.level, game.levelTwo, GameStats.levelStars [3] });
	}
}
