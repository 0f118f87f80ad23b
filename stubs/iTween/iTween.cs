// Stand-in for the iTween tweening library (not the real library): linear moves and scales on the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear
	}

	class Tween
	{
		public GameObject obj;
		public bool local, scale, started;
		public Vector3 from, to;
		public float time, elapsed;
		public string oncomplete;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	static iTween()
	{
		EngineHost.Frame += Update;
		EngineHost.Resetting += tweens.Clear;
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		tweens.Add(new Tween
		{
			obj = target,
			to = (Vector3)args["position"],
			time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
			local = args.ContainsKey("islocal") && (bool)args["islocal"],
			oncomplete = args["oncomplete"] as string
		});
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		tweens.Add(new Tween { obj = target, to = scale, time = time, scale = true });
	}

	public static void Stop(GameObject target) { tweens.RemoveAll(t => t.obj == target); }

	static void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (t.obj == null)
			{
				tweens.Remove(t);
				continue;
			}
			if (!t.obj.activeInHierarchy || !tweens.Contains(t)) continue;
			Transform tr = t.obj.transform;
			if (!t.started)
			{
				t.started = true;
				t.from = t.scale ? tr.localScale : t.local ? tr.localPosition : tr.position;
			}
			t.elapsed += Time.deltaTime;
			float ratio = t.time <= 0f ? 1f : Math.Min(1f, t.elapsed / t.time);
			// Always interpolates linearly and ignores any easetype or delay entry in the hash,
			// unlike iTween, whose default ease is easeOutExpo.
			Vector3 v = t.from + (t.to - t.from) * ratio;
			if (t.scale) tr.localScale = v;
			else if (t.local) tr.localPosition = v;
			else tr.position = v;
			if (ratio < 1f) continue;
			tweens.Remove(t);
			if (t.oncomplete != null) t.obj.SendMessage(t.oncomplete);
		}
	}
}
