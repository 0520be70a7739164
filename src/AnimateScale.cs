using UnityEngine;

/// <summary>
/// Pulses the object's scale while isAnimating, up to pulseAmount above its scale at the start.
/// Turning it off puts that scale back.
/// </summary>
public class AnimateScale : MonoBehaviour {

	public float pulseAmount = 0.2f;
	public float pulseSpeed = 6f;

	private bool animating;
	private float phase;
	private Vector3 baseScale;

	public bool isAnimating {
		get { return animating; }
		set {
			if (value && !animating) {
				baseScale = transform.localScale;
				phase = 0f;
			} else if (!value && animating) {
				transform.localScale = baseScale;
			}
			animating = value;
		}
	}

	void Update () {
		if (!animating) {
			return;
		}
		phase += Time.deltaTime * pulseSpeed;
		transform.localScale = baseScale * (1f + pulseAmount * Mathf.Abs(Mathf.Sin(phase)));
	}
}
