/*
 * Plays the ATM mode end to end through the Play helpers. Each test starts a new player, walks to
 * mode 1, level 0, feeds drops, waits and button presses, and checks the printed output, the menu
 * stack and GameManager or HUD fields. The timer bar is read after specific waits, so the order
 * and length of the waits decide what each assertion sees. One customer is served by the four
 * drops in serve.
 */
using UnityEngine;
using Xunit;

public class AtmTests : Play
{
	/// <summary>
	/// These drops run in this order. One run lowers the customer count from 2 to 1, and a second
	/// run completes the two-customer first level.
	/// </summary>
	static readonly string[] serve = { "drop Card CardSlot", "drop Card Bag", "drop Cash Bag", "drop Receipt Bag" };
	/// <summary>
	/// This is the full menu stack after entering the first level and before pressing play.
	/// Restarts from Pause, LevelComplete and LevelFailed are checked to land exactly on it.
	/// </summary>
	const string level = "MainMenu > ModeSelection > LevelSelection > ATM > HUD > LevelTarget";

	/// <summary>
	/// Any extra lines run while LevelTarget is open, for example buying a power-up, before play is
	/// pressed. Only their output and the play press's output are returned, because Start's output
	/// is dropped here.
	/// </summary>
	static string PlayFirstLevel (params string[] lines)
	{
		Start ("MainMenu PlayButtonClicked", "ModeSelection ModeButtonClicked 1", "LevelSelection LevelButtonClicked 0");
		return Run (lines) + Run ("LevelTarget PlayButtonClicked");
	}

	/// <summary>
	/// This is the HUD timer bar's fill: 1 is full and 0 is empty.
	/// </summary>
	static float Bar => HUD.Instance.timerBar.fillAmount;

	[Fact]
	public void EachCustomerIsServedThroughTheBagUntilTheLevelIsComplete ()
	{
		Assert.Contains ("music: gameplayOne", PlayFirstLevel ());
		// The first level starts with 100 cash, 2 customers and no power-ups.
		Assert.Contains ("uiCashText: 100\nuiCustomerCountText: 2\nuiCandyCountText: 0\nuiLollipopCountText: 0\n", Run ("show HUD"));
		Run ("wait 2");
		Assert.Contains ("uiCustomerCountText: 1\n", Run (serve) + Run ("show HUD"));
		// After a 2 second wait, the first customer leaves the score at 47.5. The second customer,
		// served with no wait, adds 50 more, for 97.5.
		Assert.Equal (47.5f, GameManager.Instance.score, 3);
		// Serving a customer leaves the bar full.
		Assert.Equal (1, Bar);
		Assert.EndsWith ("ATM > HUD > LevelComplete", Menus (Run (serve)));
		Assert.Equal (97.5f, GameManager.Instance.score, 3);
	}

	[Fact]
	public void TimerDrainsWarnsTakesPowerUpsAndRunsOut ()
	{
		// A candy (power-up 1) is bought before play, which spends 80 of the 100 cash.
		PlayFirstLevel ("LevelTarget BuyPowerUpButtonCallBack 1");
		Run ("wait 1.6");
		// After 1.6 s the bar has dropped from 1 to 0.95.
		Assert.Equal (0.95f, Bar, 3);
		// By about 15.6 s into the level, the clock tick loop has started. Only the candy
		// highlight is on, because a candy is held and no lollipop is.
		Assert.Contains ("music: clockTick", Run ("wait 14"));
		Assert.True (HUD.Instance.candyScale.enabled);
		Assert.False (HUD.Instance.lollipopScale.enabled);

		// Using the candy spends it and leaves the bar at 0.75. A second Candy with none held, and
		// an Icecream with no lollipop, leave the bar where it is.
		Assert.Contains ("uiCandyCountText: 0\n", Run ("HUD Candy", "show HUD"));
		Assert.Equal (0.75f, Bar, 3);
		Run ("HUD Candy", "HUD Icecream");
		Assert.Equal (0.75f, Bar, 3);
		// The count is set directly so no second purchase is needed. The candy then takes the bar
		// from 0.75 to full.
		GameManager.Instance.candies = 1;
		Run ("HUD Candy");
		Assert.Equal (1, Bar);
		// With a lollipop held, Icecream fills the bar to 1 after 6 more seconds and spends the
		// lollipop.
		GameManager.Instance.lollipop = 1;
		Run ("wait 6", "HUD Icecream");
		Assert.Equal ((1f, 0), (Bar, GameManager.Instance.lollipop));

		Run ("wait 1.6");
		Assert.Equal (0.95f, Bar, 3);
		// From 0.95, another 21 s empties the bar and opens SaveMe.
		Assert.EndsWith ("HUD > SaveMe", Menus (Run ("wait 21")));
		Assert.Equal (0, Bar);
		// Once the bar is empty and SaveMe is open, Icecream does not spend the lollipop.
		GameManager.Instance.lollipop = 1;
		Run ("HUD Icecream");
		Assert.Equal (1, GameManager.Instance.lollipop);
	}

