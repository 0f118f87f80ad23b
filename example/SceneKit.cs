using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// What a scene file does for the game's scripts: objects, components and their references, with blank art.
public static class SceneKit
{
	public static readonly Vector3 UI = new Vector3(0, -1000, 0);

	public static GameObject Make(string name, GameObject parent, Vector3 pos, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		go.SetActive(active);
		return go;
	}

	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		return Make(name, parent, Vector3.zero, active);
	}

	public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	// The scene's one object of that kind, or a new one: objects kept by DontDestroyOnLoad come back with every scene.
	public static T Keep<T>(string name) where T : Component
	{
		T found = Object.FindObjectOfType<T>();
		return found != null ? found : Make<T>(name);
	}

	// A tappable button whose taps go to target, as a 2D Toolkit button's target does.
	public static GameObject Button(string name, GameObject parent, GameObject target, bool active = true)
	{
		GameObject go = Make(name, parent, active);
		go.AddComponent<BoxCollider>();
		go.AddComponent<ButtonTarget>().target = target;
		return go;
	}

	public static TextMesh Text(string name, GameObject parent, string text = "0")
	{
		TextMesh t = Make<TextMesh>(name, parent);
		t.text = text;
		return t;
	}

	// Index 0 shows the object where it stands, 1 moves it off screen.
	public static AnimateTweenUsingPositionArray Tween(GameObject go)
	{
		AnimateTweenUsingPositionArray tween = go.AddComponent<AnimateTweenUsingPositionArray>();
		Vector3 p = go.transform.localPosition;
		tween.positionTarget = new Vector3[] { p, p + new Vector3(0, 1000, 0) };
		return tween;
	}

	public static void Set(object script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
	}

	// Fills each serialized field left unset: strings and arrays empty as Unity leaves them, objects as new children
	// named after the field (inactive when listed in hidden). Game scripts other than tweens are never made here,
	// nor fields listed in none: the builder sets those.
	public static void Fill(Component script, string hidden = "", string none = "")
	{
		HashSet<string> hide = new HashSet<string>(hidden.Split(' ')), skip = new HashSet<string>(none.Split(' '));
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || skip.Contains(f.Name))
					continue;
				object v = f.GetValue(script);
				Type ft = f.FieldType;
				if (ft == typeof(string) || ft.IsArray)
				{
					if (v == null)
						f.SetValue(script, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : "");
					continue;
				}
				if ((v is Object o && o != null) || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
					continue;
				bool own = ft.Assembly == typeof(HudScript).Assembly;
				if (own && ft != typeof(AnimateTweenUsingPositionArray))
					continue;
				GameObject child = Make(f.Name, script.gameObject, !hide.Contains(f.Name));
				if (ft == typeof(GameObject))
					f.SetValue(script, child);
				else if (ft == typeof(Transform))
					f.SetValue(script, child.transform);
				else
					f.SetValue(script, own ? Tween(child) : child.AddComponent(ft));
			}
	}
}
