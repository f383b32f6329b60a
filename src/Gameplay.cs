using UnityEngine;

/// <summary>
/// Bank-counter level screen (mode 2): each customer takes a token for a random set of services,
/// which the counter then works through.
/// </summary>
public class Gameplay : BaseMenu
{
	public int noOfCustomers;
	// Index of the customer being served, into GetToken.customers.
	public int customerCounter;
	// How many of the six services below are set.
	public int activities;
	public bool openAccount;
	public bool collectCard;
	public bool cashDeposit;
	public bool chequeCash;
	public bool balanceInquiry;
	public bool utilityBills;

	static private Gameplay _Instance;

	public static Gameplay Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<Gameplay>();
			}
			return _Instance;
		}
	}

	void Awake ()
	{
		// Set before HUD.Start reads it.
		noOfCustomers = GameStats.customerCount [GameManager.Instance.currentLevel];
	}

	public void Play ()
	{
		SoundManager.Instance.Play_BGM (SoundManager.Instance.gameplayTwo);
		for (int i = 0; i < noOfCustomers; i++) {
			GameManager.Instance.customers.Add (i);
		}
		NextCustomer ();
	}

	void NextCustomer ()
	{
		customerCounter = GameManager.Instance.customers [0];
		GameManager.Instance.customers.RemoveAt (0);

		// One bit a service, never none.
		int services = Random.Range (1, 64);
		openAccount = (services & 1) != 0;
		collectCard = (services & 2) != 0;
		cashDeposit = (services & 4) != 0;
		chequeCash = (services & 8) != 0;
		balanceInquiry = (services & 16) != 0;
		utilityBills = (services & 32) != 0;
		for (activities = 0; services > 0; services >>= 1) {
			activities += services & 1;
		}

		HUD.Instance.StartTimer ();
		MenuManager.Instance.PushMenu (GameManager.GameState.TokenSelection);
	}

	/// <summary>
	/// The customer has the token and comes to the counter.
	/// </summary>
	public void CollectedToken ()
	{
		BankCounter.Instance.Show (BankCounter.Instance.token);
	}

	/// <summary>
	/// Called by BankCounter when the customer's last service is done.
	/// </summary>
	public void CustomerServed ()
	{
		HUD.Instance.StopTimer ();
		noOfCustomers--;
		HUD.Instance.UpdateHUD (noOfCustomers, HUD.Instance.customerTime);
		SoundManager.Instance.Play_OneShotTwo (SoundManager.Instance.happy);

		if (noOfCustomers == 0) {
			MenuManager.Instance.PushMenu (GameManager.GameState.LevelComplete);
		} else {
			NextCustomer ();
		}
	}
}
