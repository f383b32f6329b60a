/*
 * Builds the game's scene in code: a root kept inactive while the canvas, camera, GameManager,
 * SoundManager and a MenuManager holding one prefab menu per state are assembled, then activated
 * so every Awake sees filled fields, then one frame so MenuManager.Start opens the first menu.
 * Fill and Part give each empty public Unity-typed field a child, clip or component named after
 * the field, which is how host commands address parts; Menu, Counter, Item and Note add what
 * particular menus need.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scene Unity would load: the canvas with the MenuManager and a prefab for every menu,
/// the GameManager and the SoundManager, every public field filled with an object named after it.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Menus built with isPopup set; MenuManager leaves the previous states alone when it pushes
	/// one of these.
	/// </summary>
	static readonly GameManager.GameState[] popups = {
		GameManager.GameState.LevelTarget, GameManager.GameState.SaveMe, GameManager.GameState.InsufficientCurrency,
		GameManager.GameState.Quit, GameManager.GameState.RateUs, GameManager.GameState.Settings,
		GameManager.GameState.TokenSelection, GameManager.GameState.ComputerScreen
	};
	static readonly string[] services = { "openAccount", "collectCard", "cashDeposit", "chequeCash", "balanceInquiry", "utilityBills" };
	// Long enough for every service and for the longest level's customers.
	static readonly int arrayLength = Math.Max (services.Length, GameStats.customerCount.Max ());

	public static void Build ()
	{
		Engine.Clear ();
		// Built inactive, so that nothing wakes before every field is filled.
		GameObject scene = new GameObject ("Scene");
		scene.SetActive (false);
		GameObject canvas = Make ("Canvas", scene.transform);
		canvas.tag = "Canvas";
		canvas.AddComponent<Canvas> ().worldCamera = Make ("Camera", scene.transform).AddComponent<Camera> ();
		// Set after AddComponent but before Awake, which replaces it only when a saved cash key
		// exists, so a new player starts with 100.
		Make ("GameManager", scene.transform).AddComponent<GameManager> ().cash = 100;
		GameObject sound = Make ("SoundManager", scene.transform);
		sound.tag = "SoundManager";
		Fill (sound.AddComponent<SoundManager> ());

		// Prefabs stay out of the scene: their scripts never run.
		GameObject prefabs = new GameObject ("Prefabs");
		prefabs.SetActive (false);
		// Every state but BankCounter and Shopping gets a menu, 18 of the 20; the counter is built
		// inside the Gameplay menu instead.
		canvas.AddComponent<MenuManager> ().menus = Enum.GetValues<GameManager.GameState> ()
			.Where (state => state != GameManager.GameState.BankCounter && state != GameManager.GameState.Shopping)
			.Select (state => Menu (state, prefabs.transform)).ToArray ();
		// Activation wakes the tree depth-first: MenuManager on the canvas registers its stack,
		// then GameManager loads the saved stats, then SoundManager.
		scene.SetActive (true);
		Host.Frame ();
	}

	static GameObject Make (string name, Transform parent)
	{
		GameObject part = new GameObject (name);
		part.transform.SetParent (parent);
		return part;
	}

	static BaseMenu Menu (GameManager.GameState state, Transform parent)
	{
		// Store and Settings use a plain BaseMenu, TokenSelection and ComputerScreen reuse
		// GetToken and OpenAccount, and any other state uses the class of the same name, so
		// GameState.ATM builds an ATM.
		Type type = state switch {
			GameManager.GameState.Store or GameManager.GameState.Settings => typeof (BaseMenu),
			GameManager.GameState.TokenSelection => typeof (GetToken),
			GameManager.GameState.ComputerScreen => typeof (OpenAccount),
			_ => typeof (BaseMenu).Assembly.GetType (state.ToString ())
		};
		// The prefab takes the state's name, so its copy is the <state>(Clone) that Host.Find
		// looks for.
		BaseMenu menu = (BaseMenu)Make (state.ToString (), parent).AddComponent (type);
		menu.state = state;
		menu.isPopup = popups.Contains (state);
		Fill (menu);

		switch (menu) {
		case HUD hud:
			hud.customerTime = 30;
			hud.timerBar.transform.SetParent (hud.timer.transform);
			hud.candyScale.enabled = false;
			hud.lollipopScale.enabled = false;
			break;
		case ATM atm:
			// Item renames Fill's child and tags it; host commands then use these names, while Bag
			// and CardSlot only get a collider to be dropped onto.
			Item (atm.card, "Card", "Card", typeof (DragableItems));
			Item (atm.cash, "Cash", "Cash", typeof (DragableItems));
			Item (atm.receipt, "Receipt", "Receipt", typeof (DragableItems));
			Item (Make ("Bag", atm.transform), "Bag", "Bag", null);
			Item (Make ("CardSlot", atm.transform), "CardSlot", "Card Slot", null);
			break;
		case Gameplay:
			// The counter is a child of the Gameplay prefab, so every copy of Gameplay brings its
			// own counter.
			Counter (Make ("BankCounter", menu.transform).AddComponent<BankCounter> ());
			break;
		case GetToken token:
			token.token.fillAmount = 0;
			token.token.transform.SetParent (token.tokenSlip.transform);
			token.tokenText.transform.SetParent (token.tokenSlip.transform);
			token.tokenSlip.AddComponent<Button> ().interactable = false;
			TransitionMove slide = token.tokenSlip.AddComponent<TransitionMove> ();
			slide.target = new Vector3 (0, 600, 0);
			slide.duration = 1;
			// Fill made each array arrayLength long, max(6, 8) = 8; positions step down 100 apart,
			// index 3 at y = -300, and only the first six entries get a service name.
			for (int i = 0; i < arrayLength; i++) {
				token.positions [i].localPosition = new Vector3 (0, -100 * i, 0);
				token.tokenButtons [i].interactable = false;
				token.customers [i].AddComponent<Text> ().text = "customer " + (i + 1);
				token.customers [i].AddComponent<Animator> ();
				if (i < services.Length) {
					token.activities [i].AddComponent<Text> ().text = services [i];
				}
			}
			break;
		}
		return menu;
	}

	static void Counter (BankCounter counter)
	{
		Fill (counter);
		Item (counter.token, "Token", "Token", typeof (DragablePapers));
		Item (counter.cheque, "Cheque", "Cheque", typeof (DragablePapers));
		Item (counter.envelope, "Envelope", "Envelope", typeof (DragablePapers));
		Item (counter.card, "Card", "Card", typeof (DragablePapers));
		Item (counter.cash, "Cash", "Cash", typeof (DragablePapers));
		Item (counter.receipt, "Receipt", "Receipt", typeof (DragablePapers));
		Item (Make ("Keyboard", counter.transform), "Keyboard", "Keyboard", null);
		Item (Make ("CardMachine", counter.transform), "CardMachine", "Card Machine", null);
		Item (Make ("Safe", counter.transform), "Safe", "Safe", null);
		Item (Make ("Customer", counter.transform), "Customer", "Customer", null);
		// Each value gets two notes, e.g. Note20 moving toward the register and Pay20 toward the
		// customer.
		foreach (int value in new[] { 10, 20, 50, 100 }) {
			Note (counter.transform, "Note" + value, value, new Vector3 (-300, 0, 0), true);
			Note (counter.transform, "Pay" + value, value, new Vector3 (0, 300, 0), false);
		}
	}

	static void Item (GameObject part, string name, string tag, Type script)
	{
		part.name = name;
		part.tag = tag;
		part.AddComponent<BoxCollider2D> ();
		if (script != null) {
			part.AddComponent (script);
		}
	}

	/// <summary>
	/// A note whose copy moves to the register or to the customer and counts when it gets there.
	/// </summary>
	static void Note (Transform parent, string name, int value, Vector3 target, bool toRegister)
	{
		GameObject note = Make (name, parent);
		Clone clone = note.AddComponent<Clone> ();
		clone.value = value;
		note.AddComponent<Button> ();
		TransitionMove move = note.AddComponent<TransitionMove> ();
		move.target = target;
		// One frame long: the first Update adds 0.02 to elapsed, reaches duration and raises
		// onFinished.
		move.duration = Engine.frameTime;
		// Bound to this prefab's Clone; when the menu is instantiated, the event copy calls the
		// copied Clone instead.
		move.onFinished.AddListener (toRegister ? clone.DepositUpdate : clone.CashUpdate);
	}

	/// <summary>
	/// Gives every empty public field of a Unity type its own child, or clip, named after the field;
	/// a plain GameObject starts hidden.
	/// </summary>
	static void Fill (MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType ().GetFields ()) {
			bool isArray = field.FieldType.IsArray;
			Type type = isArray ? field.FieldType.GetElementType () : field.FieldType;
			if (!typeof (Object).IsAssignableFrom (type) || field.GetValue (script) != null) {
				continue;
			}
			// Arrays get arrayLength parts named field plus index, customers0 to customers7; a
			// single field uses a one-element array, unwrapped below.
			Array parts = Array.CreateInstance (type, isArray ? arrayLength : 1);
			for (int i = 0; i < parts.Length; i++) {
				parts.SetValue (Part (field.Name + (isArray ? i.ToString () : ""), type, script.transform), i);
			}
			field.SetValue (script, isArray ? parts : parts.GetValue (0));
		}
	}

	static Object Part (string name, Type type, Transform parent)
	{
		if (type == typeof (AudioClip)) {
			return new AudioClip { name = name };
		}
		GameObject part = Make (name, parent);
		if (type == typeof (GameObject)) {
			// Hidden objects are also invisible to GameObject.Find, so a host command cannot name
			// them until a script shows them.
			part.SetActive (false);
			return part;
		}
		return type == typeof (Transform) ? part.transform : part.AddComponent (type);
	}
}
