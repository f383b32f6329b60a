/*
 * Asks the player to confirm quitting. It may show an interstitial ad when opened; Yes closes the
 * application and No returns to the previous menu.
 */
using UnityEngine;

public class Quit : BaseMenu
{
	public void Start()
	{
		if (GameManager.Instance.removeAds == 0) {
			Debug.Log("ad call: " + GameManager.Instance.removeAds);
			ConsoliAds.Instance.ShowInterstitial (3);
		}
	}

	public void YesClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		Application.Quit ();
	}

	public void NoClicked()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.buttonclick);
		MenuManager.Instance.PopMenu ();
	}
}
