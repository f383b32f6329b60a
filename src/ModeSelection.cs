/*
 * Lets the player pick a game mode. The choice is stored as GameManager's current category before
 * moving to level selection, and LevelTarget later reads that category to start the right level.
 */
using UnityEngine;

public class ModeSelection : BaseMenu
{
	// Use this for initialization
	void Start ()
	{
		
	}

	public void BackButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.MainMenu);
	}

	public void ModeButtonClicked(int modeNumber)
	{
		if (GameManager.Instance.removeAds == 0) {
			ConsoliAds.Instance.ShowInterstitial (0);
		}
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		GameManager.Instance.currentCategory = modeNumber;
		MenuManager.Instance.PushMenu (GameManager.GameState.LevelSelection);
	}
}
