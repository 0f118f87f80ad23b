// Stand-in for the LeanTween tweening library (not the real library): tweens run on the engine stand-in's frame loop.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		EngineHost.Frame += Update;
		EngineHost.Resetting += tweens.Clear;
	}

	static void Update()
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			if (t.obj == null) tweens.Remove(t);
			else if (t.Tick()) tweens.Remove(t);
		}
	}

	static LTDescr Add(GameObject obj, Vector3 to, float time, System.Func<Transform, Vector3> get, System.Action<Transform, Vector3> set)
	{
		LTDescr t = new LTDescr(obj, to, time, get, set);
		tweens.Add(t);
		return t;
	}

	public static LTDescr move(GameObject obj, Vector3 to, float time) { return Add(obj, to, time, t => t.position, (t, v) => t.position = v); }
	public static LTDescr moveLocal(GameObject obj, Vector3 to, float time) { return Add(obj, to, time, t => t.localPosition, (t, v) => t.localPosition = v); }
	public static LTDescr moveX(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.position.x, 0, 0), (t, v) => t.position = new Vector3(v.x, t.position.y, t.position.z)); }
	public static LTDescr moveY(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.position.y, 0, 0), (t, v) => t.position = new Vector3(t.position.x, v.x, t.position.z)); }
	public static LTDescr moveLocalX(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.localPosition.x, 0, 0), (t, v) => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z)); }
	public static LTDescr moveLocalY(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.localPosition.y, 0, 0), (t, v) => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z)); }
	public static LTDescr moveLocalZ(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.localPosition.z, 0, 0), (t, v) => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, v.x)); }
	public static LTDescr rotate(GameObject obj, Vector3 to, float time) { return Add(obj, to, time, t => t.eulerAngles, (t, v) => t.eulerAngles = v); }
	public static LTDescr rotateLocal(GameObject obj, Vector3 to, float time) { return Add(obj, to, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v); }
	public static LTDescr rotateX(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.eulerAngles.x, 0, 0), (t, v) => t.eulerAngles = new Vector3(v.x, t.eulerAngles.y, t.eulerAngles.z)); }
	public static LTDescr rotateY(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.eulerAngles.y, 0, 0), (t, v) => t.eulerAngles = new Vector3(t.eulerAngles.x, v.x, t.eulerAngles.z)); }
	public static LTDescr rotateZ(GameObject obj, float to, float time) { return Add(obj, new Vector3(to, 0, 0), time, t => new Vector3(t.eulerAngles.z, 0, 0), (t, v) => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, v.x)); }
	public static LTDescr scale(GameObject obj, Vector3 to, float time) { return Add(obj, to, time, t => t.localScale, (t, v) => t.localScale = v); }
}
