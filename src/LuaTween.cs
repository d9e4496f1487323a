using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween helpers for Lua scripts. Each helper starts a tween that runs over the played frames; on its
/// last frame the tween sets the exact final value, then calls the Lua callback when there is one.
/// The ease is 0 linear, 1 ease-in, 2 ease-out, 3 ease-in-out (quadratic); any other value is linear.
/// </summary>
public class LuaTween
{
	private class Tween
	{
		// The transform the tween was started for; self tells whether it changes that transform.
		public Transform target;
		public bool self;
		public float time;
		public float delay;
		public float elapsed;
		public int ease;
		public int loops;
		public LuaFunction func;
		// Called when the delay is over: reads the start value and returns the setter for a progress.
		public Func<Action<float>> begin;
		public Action<float> apply;
	}

	/// <summary>
	/// Advances the running tweens once a frame.
	/// </summary>
	private class Runner : MonoBehaviour
	{
		private void Update()
		{
			Step(Time.deltaTime);
		}
	}

	private static readonly List<Tween> tweens = new List<Tween>();
	private static Runner runner;

	private static void Start(Transform target, bool self, float time, float delay, int ease, int loops, LuaFunction func, Func<Action<float>> begin)
	{
		if (runner == null)
		{
			runner = new GameObject("LuaTween").AddComponent<Runner>();
		}
		tweens.Add(new Tween { target = target, self = self, time = time, delay = delay, ease = ease, loops = loops, func = func, begin = begin });
	}

	private static void Step(float deltaTime)
	{
		foreach (Tween tw in tweens.ToArray())
		{
			// A callback earlier in this frame may have killed it.
			if (!tweens.Contains(tw))
			{
				continue;
			}
			tw.elapsed += deltaTime;
			if (tw.elapsed < tw.delay)
			{
				continue;
			}
			if (tw.apply == null)
			{
				tw.apply = tw.begin();
			}
			float p = tw.time > 0 ? Math.Min((tw.elapsed - tw.delay) / tw.time, 1) : 1;
			tw.apply(Ease(tw.ease, p));
			if (p < 1)
			{
				continue;
			}
			// A negative loop count plays until killed; each play starts from the start value.
			if (tw.loops < 0 || --tw.loops > 0)
			{
				tw.elapsed -= tw.time;
				continue;
			}
			tweens.Remove(tw);
			if (tw.func != null)
			{
				tw.func.Call();
			}
		}
	}

	private static float Ease(int ease, float p)
	{
		switch (ease)
		{
			case 1:
				return p * p;
			case 2:
				return p * (2 - p);
			case 3:
				return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			default:
				return p;
		}
	}

	// Written so that p = 1 gives b exactly.
	private static float Lerp(float a, float b, float p)
	{
		return a * (1 - p) + b * p;
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float p)
	{
		return a * (1 - p) + b * p;
	}

	private static void To(Transform t, Vector3 to, float time, float delay, int ease, int loops, LuaFunction func, Func<Vector3> get, Action<Vector3> set)
	{
		Start(t, true, time, delay, ease, loops, func, () =>
		{
			Vector3 from = get();
			return p => set(Lerp(from, to, p));
		});
	}

	private static void FadeOut(GameObject go, float time, float delay, LuaFunction func, Func<float> get, Action<float> set)
	{
		Start(go.transform, false, time, delay, 0, 1, func, () =>
		{
			float from = get();
			return p => set(Lerp(from, 0, p));
		});
	}

	private static void Slide(Transform t, float from, float to, float time, int ease, LuaFunction func)
	{
		Slider slider = t.GetComponent<Slider>();
		Start(t, false, time, 0, ease, 1, func, () => p => slider.value = Lerp(from, to, p));
	}

	public static void DelayCall(float delay, LuaFunction func)
	{
		Start(null, false, 0, delay, 0, 1, func, () => p => { });
	}

	public static void MoveLocalTo(Transform t, Vector3 pos, float time, int ease, LuaFunction func)
	{
		MoveLocalToDelay(t, pos, time, 0, ease, func);
	}

	public static void MoveLocalToDelay(Transform t, Vector3 pos, float time, float delay, int ease, LuaFunction func)
	{
		To(t, pos, time, delay, ease, 1, func, () => t.localPosition, v => t.localPosition = v);
	}

	public static void MoveTo(Transform t, Vector3 pos, float time, float delay, int ease, LuaFunction func)
	{
		To(t, pos, time, delay, ease, 1, func, () => t.position, v => t.position = v);
	}

