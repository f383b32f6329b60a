using UnityEngine;

/// <summary>
/// While enabled, pulses this object's scale between 1 and scale, to point at it.
/// </summary>
public class TransitionScale : MonoBehaviour
{
	public float scale = 1.2f;
	public float duration = 0.5f;

	float elapsed;

	void Update ()
	{
		elapsed += Time.deltaTime;
		// Grows for one duration and shrinks for the next.
		float t = elapsed / duration % 2;
		float size = 1 + (scale - 1) * (t > 1 ? 2 - t : t);
		transform.localScale = new Vector3 (size, size, size);
	}
}
