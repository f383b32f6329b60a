using UnityEngine;

/// <summary>
/// A level screen the HUD can read its customers from; no menu opens it here.
/// </summary>
public class Shopping : BaseMenu
{
	public int customers;
	public int customerTime;

	static private Shopping _Instance;

	public static Shopping Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<Shopping>();
			}
			return _Instance;
		}
	}
}
