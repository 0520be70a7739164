using UnityEngine;

/// <summary>
/// Simple example script of how a button can be scaled visibly when the mouse hovers over it or it gets pressed.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Scale")]
public class MOUIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);
	public float duration = 0.05f;

	Vector3 mScale;

	void Start ()
	{
		if (tweenTarget == null)
			tweenTarget = transform;
			
		// The rest scale is captured once. Hover and pressed multiply it, so scale 2 with pressed
		// 0.95 tweens to 1.9.
		mScale = tweenTarget.localScale;
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			// Releasing tweens back to the captured rest scale.
			TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale).method = UITweener.Method.EaseInOut;
		}
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
		}
	}
}
