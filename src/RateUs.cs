/*
 * Asks the player to rate the game. Yes opens the game's store listing and closes the prompt
 * without a click sound, while No plays the click and closes it.
 */
using UnityEngine;

public class RateUs : BaseMenu
{
	string rateUsURL = "market://details?id=com.examplestudio.bank.cashier.atm.simulator";

	void Start()
	{
		gameObject.transform.localPosition = new Vector3(0, 0, -2500);
	}

	public void YesClicked()
	{
		Application.OpenURL (rateUsURL);
		MenuManager.Instance.PopMenu ();
	}

	public void NoClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenu ();
	}
}
