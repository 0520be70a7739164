using UnityEngine;

/// <summary>
/// Fades the sprite's alpha from alphaFrom to alphaTo over duration seconds while isAnimating. Turning
/// it off and on again restarts the fade from alphaFrom.
/// </summary>
public class AnimateAlpha : MonoBehaviour {

	public float alphaFrom = 0f;
	public float alphaTo = 1f;
	public float duration = 1f;

	private bool animating;
	private float progress;

	public bool isAnimating {
		get { return animating; }
		set {
			if (value && !animating) {
				progress = 0f;
			}
			animating = value;
		}
	}

	void Update () {
		if (!animating || progress >= 1f) {
			return;
		}
		progress = Mathf.Clamp01(progress + Time.deltaTime / duration);
		Color color = GetComponent<tk2dSprite>().color;
		color.a = alphaFrom + (alphaTo - alphaFrom) * progress;
		GetComponent<tk2dSprite>().color = color;
	}
}
