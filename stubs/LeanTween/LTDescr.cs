// Stand-in for LeanTween's LTDescr (not the real library): one tween, eased linearly.
using System;
using UnityEngine;

public class LTDescr
{
	internal readonly GameObject obj;
	readonly Func<Transform, Vector3> get;
	readonly Action<Transform, Vector3> set;
	Vector3 from, to;
	readonly float time;
	float delay, elapsed;
	bool started, pingPong, estimatedTime;
	int loops = 1;
	Action onComplete;

	internal LTDescr(GameObject obj, Vector3 to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
	{
		this.obj = obj;
		this.to = to;
		this.time = time;
		this.get = get;
		this.set = set;
	}

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	/// <summary>
	/// This stub ignores the ease type, whereas LeanTween applies the chosen easing curve.
	/// </summary>
	public LTDescr setEase(LeanTweenType easeType) { return this; }
	public LTDescr setLoopCount(int count) { loops = count; return this; }
	public LTDescr setRepeat(int count) { loops = count; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimatedTime = useEstimatedTime; return this; }

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		if (loops == 1) loops = -1;
		return this;
	}

	internal bool Tick()
	{
		float dt = estimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return false;
			dt = -delay;
			started = true;
			from = get(obj.transform);
		}
		elapsed += dt;
		float ratio = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
		set(obj.transform, from + (to - from) * ratio);
		if (ratio < 1f) return false;
		if (loops > 1 || loops <= 0)
		{
			if (loops > 1) loops--;
			elapsed = time <= 0f ? 0f : elapsed - time;
			if (pingPong)
			{
				Vector3 swap = from;
				from = to;
				to = swap;
			}
			return false;
		}
		if (onComplete != null) EngineHost.Guard(onComplete);
		return true;
	}
}
