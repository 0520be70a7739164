// Replacement for NGUI's tweens: a tween moves its value from 'from' to 'to' over 'duration'
// seconds of game time, frame by frame, once Begin has started it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public float factor = 1f;

	/// <summary>Starts the tween already on the object (or a new one) from its beginning.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.factor = 0f;
		comp.enabled = true;
		return comp;
	}

	void Update()
	{
		if (factor >= 1f) return;
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		float t = factor;
		if (method == Method.EaseIn) t = t * t;
		else if (method == Method.EaseOut) t = 1f - (1f - t) * (1f - t);
		else if (method == Method.EaseInOut) t = t * t * (3f - 2f * t);
		Sample(t);
	}

	protected abstract void Sample(float t);
}
