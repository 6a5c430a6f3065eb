// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: what a component of a GameObject offers, the
// enabled flag with OnEnable/OnDisable, and the scripts' coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool held;  // added while a scene is built or an object instantiated: activated with the batch

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken, live, started;  // live: OnEnable called and OnDisable not yet

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (value)
					UnityHost.Activate(new List<Component> { this });
				else
					UnityHost.Disable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now; refused (null) while the object is inactive.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = UnityHost.FindMessage(GetType(), methodName, value != null);
			return Coroutines.Start(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
		}

		/// <summary>Stops the coroutines started by this name.</summary>
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
	}
}
