/*
 * Shows an error popup over the current menu when a purchase fails. It plays an error sound, picks
 * its text from a flag set by the buyer, and offers closing, opening the store or watching a
 * rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientCurrency : BaseMenu
{
	public Text messageText;
	public string message1 = "You have insufficient coins.";
	public string message2 = "You have insufficient candies.";

	// Use this for initialization
	void Start ()
	{
		gameObject.transform.localPosition = new Vector3(0, 0, -1200);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.wrongInput);

		// A true flag shows the coins message; false is reported as a lack of candies.
		if (GameManager.Instance.hasSufficientCoins) {
			messageText.text = message1;
		} else {
			messageText.text = message2;
		}
	}

	public void CloseButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenu ();
	}

	public void OpenStoreClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.Store);
	}

	public void FreeCoinsButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		ConsoliAds.Instance.ShowRewardedVideo (6);
	}
}
