using UnityEngine;

/// <summary>
/// Animates a widget's localScale and localPosition each frame: back and forth without end from its
/// rest state, or once to a scale.
/// </summary>
public class WidgetsBehaviour: MonoBehaviour {
	private Vector3 fromScale;
	private Vector3 toScale;
	private Vector3 fromPos;
	private Vector3 toPos;
	private float duration;
	private float time;
	private bool loop;
	private bool animating;

	// grow to scale and back, without end
	public void WidgetScaleAnimate(float scale, float duration, float delay) {
		Animate(transform.localScale * scale, transform.localPosition, duration, delay, true);
	}

	// move by x and y and back, without end
	public void WidgetMoveAround(float x, float y, float duration, float delay) {
		Animate(transform.localScale, transform.localPosition + new Vector3(x, y, 0f), duration, delay, true);
	}

	// grow the chosen one once
	public void ScaleIncrease(float scale, float duration) {
		Animate(Vector3.one * scale, transform.localPosition, duration, 0f, false);
	}

	// shrink back once
	public void ScaleToOne(float duration) {
		Animate(Vector3.one, transform.localPosition, duration, 0f, false);
	}

	// from the present state to the given one
	private void Animate(Vector3 scale, Vector3 pos, float duration, float delay, bool loop) {
		fromScale = transform.localScale;
		fromPos = transform.localPosition;
		toScale = scale;
		toPos = pos;
		this.duration = duration;
		this.loop = loop;
		time = -delay;
		animating = true;
	}

	void Update() {
		if (!animating) {
			return;
		}
		time += Time.deltaTime;
		float t = time / duration;
		if (loop && t > 0f) {
			// there and back again
			t %= 2f;
			if (t > 1f) {
				t = 2f - t;
			}
		}
		transform.localScale = Vector3.Lerp(fromScale, toScale, t);
		transform.localPosition = Vector3.Lerp(fromPos, toPos, t);
	}
}
