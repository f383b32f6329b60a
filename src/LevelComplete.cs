/*
 * Shows the results screen for a won level. On opening it turns the stored score into one to three
 * stars and pays the level's coin reward. When the level played was the newest unlocked in its
 * mode, it unlocks the next one, and then has GameManager update progress, stars and store data.
 * It may show an interstitial ad and plays a shimmer sound after a delay; Home and Restart cancel
 * that delay before leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : BaseMenu 
{
	public GameObject[] goldStars;
	public GameObject shimmer;

	public int starsCount;

	public Text cashText;
	public Text customersText;

	void Start () 
	{
		gameObject.transform.localPosition = new Vector3(0, 0, -1200);
		SoundManager.Instance.bgm.Stop ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.levelComplete);

		GameManager.Instance.customers.Clear ();
		CalculateScore ();

		// Lights the first starsCount stars, so goldStars needs at least three entries for a
		// three-star result.
		for (int i = 0; i < starsCount; i++) 
		{
			goldStars [i].SetActive (true);
		}

		cashText.text = GameStats.levelReward [GameManager.Instance.currentLevel].ToString ();
		GameManager.Instance.cash += GameStats.levelReward [GameManager.Instance.currentLevel];

		customersText.text = GameStats.customerCount [GameManager.Instance.currentLevel].ToString ();

		// ATM and Shopping levels advance level, while Gameplay and TokenSelection levels advance
		// levelTwo. Replaying an older level changes neither. The stars are written at the index
		// after the increment.
		switch (GameManager.Instance.previousState2) {
		case GameManager.GameState.ATM:
		case GameManager.GameState.Shopping:
			if (GameManager.Instance.currentLevel == GameManager.Instance.level) 
			{
				GameManager.Instance.level++;

				GameStats.levelStars [GameManager.Instance.level] = starsCount;
			}
			break;
		case GameManager.GameState.Gameplay:
		case GameManager.GameState.TokenSelection:
			if (GameManager.Instance.currentLevel == GameManager.Instance.levelTwo) 
			{
				GameManager.Instance.levelTwo++;

				GameStats.levelStars [GameManager.Instance.levelTwo] = starsCount;
			}
			break;
		}

		// Runs after the counters and cash change, so these calls see the unlock and the added
		// reward.
		GameManager.Instance.SetProgressStats ();
		GameManager.Instance.CalculateStars ();
		GameManager.Instance.SetStoreStats ();

		if (GameManager.Instance.removeAds == 0) {
			// The first game over uses a different ad placement; the flag is then cleared so later
			// ones use the usual placement.
			if (GameManager.Instance.isFirstGameOver) {
				GameManager.Instance.isFirstGameOver = false;
				ConsoliAds.Instance.ShowInterstitial (5);
			} else {
				ConsoliAds.Instance.ShowInterstitial (1);
			}
		}

		Invoke("Starfall",1.5f);
	}

	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		ConsoliAds.Instance.ShowRewardedVideo (6);
	}

	void CalculateScore()
	{	
		// Example: a score of 55 gives two stars, 70 or more gives three, and below 40 gives one.
		if (GameManager.Instance.score >= 70) 
		{
			starsCount = 3;
		} 

		else if (GameManager.Instance.score >= 40 && GameManager.Instance.score < 70) 
		{
			starsCount = 2;
		} 

		else if (GameManager.Instance.score < 40) 
		{
			starsCount = 1;
		}
	}

	void Starfall()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.shimmer);
	}

	public void HomeButtonClicked()
	{
		// Cancels the pending shimmer sound so it does not play on the next screen.
		CancelInvoke ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenuToState (GameManager.GameState.LevelSelection);
	}

	public void RestartButtonClicked()
	{
		CancelInvoke ();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);

		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();
		MenuManager.Instance.PopMenu ();

		Debug.Log (GameManager.Instance.previousState2);

		// Rebuilds the level with its screen first, then the HUD, then LevelTarget on top, so the
		// briefing shows before play resumes.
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
