using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The counter of the Gameplay screen: works through the customer's services in the token
/// screen's order, each with its own documents.
/// </summary>
public class BankCounter : MonoBehaviour
{
	public int noOfCustomers;
	public int customerTime;
	// Money still to count into the register, and still to pay to the customer.
	public int bill;
	public int customerCash;
	public Text amountText;
	public GameObject token;
	public GameObject cheque;
	public GameObject envelope;
	public GameObject card;
	public GameObject cash;
	public GameObject receipt;

	// 0 open account, 1 collect card, 2 cash deposit, 3 cheque cash, 4 balance inquiry, 5 utility
	// bills, as on the token screen.
	int service;

	static private BankCounter _Instance;

	public static BankCounter Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<BankCounter>();
			}
			return _Instance;
		}
	}

	public void Show (GameObject document)
	{
		document.SetActive (true);
		document.GetComponent<BoxCollider2D> ().enabled = true;
	}

	public void TransactionStart ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.keyboardPress);
		token.SetActive (false);
		service = -1;
		NextService ();
	}

	/// <summary>
	/// Starts the customer's next service; after the last one the customer is served.
	/// </summary>
	public void NextService ()
	{
		bool[] services = { Gameplay.Instance.openAccount, Gameplay.Instance.collectCard, Gameplay.Instance.cashDeposit,
			Gameplay.Instance.chequeCash, Gameplay.Instance.balanceInquiry, Gameplay.Instance.utilityBills };
		do {
			service++;
		} while (service < services.Length && !services [service]);

		switch (service) {
		case 0:
			MenuManager.Instance.PushMenu (GameManager.GameState.ComputerScreen);
			break;
		case 1:
			Show (envelope);
			break;
		case 2:
		case 5:
			SoundManager.Instance.Play_OneShot (SoundManager.Instance.cashRegisterOpen);
			bill = Random.Range (1, 21) * 10;
			amountText.text = bill.ToString ();
			break;
		case 3:
			Show (cheque);
			break;
		case 4:
			Show (card);
			break;
		default:
			Gameplay.Instance.CustomerServed ();
			break;
		}
	}

	public void CardToCustomer ()
	{
		envelope.SetActive (false);
		NextService ();
	}

	public void UpdateRemainingDeposit (int value)
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.cashDrag);
		bill -= value;
		amountText.text = bill.ToString ();
		if (bill == 0) {
			// A deposit goes on to the safe, a paid bill to its receipt.
			Show (service == 2 ? cash : receipt);
		}
	}

	public void CashInSafe ()
	{
		cash.SetActive (false);
		NextService ();
	}

	public void ChequeTransactionStart ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.keyboardPress);
		cheque.SetActive (false);
		customerCash = Random.Range (1, 21) * 10;
		amountText.text = customerCash.ToString ();
	}

	public void UpdateRemainingCash (int value)
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.cashDrag);
		customerCash -= value;
		amountText.text = customerCash.ToString ();
		if (customerCash == 0) {
			NextService ();
		}
	}

	public void PlayCardMachineAnimation ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.cardSwipe);
		card.SetActive (false);
		Show (receipt);
	}

	public void ReceiptToCustomer ()
	{
		receipt.SetActive (false);
		NextService ();
	}
}
