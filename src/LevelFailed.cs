/*
 * Shows the results screen for a lost level. It clears the customer list, stops the music, shows
 * how many customers were served using the HUD's count, and may show an interstitial ad. Home
 * returns to level selection, and Restart rebuilds the level's screens in the same way as
 * LevelComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : BaseMenu 
{
	public Text customerText;

	// Use this for initialization
	void Start ()
	{
		GameManager.Instance.customers.Clear ();

		gameObject.transform.localPosition = new Vector3(0, 0, -1200);
		SoundManager.Instance.bgm.Stop ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.levelFail);
		// GetCustomersServed changes the HUD's count in place, so it is read only once here.
		customerText.text = HUD.Instance.GetCustomersServed().ToString();
		if (GameManager.Instance.removeAds == 0) {
			if (GameManager.Instance.isFirstGameOver) {
				GameManager.Instance.isFirstGameOver = false;
				ConsoliAds.Instance.ShowInterstitial (5);
			} else {
				ConsoliAds.Instance.ShowInterstitial (1);
			}
		}
	}

	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		ConsoliAds.Instance.ShowRewardedVideo (6);
	}

	public void HomeButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenuToState (GameManager.GameState.LevelSelection);
	}

	public void RestartButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);

		// Four menus come off the stack here, one more than in LevelComplete's restart, before the
		// level screen, the HUD and LevelTarget are pushed again.
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();

		if (GameManager.Instance.previousState2 == GameManager.GameState.ATM || GameManager.Instance.previousState2 == GameManager.GameState.Shopping) {
			MenuManager.Instance.PushMenu (GameManager.GameState.ATM);
			MenuManager.Instance.PushMenu (GameManager.GameState.HUD);
			MenuManager.Instance.PushMenu (GameManager.GameState.LevelTarget);
		} else if (GameManager.Instance.previousState2 == GameManager.GameState.Gameplay || GameManager.Instance.previousState2 == GameManager.GameState.TokenSelection) {
			MenuManager.Instance.PushMenu (GameManager.GameState.Gameplay);
			MenuManager.Instance.PushMenu (GameManager.GameState.HUD);
			MenuManager.Instance.PushMenu (GameManager.GameState.LevelTarget);
		} 
	}
}
