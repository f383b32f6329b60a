using System.Collections;
using UnityEngine;

/// <summary>
/// Opens and closes the menus: one prefab a state, the open ones kept on a stack with the current
/// one on top.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public BaseMenu[] menus;
	public NavigationManager navigationManager = new NavigationManager ();
	Stack stack = new Stack ();

	static private MenuManager _Instance;

	public static MenuManager Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType<MenuManager>();
			}
			return _Instance;
		}
	}

	void Awake ()
	{
		navigationManager.navigationStacks.Add ("menus", stack);
	}

	void Start ()
	{
		PushMenu (GameManager.GameState.MainMenu);
	}

	public void PushMenu (GameManager.GameState state)
	{
		foreach (BaseMenu menu in menus) {
			if (menu.state == state) {
				if (!menu.isPopup) {
					SetPreviousStates ();
				}
				stack.Push (Instantiate (menu, transform));
			}
		}
		GameManager.Instance.currentState = ((BaseMenu)stack.Peek ()).state;
	}

	/// <summary>
	/// The previous states are the first three menus beneath a new one that are not popups. Popups
	/// and pops leave them, since the restart buttons pop the level's menus and then read the level
	/// screen from them.
	/// </summary>
	void SetPreviousStates ()
	{
		GameManager.GameState[] states = new GameManager.GameState[3];
		int count = 0;
		foreach (BaseMenu menu in stack) {
			if (!menu.isPopup && count < states.Length) {
				states [count++] = menu.state;
			}
		}
		GameManager.Instance.previousState = states [0];
		GameManager.Instance.previousState2 = states [1];
		GameManager.Instance.previousState3 = states [2];
	}

	public void PopMenu ()
	{
		Destroy (((BaseMenu)stack.Pop ()).gameObject);
		GameManager.Instance.currentState = ((BaseMenu)stack.Peek ()).state;
	}

	public void PopMenuToState (GameManager.GameState state)
	{
		while (GameManager.Instance.currentState != state) {
			PopMenu ();
		}
	}
}
