/*
 * Runs the title screen. It starts the main-menu music, and each button plays a click and pushes a
 * menu state, except More Apps, which opens an external store page. Play leads on to mode
 * selection, whose choice sets the level category.
 */
using UnityEngine;

public class MainMenu : BaseMenu 
{
	/// <summary>
	/// Developer page opened by the More Apps button.
	/// </summary>
	string moreAppsURL = "https://play.google.com/store/apps/developer?id=Example+Studio";

	void Start()
	{
		SoundManager.Instance.Play_BGM (SoundManager.Instance.mainMenu);
	}

	void LoadAds()
	{
	}

	public void PlayButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.ModeSelection);
	}
	public void QuitButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.Quit);
	}
	public void MoreAppsButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		Application.OpenURL (moreAppsURL);

	}
	public void RateUsButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.RateUs);

	}
	public void StoreButtonClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PushMenu (GameManager.GameState.Store);
	}
}
