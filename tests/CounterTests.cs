/*
 * Plays the bank counter mode (mode 2), level 0, after a seed line. The tests read which of the
 * six Gameplay service flags are set rather than fixing them. A customer first ticks those
 * services on TokenSelection and takes a printed slip to the counter. Serve then performs each set
 * service's counter steps in a fixed order. Money steps are counted down by Count against the
 * counter's bill or the customer's cash.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CounterTests : Play
{
	static Gameplay Level => Gameplay.Instance;
	static BankCounter Counter => BankCounter.Instance;
	/// <summary>
	/// The flags follow the token buttons' numbering 0 to 5, so index i picks both a flag and
	/// button i.
	/// </summary>
	static bool[] Services => new[] { Level.openAccount, Level.collectCard, Level.cashDeposit, Level.chequeCash, Level.balanceInquiry, Level.utilityBills };

	static string PlayFirstLevel ()
	{
		// Unlike the ATM helper, this one also presses play and returns Start's whole output, menu
		// lines included.
		return Start ("seed 3", "MainMenu PlayButtonClicked", "ModeSelection ModeButtonClicked 2", "LevelSelection LevelButtonClicked 0", "LevelTarget PlayButtonClicked");
	}

	static string TakeToken ()
	{
		// One press is made for each set flag; for example, flags 1 and 4 press buttons 1 and 4.
		string[] ticks = Enumerable.Range (0, 6).Where (i => Services [i]).Select (i => "TokenSelection PressTokenBtnCallBack " + i).ToArray ();
		// The slip becomes clickable after 3 s. After slipMove it needs 2 s to reach the counter
		// and close TokenSelection; 1.9 s is not enough.
		return Run (ticks) + Run ("wait 3", "TokenSelection slipMove", "wait 2");
	}

	// Counts money down with the largest notes that fit; a note that does not count stops it.
	static void Count (string note, System.Func<int> left)
	{
		// Each pass reads the amount again and adds the largest of 100, 50, 20 and 10 that fits.
		// For 70 this adds 50, then 20. The ten-note cap ends the loop if a note stops lowering
		// the amount.
		for (int notes = 0; left () > 0 && notes < 10; notes++) {
			// The note value fills the placeholder, giving a line such as "Note50 ToRegister".
			Run (string.Format (note, new[] { 100, 50, 20, 10 }.First (value => value <= left ())));
		}
	}

	static void Serve ()
	{
		TakeToken ();
		// The flags are read once, so every step below tests the same set.
		bool[] services = Services;
		Run ("drop Token Keyboard");
		if (services [0]) Run ("ComputerScreen DoneButtonClicked");
		if (services [1]) Run ("drop Envelope Customer");
		// For a deposit, notes go into the register until the bill reaches zero, and only then
		// does the cash go to the safe.
		if (services [2]) Count ("Note{0} ToRegister", () => Counter.bill);
		if (services [2]) Run ("drop Cash Safe");
		if (services [3]) Run ("drop Cheque Keyboard");
		// Cheques are paid out until the customer's cash owed reaches zero.
		if (services [3]) Count ("Pay{0} ToCustomer", () => Counter.customerCash);
		if (services [4]) Run ("drop Card CardMachine", "drop Receipt Customer");
		if (services [5]) Count ("Note{0} ToRegister", () => Counter.bill);
		if (services [5]) Run ("drop Receipt Customer");
	}

	[Fact]
	public void PlayQueuesTheCustomersAndTheFirstComesForAToken ()
	{
		// After play, TokenSelection is open over HUD with one queued customer, id 1. The activity
		// count equals the number of set flags.
		Assert.EndsWith ("Gameplay > HUD > TokenSelection", Menus (PlayFirstLevel ()));
		Assert.Equal (new[] { 1 }, GameManager.Instance.customers);
		Assert.Contains (true, Services);
		Assert.Equal (Services.Count (service => service), Level.activities);

		GetToken token = Object.FindObjectOfType<GetToken> ();
		string[] chosen = { "openAccount", "collectCard", "cashDeposit", "chequeCash", "balanceInquiry", "utilityBills" };
		// The screen lists the customer and then each set service under its own index. For
		// example, flags 2 and 5 print activities2 and activities5.
		string shown = "customers0: customer 1\n" + string.Concat (Enumerable.Range (0, 6).Where (i => Services [i]).Select (i => $"activities{i}: {chosen [i]}\n"));
		Assert.StartsWith (shown, Run ("show TokenSelection"));
		int[] slots = Enumerable.Range (0, 6).Where (i => Services [i]).ToArray ();
		for (int k = 0; k < slots.Length; k++) {
			// The k-th set service's button is moved to slot k, so the chosen buttons fill the
			// first slots in index order.
			Assert.Equal (token.positions [k].localPosition, token.activities [slots [k]].transform.localPosition);
		}
	}

	[Fact]
	public void TickedServicesPrintATokenThatTakesTheCustomerToTheCounter ()
	{
		PlayFirstLevel ();
		GetToken token = Object.FindObjectOfType<GetToken> ();
		int[] slots = Enumerable.Range (0, 6).Where (i => Services [i]).ToArray ();
		foreach (int slot in slots) {
			// The slip stays hidden until the last set service has been ticked.
			Assert.False (token.tokenSlip.activeSelf);
			Run ("TokenSelection PressTokenBtnCallBack " + slot);
			Assert.True (token.tickArry [slot].activeSelf);
			Assert.False (token.tokenButtons [slot].interactable);
		}
		Assert.True (token.tokenSlip.activeSelf);
		Assert.False (token.tokenSlip.GetComponent<UnityEngine.UI.Button> ().interactable);
		Run ("wait 3");
		// Three seconds later the slip shows a token number from 0 to 98 and becomes clickable.
		Assert.InRange (int.Parse (token.tokenText.text), 0, 98);
		Assert.True (token.tokenSlip.GetComponent<UnityEngine.UI.Button> ().interactable);

		Assert.EndsWith ("TokenSelection", Menus (Run ("TokenSelection slipMove", "wait 1.9")));
		// A moving slip is not clickable.
		Assert.False (token.tokenSlip.GetComponent<UnityEngine.UI.Button> ().interactable);
		Assert.EndsWith ("Gameplay > HUD", Menus (Run ("wait 0.1")));
		Assert.True (Counter.token.activeSelf);
	}

	[Fact]
	public void CounterDoesEachServiceInTurnAndRefusesWrongSteps ()
	{
		PlayFirstLevel ();
		TakeToken ();
		(Level.openAccount, Level.collectCard, Level.cashDeposit, Level.chequeCash, Level.balanceInquiry, Level.utilityBills) = (true, true, true, true, true, true);
		Assert.EndsWith ("HUD > ComputerScreen", Menus (Run ("drop Token Keyboard", "wait 1.5")));
		// The ComputerScreen timer mirrors the HUD timer bar.
		Assert.Equal (HUD.Instance.timerBar.fillAmount, OpenAccount.Instance.timer.fillAmount);
		// An envelope dropped on the keyboard is not accepted, so it stays out.
		Run ("ComputerScreen DoneButtonClicked", "drop Envelope Keyboard");
		Assert.True (Counter.envelope.activeSelf);

		Run ("drop Envelope Customer");
		Assert.Equal (Counter.bill.ToString (), Counter.amountText.text);
		// With 60 owed, a 100 note is refused with the wrongInput sound and no note clone. A 50
		// leaves 10 shown. The cash stays hidden until the bill is fully paid.
		Counter.bill = 60;
		Assert.Contains ("sound: wrongInput", Run ("Note100 ToRegister"));
		Assert.Null (GameObject.Find ("Note100(Clone)"));
		Run ("Note50 ToRegister");
		Assert.Equal (("10", false), (Counter.amountText.text, Counter.cash.activeSelf));
		// Cash dropped on the customer rather than the safe stays where it is.
		Run ("Note10 ToRegister", "drop Cash Customer");
		Assert.True (Counter.cash.activeSelf);

		Run ("drop Cash Safe", "drop Cheque Keyboard");
		Assert.Equal (Counter.customerCash.ToString (), Counter.amountText.text);
		// With 30 owed, the three payments end with nothing owed and the card shown.
		Counter.customerCash = 30;
		Run ("Pay50 ToCustomer", "Pay20 ToCustomer", "Pay10 ToCustomer");
		Assert.Equal ((0, true), (Counter.customerCash, Counter.card.activeSelf));

		Run ("drop Card CardMachine", "drop Receipt Customer");
		Counter.bill = 20;
		Run ("Note20 ToRegister");
		Assert.True (Counter.receipt.activeSelf);
		// The last receipt ends the customer. TokenSelection then opens for the next customer, and
		// HUD counts 1 left.
		Assert.EndsWith ("HUD > TokenSelection", Menus (Run ("drop Receipt Customer")));
		Assert.Equal (1, HUD.Instance.customers);
	}

	[Fact]
	public void LastCustomerCompletesAndUnlocksTheNextCounterLevel ()
	{
		PlayFirstLevel ();
		Serve ();
		Serve ();
		Assert.EndsWith ("Gameplay > HUD > LevelComplete", Menus (Run ("wait 0")));
		// Counter levels unlock through levelTwo and leave the ATM level at 0. The unlock survives
		// a rebuild.
		Assert.Equal ((0, 1), (GameManager.Instance.level, GameManager.Instance.levelTwo));
		Restart ();
		Assert.Equal (1, GameManager.Instance.levelTwo);
	}

	[Fact]
	public void CounterLevelsRestartWithGameplayAndAnEmptyQueue ()
	{
		const string level = "MainMenu > ModeSelection > LevelSelection > Gameplay > HUD > LevelTarget";
		PlayFirstLevel ();
		TakeToken ();
		// Restarting from Pause clears the customer queue.
		Assert.Equal (level, Menus (Run ("HUD PauseButtonCallBack", "Pause RestartClicked")));
		Assert.Empty (GameManager.Instance.customers);
		Run ("LevelTarget PlayButtonClicked");
		TakeToken ();
		// The counter level needs a 32 s wait to run out, where the ATM level needed 22 s.
		Assert.EndsWith ("> LevelFailed", Menus (Run ("wait 32", "SaveMe GiveUpButtonClicked")));
		Assert.Empty (GameManager.Instance.customers);
		Assert.EndsWith ("Gameplay > HUD > LevelTarget", Menus (Run ("LevelFailed RestartButtonClicked")));
		Run ("LevelTarget PlayButtonClicked");
		Serve ();
		Serve ();
		Assert.Equal (level, Menus (Run ("LevelComplete RestartButtonClicked")));
	}
}
