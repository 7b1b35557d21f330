// Small replacement for the iTween tween library, which can't be had here: MoveTo really moves the object
// to the position over the time, with the ease type of the shared defaults at the call.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack }

	public static class Defaults
	{
		public static EaseType easeType = EaseType.linear;
	}

	Vector3 from, to;
	float time, elapsed;
	EaseType ease;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween old = target.GetComponent<iTween>();
		if (old) {
			old.enabled = false;
			Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.from = target.transform.position;
		t.to = position;
		t.time = time;
		t.ease = Defaults.easeType;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = Mathf.Clamp01(elapsed / time);
		transform.position = from + (to - from) * Ease(ease, p);
		if (p >= 1)
			Destroy(this);
	}

	// Back eases overshoot by s (1.70158) before settling.
	static float Ease(EaseType ease, float p)
	{
		const float s = 1.70158f;
		switch (ease) {
		case EaseType.easeInBack:
			return p * p * ((s + 1) * p - s);
		case EaseType.easeOutBack:
			p -= 1;
			return p * p * ((s + 1) * p + s) + 1;
		default:
			return p;
		}
	}
}
