// Stand-in for the Unity engine's Object (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.go.objectName : objectName; }
			set { if (this is Component c) c.go.objectName = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0f); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			// Unity applies DontDestroyOnLoad only to a root object or a component on one, and
			// warns otherwise. This stub instead keeps the whole root tree of a child object.
			if ((object)g != null) g.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindAll(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in FindAll(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject g in new List<GameObject>(EngineHost.objects))
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			EngineHost.suspend++;
			GameObject root;
			try
			{
				root = CloneTree(src, null, map);
				root.objectName = src.objectName + "(Clone)";
				root.transform.lp = src.transform.position;
				root.transform.lr = src.transform.rotation;
				foreach (Object made in map.Values)
					if (made is Component c && !(made is Transform)) Repoint(c, map);
			}
			finally
			{
				EngineHost.suspend--;
			}
			EngineHost.SyncTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.objectName);
			g.tag = src.tag;
			g.activeSelfFlag = src.activeSelfFlag;
			Transform t = g.transform, st = src.transform;
			t.lp = st.lp;
			t.lr = st.lr;
			t.ls = st.ls;
			if ((object)parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			map[src] = g;
			map[st] = t;
			for (int i = 1; i < src.components.Count; i++)
			{
				// Components are copied field by field, including private and non-serialized
				// fields. Unity clones through serialization, so fields it does not serialize
				// start from their initial values instead.
				Component c = (Component)src.components[i].MemberwiseClone();
				c.go = g;
				c.destroyed = false;
				if (c is MonoBehaviour m) m.awoken = m.enabledNow = m.started = false;
				g.components.Add(c);
				map[src.components[i]] = c;
			}
			foreach (Transform child in st.children) CloneTree(child.go, t, map);
			return g;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					if (v is Object o)
					{
						if (map.TryGetValue(o, out Object r)) f.SetValue(c, r);
					}
					else if (v is Array arr)
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object r)) copy.SetValue(r, i);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object r) ? r : e);
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}
