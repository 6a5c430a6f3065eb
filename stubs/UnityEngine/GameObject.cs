// Stands in for UnityEngine.GameObject: components, activation, tags and layers, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, isAsset, kept;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			UnityHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only m_Type0 is added in this stub, while Unity also adds the types in m_Type1 and
			// m_Type2.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null)
					AddComponent(req.m_Type0);
			return Add(type);
		}

		// Adds without RequireComponent; on a live scene object the new component is awoken and enabled now,
		// or with the rest of the batch while a scene is built or an object instantiated.
		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!isAsset)
				UnityHost.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() { return Collect<T>(false, false).ToArray(); }

		public T GetComponentInChildren<T>()
		{
			List<T> found = Collect<T>(true, false);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(true, includeInactive).ToArray(); }

		List<T> Collect<T>(bool children, bool includeInactive)
		{
			var found = new List<T>();
			foreach (GameObject go in children ? Tree() : new List<GameObject> { this })
				if (!children || includeInactive || go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							found.Add((T)(object)c);
			return found;
		}

		/// <summary>This object and all its descendants, parents first.</summary>
		internal List<GameObject> Tree()
		{
			var all = new List<GameObject> { this };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all[i].transform.children)
					all.Add(child.gameObject);
			return all;
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			List<GameObject> changed = Tree().FindAll(go => go.activeInHierarchy);
			active = value;
			if (value)
				changed = Tree().FindAll(go => go.activeInHierarchy);
			if (isAsset)
				return;
			var list = new List<Component>();
			foreach (GameObject go in changed)
				list.AddRange(go.components);
			if (value)
				UnityHost.Activate(list);
			else
				UnityHost.Deactivate(list);
		}

		/// <summary>
		/// Only the whole name is compared here, while Unity's Find also accepts a hierarchy path
		/// such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name)
		{
			return UnityHost.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return UnityHost.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		/// <summary>Calls the method of that name on every MonoBehaviour of this (active) object, with the value
		/// when the method takes one.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy && !isAsset)
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour))
						continue;
					MethodInfo m = UnityHost.FindMessage(c.GetType(), methodName, value != null);
					if (m != null)
					{
						received = true;
						UnityHost.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
					}
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}
}