	public static void RotateLocalToDelay(Transform t, Vector3 euler, float time, float delay, int ease, int loops, LuaFunction func)
	{
		To(t, euler, time, delay, ease, loops, func, () => t.localEulerAngles, v => t.localEulerAngles = v);
	}

	/// <summary>
	/// Moves along a quadratic curve whose control point makes it pass through via at half time.
	/// </summary>
	public static void MoveSplineLocal(Transform t, Vector3 via, Vector3 to, float time, float delay, int ease, LuaFunction func)
	{
		Start(t, true, time, delay, ease, 1, func, () =>
		{
			Vector3 from = t.localPosition;
			Vector3 control = via * 2 - (from + to) * 0.5f;
			return p => t.localPosition = Lerp(Lerp(from, control, p), Lerp(control, to, p), p);
		});
	}

	/// <summary>
	/// Three swings out along punch and back, each smaller than the one before, ending at the start.
	/// </summary>
	public static void PunchTo(Transform t, Vector3 punch, float time, LuaFunction func)
	{
		Start(t, true, time, 0, 0, 1, func, () =>
		{
			Vector3 from = t.localPosition;
			return p => t.localPosition = from + punch * (MathF.Sin(p * MathF.PI * 6) * (1 - p));
		});
	}

	/// <summary>
	/// One turn around pos while the distance to it shrinks to 0.
	/// </summary>
	public static void MoveSpiral(Transform t, Vector3 pos, float time, LuaFunction func)
	{
		Start(t, true, time, 0, 0, 1, func, () =>
		{
			Vector3 d = t.localPosition - pos;
			return p =>
			{
				float cos = MathF.Cos(p * MathF.PI * 2);
				float sin = MathF.Sin(p * MathF.PI * 2);
				t.localPosition = pos + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z) * (1 - p);
			};
		});
	}

	public static void FadeTo(GameObject go, float from, float to, float time, int ease, LuaFunction func)
	{
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		Start(go.transform, false, time, 0, ease, 1, func, () => p => group.alpha = Lerp(from, to, p));
	}

	public static void FadeOutGraphic(GameObject go, float time, float delay, LuaFunction func)
	{
		Graphic graphic = go.GetComponent<Graphic>();
		FadeOut(go, time, delay, func, () => graphic.color.a, a => graphic.color.a = a);
	}

	public static void FadeOutSprite(GameObject go, float time, float delay, LuaFunction func)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		FadeOut(go, time, delay, func, () => sprite.color.a, a => sprite.color.a = a);
	}

	public static void FadeOutSpine(Transform t, float time, float delay, LuaFunction func)
	{
		SkeletonAnimation spine = t.GetComponent<SkeletonAnimation>();
		FadeOut(t.gameObject, time, delay, func, () => spine.skeleton.A, a => spine.skeleton.A = a);
	}

	public static void GradualNum(Transform t, int from, int to, float time)
	{
		GradualNum(t, from, to, time, null);
	}

	public static void GradualNum(Transform t, int from, int to, float time, LuaFunction func)
	{
		Text text = t.GetComponent<Text>();
		Start(t, false, time, 0, 0, 1, func, () => p => text.text = ((int)Math.Round(Lerp(from, to, p))).ToString());
	}

	public static void GradualSlider(Transform t, float from, float to, float time, LuaFunction func)
	{
		Slide(t, from, to, time, 0, func);
	}

	public static void SmoothSliderValue(Transform t, float from, float to, float time, LuaFunction func)
	{
		Slide(t, from, to, time, 3, func);
	}

	public static void ScaleTo(Transform t, float s, float time, int ease, LuaFunction func)
	{
		ScaleToDelay(t, s, time, 0, ease, func);
	}

	public static void ScaleToDelay(Transform t, float s, float time, float delay, int ease, LuaFunction func)
	{
		To(t, new Vector3(s, s, s), time, delay, ease, 1, func, () => t.localScale, v => t.localScale = v);
	}

	public static void ScaleToEx(Transform t, Vector3 v, float time, int ease, LuaFunction func)
	{
		To(t, v, time, 0, ease, 1, func, () => t.localScale, s => t.localScale = s);
	}

	/// <summary>
	/// Stops, without callbacks, the tweens that change t itself: moves, rotations and scales.
	/// </summary>
	public static void KillTween(Transform t)
	{
		tweens.RemoveAll(tw => tw.self && tw.target == t);
	}

	/// <summary>
	/// Stops, without callbacks, every tween started for t, those on its object's components too.
	/// </summary>
	public static void KillTweenByID(Transform t)
	{
		tweens.RemoveAll(tw => tw.target == t);
	}
}
