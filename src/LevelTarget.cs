/*
 * Shows the pre-level briefing panel with the level number, the target customers, the reward, and
 * the player's coins and power-ups. Play closes it, restores normal time and starts the level for
 * the chosen category. The shop buttons buy candies or lollipops with coins and refresh both this
 * panel and the HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTarget : BaseMenu
{
	public Text level;
	public Text customers;
	public Text levelRewardCoins;
	public Text lollipopCount;
	public Text candyCount;
	public Text cashCount;

	void Start ()
	{
		gameObject.transform.localPosition = new Vector3(0, 0, -1200);
		UpdateUI ();
	}

	public void PlayButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenu ();
		Time.timeScale = 1;
		HUD.Instance.UpdateHUD ();

		// Category 1 starts the ATM level and 2 the Gameplay level; any other value only closes
		// the panel.
		switch (GameManager.Instance.currentCategory) {
		case 1:
			ATM.Instance.Play ();
			break;
		case 2:
			Gameplay.Instance.Play ();
			break;
		}
	}

	public void HomeButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();

	}

	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		ConsoliAds.Instance.ShowRewardedVideo (6);
	}

	public void BuyPowerUpButtonCallBack(int powerUp)
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.candy);
		// True selects the coins message of InsufficientCurrency.
		GameManager.Instance.hasSufficientCoins = true;
		// Example: with 100 coins, buying a candy leaves 20. Buying a lollipop after that fails
		// and opens the insufficient-currency popup.
		switch (powerUp)
		{
		case 1:
			if (GameManager.Instance.cash >= 80) {
				GameManager.Instance.cash -= 80;
				GameManager.Instance.candies++;
			} else {
				MenuManager.Instance.PushMenu (GameManager.GameState.InsufficientCurrency);
			}
			break;

		case 2:
			if (GameManager.Instance.cash >= 150) {
				GameManager.Instance.cash -= 150;
				GameManager.Instance.lollipop++;
			} else {
				MenuManager.Instance.PushMenu (GameManager.GameState.InsufficientCurrency);
			}
			break;
		}
		// Runs after both success and failure, so the HUD and this panel are redrawn either way.
		GameManager.Instance.SetStats ();
		HUD.Instance.UpdateHUD ();
		UpdateUI ();
	}

	public void UpdateUI()
	{
		cashCount.text = GameManager.Instance.cash.ToString ();
		levelRewardCoins.text = GameStats.levelReward [GameManager.Instance.currentLevel].ToString ();
		candyCount.text = GameManager.Instance.candies.ToString ();
		lollipopCount.text = GameManager.Instance.lollipop.ToString ();

		// currentLevel is a zero-based index into the GameStats arrays, so the number shown adds
		// one.
		level.text = (GameManager.Instance.currentLevel + 1).ToString ();
		customers.text = GameStats.customerCount [GameManager.Instance.currentLevel].ToString ();
	}
}
