/*
 * Drives the in-level HUD. Start copies the customer count, and in most branches the time per
 * customer, from whichever screen came before, and UpdateHUD mirrors cash, customers, candies and
 * lollipops into the text fields. A coroutine drains timerBar once a second, raises a ticking
 * warning and power-up prompts when the bar is low, and pushes the SaveMe menu when it is empty.
 * Candy and Icecream spend a power-up to refill the bar and restart that coroutine, while
 * StopTimer turns the remaining fill into score. Other screens reach this object through Instance,
 * which finds it lazily.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUD : BaseMenu
{
	//References
	public Text uiCashText;
	public Text uiCustomerCountText;
	public Text uiCandyCountText;
	public Text uiLollipopCountText;
	public Text uiTimeText;
	public GameObject candyButton;
	public GameObject icecreamButton;
	public GameObject timer;
	public Image timerBar;

	/// <summary>
	/// Set once the low-time warning has fired, so the tick loop and power-up prompts start only
	/// once per countdown; every timer start or restart clears it.
	/// </summary>
	public bool isPlaying;

	public GameObject tutIcecream;
	public GameObject tutCandy;
	public int tutorial;
	public int customers;
	public int customerTime;
	/// <summary>
	/// Starts equal to the level's customer count. GetCustomersServed turns it into the number
	/// served, and StopTimer divides by it.
	/// </summary>
	public int customersServed;

	/// <summary>
	/// Running score. Each StopTimer call adds the remaining fill as a share of 100, split across
	/// customersServed.
	/// </summary>
	public float timeTaken;

	HUD ()
	{
	}

	static private HUD _Instance;

	public static HUD Instance {

		get {

			// Found in the scene on first use and cached; it stays null if no HUD exists.
			if (_Instance == null) {

				_Instance = FindObjectOfType<HUD>();
			
			}

			return _Instance;

		}

	}

	void Start()
	{
		// Each branch reads from the screen the player came from. The Gameplay branch leaves
		// customerTime at its current value, and any other state leaves both fields unchanged.
		switch (GameManager.Instance.previousState) {
			case GameManager.GameState.ATM:
			customers = ATM.Instance.customers;
			customerTime = ATM.Instance.customerTime;
			break;
		case GameManager.GameState.Gameplay:
			customers = Gameplay.Instance.noOfCustomers;
			break;
		case GameManager.GameState.BankCounter:
			customers = BankCounter.Instance.noOfCustomers;
			customerTime = BankCounter.Instance.customerTime;
			break;
		case GameManager.GameState.Shopping:
			customers = Shopping.Instance.customers;
			customerTime = Shopping.Instance.customerTime;
			break;
		}

		customersServed = customers;
		UpdateHUD (customers, customerTime);
	}

	public void StartTimer()
	{
		timer.SetActive (true);
		timerBar.fillAmount = 1;
		isPlaying = false;
		// Started by name so that StopCoroutine("Timer") can find and stop it.
		StartCoroutine ("Timer");
	}

	public void StartTimerAgain()
	{
		timer.SetActive (true);

		isPlaying = false;
		
		// Stopping first keeps a single countdown running. The bar keeps whatever fill the caller
		// set beforehand.
		StopCoroutine ("Timer");
		StartCoroutine ("Timer");
	}

	public void StopTimer()
	{
		SoundManager.Instance.loop.Stop ();
		// Example: with customersServed 5 and the bar at 0.8, this adds 16; five such customers
		// total 80.
		timeTaken += (timerBar.fillAmount * 100) / customersServed;
		GameManager.Instance.SetScore (timeTaken);

		timer.SetActive (false);
		StopCoroutine ("Timer");
	}

	IEnumerator Timer()
	{
		yield return new WaitForSeconds (0.5f);
		while (true) {
			yield return new WaitForSeconds (1.0f);
			// Example: a customerTime of 20 removes 0.05 per tick, so a full bar empties after
			// about 20 seconds plus the opening half second.
			timerBar.fillAmount -= 1f / customerTime;

			// While the computer screen is open, its own bar copies this fill so both show the
			// same time left.
			if (GameManager.Instance.currentState == GameManager.GameState.ComputerScreen) {
				OpenAccount.Instance.timer.fillAmount = HUD.Instance.timerBar.fillAmount;
			}

			// Below 30% the warning fires once. The tick loop starts, each power-up the player
			// owns pulses, and the tutorial pointers also show when tutorial is 1.
			if (timerBar.fillAmount < 0.3f && !isPlaying) {
				isPlaying = true;
				SoundManager.Instance.Play_Loop (SoundManager.Instance.clockTick);

				if (GameManager.Instance.candies >= 1) {
					candyScale.enabled = true;
					if (tutorial == 1) {
						tutCandy.SetActive (true);
					}
				}

				if (GameManager.Instance.lollipop >= 1) {
					lollipopScale.enabled = true;
					if (tutorial == 1) {
						tutIcecream.SetActive (true);
					}
				}
			}

			// Unity clamps fillAmount to 0..1, so the repeated subtraction lands exactly on 0
			// instead of going negative.
			if (timerBar.fillAmount == 0) {
				timer.SetActive (false);
				MenuManager.Instance.PushMenu (GameManager.GameState.SaveMe);
				StopCoroutine ("Timer");
			}
		}
	}

	public void UpdateHUD(int _customers,int _customerTime)
	{
		customerTime = _customerTime;
		customers = _customers;
		uiCashText.text = GameManager.Instance.cash.ToString ();
		uiCustomerCountText.text = customers.ToString ();
		uiCandyCountText.text = GameManager.Instance.candies.ToString ();
		uiLollipopCountText.text = GameManager.Instance.lollipop.ToString ();
	}

	public void UpdateHUD()
	{
		uiCashText.text = GameManager.Instance.cash.ToString ();
		uiCustomerCountText.text = customers.ToString ();
		uiCandyCountText.text = GameManager.Instance.candies.ToString ();
		uiLollipopCountText.text = GameManager.Instance.lollipop.ToString ();
	}

	public void PauseButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.Pause);
	}

	public void SettingsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.Settings);
	}

	public void Icecream()
	{
		if (GameManager.Instance.lollipop >= 1)
		{

			// Nothing is spent unless the countdown is visible.
			if (timer.activeSelf) 
			{
				SoundManager.Instance.loop.Stop ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.candy);

				lollipopScale.enabled = false;

				if (tutorial == 1) {
					tutIcecream.SetActive (false);
				}

				GameManager.Instance.lollipop--;
				// The lollipop refills the bar completely, unlike Candy.
				timerBar.fillAmount = 1;
				UpdateHUD (customers, customerTime);
				StartTimerAgain ();
			}
		}
	}

	public void Candy()
	{
		if (GameManager.Instance.candies >= 1) 
		{
			if (timer.activeSelf) 
			{
				SoundManager.Instance.loop.Stop ();
				SoundManager.Instance.Play_OneShot (SoundManager.Instance.candy);
				candyScale.enabled = false;

				GameManager.Instance.candies--;

				if (tutorial == 1) {
					tutCandy.SetActive (false);
				}

				// Candy adds half a bar, capped at full: 0.3 becomes 0.8, while 0.6 becomes 1.
				if (timerBar.fillAmount < 0.5f) {
					timerBar.fillAmount = timerBar.fillAmount + 0.5f;
				} else {
					timerBar.fillAmount = 1;
				}
				UpdateHUD (customers, customerTime);
				StartTimerAgain ();
			}
		}
	}

	public int GetCustomersServed()
	{
		// Subtracts the remaining customers in place. Starting with 10 and 4 left gives 6, and
		// each further call subtracts again.
		customersServed -= customers;
		return customersServed;
	}

	/// <summary>
	/// Scaling effects switched on to highlight a power-up button when time runs low, and switched
	/// off when that power-up is used.
	/// </summary>
	public TransitionScale candyScale;
	public TransitionScale lollipopScale;
}
