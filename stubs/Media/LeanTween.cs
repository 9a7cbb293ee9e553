// Stand-in (stubs/): LeanTween (+ LTDescr, LeanTweenType), written from its callers in this game.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutCubic, easeInBack, easeOutBack, easeOutBounce, easeOutElastic }

// One tween: a value (a float in x, or a Vector3) read and written through its target.
public class LTDescr
{
	internal GameObject owner;
	internal UnityEngine.Object target;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, delay, elapsed;
	internal bool hasFrom, started, ignoreTimeScale;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setFrom(float from) { return setFrom(new Vector3(from, 0f, 0f)); }
	public LTDescr setFrom(Vector3 from) { this.from = from; hasFrom = true; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setIgnoreTimeScale(bool ignore) { ignoreTimeScale = ignore; return this; }

	// Returns true when done (ended, or its target is gone).
	internal bool Step()
	{
		if (target == null) return true;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return false;
		if (!started)
		{
			started = true;
			if (!hasFrom) from = get();
		}
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		if (t >= 1f)
		{
			set(to);
			onComplete?.Invoke();
			return true;
		}
		set(from + (to - from) * LeanTween.Ease(ease, t));
		return false;
	}
}

public static class LeanTween
{
	// Runs the tweens after every Update; lives on a hidden DontDestroyOnLoad object.
	class Runner : MonoBehaviour
	{
		/// <summary>
		/// Tweens advance in LateUpdate here, after every Update of the frame; LeanTween's own
		/// runner steps them in its Update.
		/// </summary>
		void LateUpdate() { Tick(); }
	}

	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Runner runner;

	static void Tick()
	{
		foreach (LTDescr d in tweens.ToArray())
			if (tweens.Contains(d) && d.Step()) tweens.Remove(d);
	}

	static LTDescr Add(GameObject owner, UnityEngine.Object target, float time, Vector3 to, Func<Vector3> get, Action<Vector3> set)
	{
		if (runner == null)
		{
			// Made again after the engine's Reset destroyed it; tweens from before are gone with their targets.
			tweens.Clear();
			GameObject go = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		LTDescr d = new LTDescr { owner = owner, target = target, time = time, to = to, get = get, set = set };
		tweens.Add(d);
		return d;
	}

	static Vector3 X(float v) { return new Vector3(v, 0f, 0f); }

	public static LTDescr alphaCanvas(CanvasGroup group, float to, float time)
	{
		return Add(group.gameObject, group, time, X(to), () => X(group.alpha), v => group.alpha = v.x);
	}

	// The alpha of the Graphic on that RectTransform's object.
	public static LTDescr alpha(RectTransform rect, float to, float time)
	{
		Graphic g = rect.GetComponent<Graphic>();
		return Add(rect.gameObject, rect, time, X(to),
			() => X(g != null ? g.color.a : 1f),
			v => { if (g != null) { Color c = g.color; c.a = v.x; g.color = c; } });
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Transform tr = go.transform;
		return Add(go, go, time, to, () => tr.position, v => tr.position = v);
	}

	public static LTDescr moveX(RectTransform rect, float to, float time)
	{
		return Add(rect.gameObject, rect, time, X(to), () => X(rect.anchoredPosition.x),
			v => { Vector2 p = rect.anchoredPosition; p.x = v.x; rect.anchoredPosition = p; });
	}

	public static LTDescr moveY(RectTransform rect, float to, float time)
	{
		return Add(rect.gameObject, rect, time, X(to), () => X(rect.anchoredPosition.y),
			v => { Vector2 p = rect.anchoredPosition; p.y = v.x; rect.anchoredPosition = p; });
	}

	public static LTDescr moveX(GameObject go, float to, float time)
	{
		Transform tr = go.transform;
		return Add(go, go, time, X(to), () => X(tr.position.x), v => { Vector3 p = tr.position; p.x = v.x; tr.position = p; });
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time)
	{
		Transform tr = go.transform;
		return Add(go, go, time, X(to), () => X(tr.localPosition.x), v => { Vector3 p = tr.localPosition; p.x = v.x; tr.localPosition = p; });
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform tr = go.transform;
		return Add(go, go, time, to, () => tr.localScale, v => tr.localScale = v);
	}

	public static LTDescr scale(RectTransform rect, Vector3 to, float time) { return scale(rect.gameObject, to, time); }

	public static LTDescr rotateZ(GameObject go, float to, float time)
	{
		Transform tr = go.transform;
		return Add(go, go, time, X(to), () => X(tr.localEulerAngles.z), v => { Vector3 e = tr.localEulerAngles; e.z = v.x; tr.localEulerAngles = e; });
	}

	// Stops every tween on that object without completing it.
	public static void cancel(GameObject go)
	{
		tweens.RemoveAll(d => d.owner == go);
	}

	internal static float Ease(LeanTweenType type, float t)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f;
		switch (type)
		{
			case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case LeanTweenType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
			case LeanTweenType.easeOutCubic: { float u = 1f - t; return 1f - u * u * u; }
			// Back: a cubic that overshoots by the constant c1 (about 10%).
			case LeanTweenType.easeInBack: return c3 * t * t * t - c1 * t * t;
			case LeanTweenType.easeOutBack: { float u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
			case LeanTweenType.easeOutBounce: return Bounce(t);
			// Elastic: a decaying sine, period 0.3.
			case LeanTweenType.easeOutElastic:
				return t <= 0f ? 0f : t >= 1f ? 1f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
			default: return t;
		}
	}

	// Four falling parabolas of shrinking height, each touching 1.
	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
