using UnityEngine;

/// <summary>
/// Cash-machine level screen (mode 1): each customer's card goes into the slot, which brings out
/// the cash and the receipt; the card, the cash and the receipt then go into the bag.
/// </summary>
public class ATM : BaseMenu
{
	public int customers;
	public int customerTime = 20;
	public GameObject card;
	public GameObject cash;
	public GameObject receipt;

	bool isCardInserted;
	int itemsInBag;

	static private ATM _Instance;

	public static ATM Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<ATM>();
			}
			return _Instance;
		}
	}

	void Awake ()
	{
		// Set before HUD.Start reads it.
		customers = GameStats.customerCount [GameManager.Instance.currentLevel];
	}

	public void Play ()
	{
		SoundManager.Instance.Play_BGM (SoundManager.Instance.gameplayOne);
		NextCustomer ();
	}

	void NextCustomer ()
	{
		isCardInserted = false;
		itemsInBag = 0;
		card.SetActive (true);
		card.GetComponent<BoxCollider2D> ().enabled = true;
		cash.GetComponent<BoxCollider2D> ().enabled = true;
		receipt.GetComponent<BoxCollider2D> ().enabled = true;
		HUD.Instance.StartTimer ();
	}

	public void InsertCard ()
	{
		// The card touches the slot again on every drag, so only the first time counts.
		if (!isCardInserted) {
			isCardInserted = true;
			SoundManager.Instance.Play_OneShot (SoundManager.Instance.cardSwipe);
			cash.SetActive (true);
			receipt.SetActive (true);
		}
	}

	public void MoveCardToBag ()
	{
		MoveToBag (card);
	}

	public void MoveCashToBag ()
	{
		MoveToBag (cash);
	}

	public void MoveReceiptToBag ()
	{
		MoveToBag (receipt);
	}

	void MoveToBag (GameObject item)
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.walletOpen);
		item.SetActive (false);
		itemsInBag++;

		if (itemsInBag == 3) {
			HUD.Instance.StopTimer ();
			customers--;
			HUD.Instance.UpdateHUD (customers, customerTime);
			SoundManager.Instance.Play_OneShotTwo (SoundManager.Instance.happy);

			if (customers == 0) {
				MenuManager.Instance.PushMenu (GameManager.GameState.LevelComplete);
			} else {
				NextCustomer ();
			}
		}
	}
}
