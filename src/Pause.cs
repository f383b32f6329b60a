/*
 * Runs the pause overlay. Opening it lowers the volume, may show an interstitial ad and sets the
 * time scale to zero. Resume, Home and Restart each restore time scale 1 and the volume before
 * leaving. Home and Restart also empty the customer list, and Restart rebuilds the level in the
 * same way as the results screens.
 */
using UnityEngine;

public class Pause : BaseMenu
{
	// Use this for initialization
	void Start () 
	{
		gameObject.transform.localPosition = new Vector3(0, 0, -2500);
		SoundManager.Instance.LowerVolume ();

		if (GameManager.Instance.removeAds == 0) {
			ConsoliAds.Instance.ShowInterstitial (2);
		}
		// A time scale of zero also freezes the HUD countdown, because WaitForSeconds waits in
		// scaled time.
		Time.timeScale = 0;
	}

	public void ResumeClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		Time.timeScale = 1;
		SoundManager.Instance.RaiseVolume ();
		MenuManager.Instance.PopMenu ();
	}
	public void HomeClicked()
	{
		// Restored first so the next screen does not open frozen.
		Time.timeScale = 1;
		GameManager.Instance.customers.Clear ();
		SoundManager.Instance.RaiseVolume ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MainMenu);
	}
	public void RestartClicked()
	{
		Time.timeScale = 1;
		GameManager.Instance.customers.Clear ();
		SoundManager.Instance.RaiseVolume ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);

		MenuManager.Instance.PopMenu ();
		// Three pops remove Pause, the HUD and the level screen before rebuilding.
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();

		// ATM and Shopping both rebuild the ATM screen, and Gameplay and TokenSelection rebuild
		// the Gameplay screen. Any other previousState2 leaves the stack as the pops left it.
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

	public void RateUsClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.RateUs);
	}
}
