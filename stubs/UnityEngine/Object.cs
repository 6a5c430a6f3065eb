// Stands in for UnityEngine.Object: the base of every engine object (name; == null and if (obj) for destroyed
// objects; Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Destroyed at the end of the frame in which `t` seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
				UnityHost.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		/// <summary>Components of the type on active scene objects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in UnityHost.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies the whole hierarchy of the original's GameObject as live scene objects; the copies' lifecycle
		// (Awake, OnEnable) runs once all of it is copied.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			UnityHost.Deferred(() =>
			{
				GameObject copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
			});
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent != null)
				t.Attach(parent);
			foreach (Component c in src.components)
				if (!(c is Transform))
					map[c] = go.Add(c.GetType());
			foreach (Transform child in s.children)
				CopyTree(child.gameObject, t, map);
			return go;
		}

		// Scripts (MonoBehaviours) copy what Unity serializes: public and [SerializeField] fields. Engine components
		// copy all their fields (their state is native in Unity) except readonly and [NonSerialized] ones.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour)
				((Behaviour)dst).isEnabled = ((Behaviour)src).isEnabled;
			bool script = src is MonoBehaviour || !(src is Component);
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v;
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (!script || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& TryCopy(f.GetValue(src), map, out v))
						f.SetValue(dst, v);
				}
		}

		// Object references inside the copied hierarchy point at the copies; arrays, lists and [Serializable] classes
		// are copied; other classes are not serialized by Unity, so the copy keeps its own.
		static bool TryCopy(object v, Dictionary<Object, Object> map, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			Type t = v.GetType();
			Object o = v as Object, copied;
			if ((object)o != null)
			{
				if (map.TryGetValue(o, out copied))
					r = copied;
				return true;
			}
			if (v is Array || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var items = new List<object>();
				foreach (object e in (IEnumerable)v)
				{
					object x;
					TryCopy(e, map, out x);
					items.Add(x);
				}
				IList list = v is Array ? Array.CreateInstance(t.GetElementType(), items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++)
					if (v is Array) list[i] = items[i]; else list.Add(items[i]);
				r = list;
				return true;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || v is Delegate || t.Assembly == typeof(object).Assembly)
				return false;
			r = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, r, map);
			return true;
		}
	}
}
