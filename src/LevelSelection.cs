/*
 * Checks a clicked level against the current mode's highest unlocked level, then stacks that
 * mode's level screen, its HUD and its target.
 */
using UnityEngine;

public class LevelSelection : BaseMenu
{
	/// <summary>
	/// levelNumber is zero-based; a level above the mode's highest unlocked one stays locked.
	/// </summary>
	public void LevelButtonClicked (int levelNumber)
	{
		bool isATM = GameManager.Instance.currentCategory == 1;
		// With level 2 unlocked, clicking 3 only plays the wrong-input sound.
		if (levelNumber > (isATM ? GameManager.Instance.level : GameManager.Instance.levelTwo)) {
			SoundManager.Instance.Play_OneShot (SoundManager.Instance.wrongInput);
			return;
		}
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		GameManager.Instance.currentLevel = levelNumber;
		// The level screen goes in first, beneath the HUD.
		MenuManager.Instance.PushMenu (isATM ? GameManager.GameState.ATM : GameManager.GameState.Gameplay);
		MenuManager.Instance.PushMenu (GameManager.GameState.HUD);
		MenuManager.Instance.PushMenu (GameManager.GameState.LevelTarget);
	}
}