	[Fact]
	public void SaveMeContinuesForACandyElseAsksForCandies ()
	{
		PlayFirstLevel ();
		GameManager.Instance.candies = 1;
		// After about 22 s SaveMe is open. Continuing with one candy spends it and refills the
		// bar, and a second later only HUD is left on top.
		Run ("wait 22", "SaveMe ContinueButtonClicked");
		Assert.Equal ((0, 1f), (GameManager.Instance.candies, Bar));
		Assert.EndsWith ("HUD", Menus (Run ("wait 1")));

		Run ("wait 22");
		// With no candies, continuing opens the InsufficientCurrency popup instead.
		Assert.Contains ("messageText: You have insufficient candies.", Run ("SaveMe ContinueButtonClicked", "show InsufficientCurrency"));
		Assert.EndsWith ("SaveMe > LevelFailed", Menus (Run ("InsufficientCurrency CloseButtonCallBack", "SaveMe GiveUpButtonClicked")));
		// After the restart, the 100 cash does not cover a lollipop (power-up 2).
		Assert.Contains ("messageText: You have insufficient coins.", Run ("LevelFailed RestartButtonClicked", "LevelTarget BuyPowerUpButtonCallBack 2", "show InsufficientCurrency"));
	}

	[Fact]
	public void PauseFreezesAndResumesRestartsOrGoesHome ()
	{
		PlayFirstLevel ();
		// The interstitial ad is printed during the 5 seconds after pausing.
		Assert.Contains ("ad: interstitial 2", Run ("wait 2", "HUD PauseButtonCallBack", "wait 5"));
		// While paused the bar holds at 0.95 and the music drops to 0.3.
		Assert.Equal ((0.95f, 0.3f), (Bar, SoundManager.Instance.bgm.volume));
		Run ("Pause ResumeClicked", "wait 1");
		// Resuming restores the one-shot volume to 1, and the bar drains again, reaching 0.9 one
		// second later.
		Assert.Equal ((0.9f, 1f), (Bar, SoundManager.Instance.oneshot.volume));

		Assert.EndsWith ("Pause > RateUs", Menus (Run ("HUD PauseButtonCallBack", "Pause RateUsClicked")));
		Assert.Equal (level, Menus (Run ("RateUs NoClicked", "Pause RestartClicked")));
		Assert.EndsWith ("HUD > Settings", Menus (Run ("LevelTarget PlayButtonClicked", "HUD SettingsButtonCallBack")));
		Assert.EndsWith ("ATM > HUD", Menus (Run ("Settings BackBtnPressed")));
		// Going home from Pause leaves only MainMenu on the stack.
		Assert.Equal ("MainMenu", Menus (Run ("HUD PauseButtonCallBack", "Pause HomeClicked")));
	}

	[Fact]
	public void LevelCompletePaysAndUnlocksOnlyAfterTheNewestLevel ()
	{
		PlayFirstLevel ();
		string complete = Run (serve) + Run (serve) + Run ("show LevelComplete");
		Assert.Contains ("ad: interstitial 5", complete);
		Assert.Contains ("cashText: 100\ncustomersText: 2\n", complete);
		// Worked numbers: 100 starting cash plus the 100 reward gives 200. Level 1 is unlocked.
		// Stars for that level are 3, because the 97.5 score is at least 70.
		Assert.Equal ((200, 1, 3), (GameManager.Instance.cash, GameManager.Instance.level, GameStats.levelStars [1]));
		Assert.Contains ("ad: rewarded video 6", Run ("LevelComplete FreeCoinsButtonCallBack"));

		Assert.Equal (level, Menus (Run ("LevelComplete RestartButtonClicked")));
		// Replaying an already finished level pays again but unlocks nothing, so level stays 1.
		Assert.Contains ("ad: interstitial 1", Run ("LevelTarget PlayButtonClicked") + Run (serve) + Run (serve));
		Assert.Equal (1, GameManager.Instance.level);
		Assert.EndsWith ("> LevelSelection", Menus (Run ("LevelComplete HomeButtonClicked")));

		Restart ();
		// The replay's second 100 reward brings cash to 300, and this value comes back from the
		// saved stats.
		Assert.Equal ((300, 1), (GameManager.Instance.cash, GameManager.Instance.level));
	}

	[Fact]
	public void StarsFollowTheScore ()
	{
		Start ();
		// Star cut-offs: 70 or more gives 3, 40 to 69 gives 2, and below 40 gives 1.
		foreach (var (score, stars) in new[] { (70f, 3), (69f, 2), (40f, 2), (39f, 1) }) {
			GameManager.Instance.score = score;
			// LevelComplete is pushed straight on the stack. The zero wait lets it run a frame and
			// set starsCount from the current score.
			MenuManager.Instance.PushMenu (GameManager.GameState.LevelComplete);
			Run ("wait 0");
			Assert.Equal (stars, Object.FindObjectOfType<LevelComplete> ().starsCount);
			// The screen is popped so each score gets a newly pushed LevelComplete.
			MenuManager.Instance.PopMenu ();
		}
	}

	[Fact]
	public void LevelFailedCountsTheServedAndRestartsOneLevel ()
	{
		PlayFirstLevel ();
		// One customer is served, then the timer runs out and the player gives up. LevelFailed
		// then reports 1 customer served.
		string failed = Run (serve) + Run ("wait 22", "SaveMe GiveUpButtonClicked", "show LevelFailed");
		Assert.Contains ("ad: interstitial 5", failed);
		Assert.Contains ("customerText: 1\n", failed);
		Assert.Contains ("ad: rewarded video 6", Run ("LevelFailed FreeCoinsButtonCallBack"));
		Assert.Equal (level, Menus (Run ("LevelFailed RestartButtonClicked")));
		// A failed replay shows a different interstitial than the first failure.
		Assert.Contains ("ad: interstitial 1", Run ("LevelTarget PlayButtonClicked", "wait 22", "SaveMe GiveUpButtonClicked"));
		Assert.EndsWith ("> LevelSelection", Menus (Run ("LevelFailed HomeButtonClicked")));
	}
}
