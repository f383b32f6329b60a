using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The computer screen of the open-account service; the HUD mirrors its timer bar here.
/// </summary>
public class OpenAccount : BaseMenu
{
	public Image timer;

	static private OpenAccount _Instance;

	public static OpenAccount Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<OpenAccount>();
			}
			return _Instance;
		}
	}

	public void DoneButtonClicked ()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.keypadPress);
		MenuManager.Instance.PopMenu ();
		BankCounter.Instance.NextService ();
	}
}
