// Stand-in for Unity's UI, event system and events (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): only the members that src/ and the start call. Nothing is drawn; the host
// reads the texts and fills.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		// Clamped to 0..1, as in Unity.
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp (value, 0, 1);
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag (PointerEventData eventData);
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) => calls.Add (call);

		public void Invoke ()
		{
			foreach (UnityAction call in calls.ToArray ())
				call ();
		}

		// A copied object's event calls the copies of the objects it called.
		internal UnityEvent Copy (Func<object, object> map)
		{
			var copy = new UnityEvent ();
			copy.calls = calls.Select (call => (UnityAction)Delegate.CreateDelegate (typeof (UnityAction), map (call.Target), call.Method)).ToList ();
			return copy;
		}
	}
}
