/*
 * Acts out one typed command on the running scene: wait runs frames, seed fixes the random
 * numbers, show prints a target's texts and unfilled images, drop drags one object onto another,
 * and any other first word names an open object whose script method is called with the remaining
 * words. A command that succeeds ends with Frame, which runs one engine frame and prints the menu
 * stack from its root up; a failing one prints its message and runs no frame.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the player's part: turns each typed line into a press, a drag, a wait or a look, then
/// runs a frame and prints the open menus.
/// </summary>
public static class Host
{
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words [0]) {
			case "wait":
				// The seconds become whole frames and the loop stops one short, since Run's
				// closing Frame supplies the last one: wait 1 gives 1 / 0.02 = 50, so 49 frames
				// here plus one. Up to half a frame rounds to 0 and still gets that one frame.
				for (int frames = (int)Math.Round (float.Parse (words [1]) / Engine.frameTime); frames > 1; frames--) {
					Engine.Frame ();
				}
				break;
			case "seed":
				UnityEngine.Random.InitState (int.Parse (words [1]));
				break;
			case "show":
				Show (Find (words [1]));
				break;
			case "drop":
				Drop (Find (words [1]), Find (words [2]));
				break;
			default:
				Press (Find (words [0]), words.Skip (1).ToArray ());
				break;
			}
		} catch (Exception e) {
			// Press calls through reflection, so a script's own exception arrives wrapped and is
			// unwrapped here; other failures, such as a missing word or a bad number, print their
			// plain message.
			Console.WriteLine (e is TargetInvocationException ? "error: " + e.InnerException.Message : e.Message);
			return;
		}
		Frame ();
	}

	public static void Frame ()
	{
		Engine.Frame ();
		// The stack enumerates from its top, so it is reversed to print the first menu first, as
		// in menus: MainMenu > Settings.
		var menus = MenuManager.Instance.navigationManager.navigationStacks ["menus"].Cast<BaseMenu> ().Reverse ();
		Console.WriteLine ("menus: " + string.Join (" > ", menus.Select (menu => menu.state)));
	}

	// A menu is found by its state, though its copy is named <state>(Clone).
	static GameObject Find (string name)
	{
		return GameObject.Find (name) ?? GameObject.Find (name + "(Clone)") ?? throw new ArgumentException ("nothing named " + name + " is open");
	}

	static void Press (GameObject target, string[] words)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ()) {
			// words[0] is the method name; only methods declared in the assembly that holds
			// BaseMenu count, which keeps out ones declared elsewhere such as object's ToString,
			// and the parameter count must equal the remaining words.
			MethodInfo method = script.GetType ().GetMethods ().FirstOrDefault (m => m.Name == words.FirstOrDefault ()
				&& m.DeclaringType.Assembly == typeof (BaseMenu).Assembly && m.GetParameters ().Length == words.Length - 1);
			if (method != null) {
				method.Invoke (script, method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [i + 1], p.ParameterType)).ToArray ());
				return;
			}
		}
		throw new ArgumentException (target.name.Replace ("(Clone)", "") + " has no method " + string.Join (" ", words));
	}

	static void Drop (GameObject item, GameObject target)
	{
		IDragHandler drag = item.GetComponent<IDragHandler> () ?? throw new ArgumentException (item.name + " cannot be dragged");
		PointerEventData pointer = new PointerEventData ();
		Input.mousePosition = target.transform.position;
		((IBeginDragHandler)drag).OnBeginDrag (pointer);
		drag.OnDrag (pointer);
		((IEndDragHandler)drag).OnEndDrag (pointer);
		Collider2D itemCollider = item.GetComponent<Collider2D> ();
		Collider2D targetCollider = target.GetComponent<Collider2D> ();
		if (itemCollider.enabled && targetCollider != null && targetCollider.enabled) {
			item.SendMessage ("OnTriggerEnter2D", targetCollider);
		}
	}

	static void Show (GameObject target)
	{
		foreach (Text text in target.GetComponentsInChildren<Text> ()) {
			Console.WriteLine (text.gameObject.name + ": " + text.text);
		}
		foreach (Image image in target.GetComponentsInChildren<Image> ().Where (image => image.fillAmount < 1)) {
			Console.WriteLine (image.gameObject.name + ": " + image.fillAmount.ToString ("0.##"));
		}
	}
}
