using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves this object to a local position over a set time, then raises onFinished.
/// </summary>
public class TransitionMove : MonoBehaviour
{
	public Vector3 target;
	public float duration = 0.5f;
	public UnityEvent onFinished = new UnityEvent ();

	Vector3 start;
	float elapsed;
	bool isMoving;

	public void playForward ()
	{
		start = transform.localPosition;
		elapsed = 0;
		isMoving = true;
	}

	void Update ()
	{
		if (isMoving) {
			elapsed += Time.deltaTime;
			transform.localPosition = Vector3.Lerp (start, target, elapsed / duration);
			if (elapsed >= duration) {
				isMoving = false;
				onFinished.Invoke ();
			}
		}
	}
}
