using UnityEngine;

/// <summary>
/// Shown when a customer's time runs out: a candy buys the customer more time.
/// </summary>
public class SaveMe : BaseMenu
{
	public void ContinueButtonClicked ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		if (GameManager.Instance.candies >= 1) {
			GameManager.Instance.candies--;
			GameManager.Instance.SetStoreStats ();
			MenuManager.Instance.PopMenu ();
			HUD.Instance.UpdateHUD ();
			HUD.Instance.StartTimer ();
		} else {
			// False selects the candies message.
			GameManager.Instance.hasSufficientCoins = false;
			MenuManager.Instance.PushMenu (GameManager.GameState.InsufficientCurrency);
		}
	}

	public void GiveUpButtonClicked ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.LevelFailed);
	}
}
