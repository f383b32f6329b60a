/*
 * Holds the player's stats and the last menu states in fields that the menus reach through
 * Instance, and moves the saved stats to and from PlayerPrefs: Awake loads them if a cash key was
 * ever saved, SetStoreStats and SetProgressStats each write their half and save the file, and
 * SetStats does both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's stats and the menu state history, and saves the stats through PlayerPrefs.
/// </summary>
public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		MainMenu, ModeSelection, LevelSelection, LevelTarget, ATM, Gameplay, BankCounter, Shopping, HUD, Pause, SaveMe,
		InsufficientCurrency, Quit, RateUs, Store, Settings, TokenSelection, ComputerScreen, LevelComplete, LevelFailed
	}

	public GameState currentState;
	/// <summary>
	/// MenuManager sets the three previous states, nearest first, only on a push of a non-popup
	/// menu; currentState follows every push and pop.
	/// </summary>
	public GameState previousState;
	public GameState previousState2;
	public GameState previousState3;

	public int cash;
	public int candies;
	public int lollipop;
	public int removeAds;
	// Highest unlocked level of mode 1 and of mode 2, zero-based.
	public int level;
	public int levelTwo;
	public int currentLevel;
	public int currentCategory;
	public int stars;
	public float score;
	public bool isFirstGameOver = true;
	public bool hasSufficientCoins = true;
	// The customers still queued in a counter level.
	public List<int> customers = new List<int> ();

	static private GameManager _Instance;

	/// <summary>
	/// A destroyed instance equals null, so after the scene is rebuilt the next call finds the new
	/// one.
	/// </summary>
	public static GameManager Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<GameManager>();
			}
			return _Instance;
		}
	}

	void Awake ()
	{
		// A new player keeps the values the scene holds.
		if (PlayerPrefs.HasKey ("cash")) {
			cash = PlayerPrefs.GetInt ("cash");
			candies = PlayerPrefs.GetInt ("candies");
			lollipop = PlayerPrefs.GetInt ("lollipop");
			removeAds = PlayerPrefs.GetInt ("removeAds");
			level = PlayerPrefs.GetInt ("level");
			levelTwo = PlayerPrefs.GetInt ("levelTwo");
			// Keys never saved read as 0, so store stats saved without progress leave level and
			// every star count at 0.
			for (int i = 0; i < GameStats.levelStars.Length; i++) {
				GameStats.levelStars [i] = PlayerPrefs.GetInt ("levelStars" + i);
			}
		}
	}

	public void SetStoreStats ()
	{
		PlayerPrefs.SetInt ("cash", cash);
		PlayerPrefs.SetInt ("candies", candies);
		PlayerPrefs.SetInt ("lollipop", lollipop);
		PlayerPrefs.SetInt ("removeAds", removeAds);
		PlayerPrefs.Save ();
	}

	public void SetProgressStats ()
	{
		PlayerPrefs.SetInt ("level", level);
		PlayerPrefs.SetInt ("levelTwo", levelTwo);
		for (int i = 0; i < GameStats.levelStars.Length; i++) {
			PlayerPrefs.SetInt ("levelStars" + i, GameStats.levelStars [i]);
		}
		PlayerPrefs.Save ();
	}

	public void SetStats ()
	{
		SetStoreStats ();
		SetProgressStats ();
	}

	public void SetScore (float _score)
	{
		score = _score;
	}

	/// <summary>
	/// Recounted from scratch each call: levelStars of 3, 2 and then zeros give 5.
	/// </summary>
	public void CalculateStars ()
	{
		stars = 0;
		foreach (int levelStar in GameStats.levelStars) {
			stars += levelStar;
		}
	}
}
