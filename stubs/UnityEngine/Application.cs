// Stands in for UnityEngine's Application, RuntimePlatform, Screen, Debug, SendMessageOptions, LayerMask, Camera
// and the inspector attributes the scripts carry.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>Settable by the host and tests.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>The scene last loaded through UnityHost's scene table.</summary>
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadLevel(string name) { UnityHost.pendingLevel = name; }

		/// <summary>progress climbs over a few frames, then the scene loads at the end of a frame and isDone is true.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { level = name };
			UnityHost.loads.Add(op);
			return op;
		}

		public static void OpenURL(string url) { UnityHost.Log("OpenURL " + url); }

		public static void Quit()
		{
			UnityHost.QuitRequested = true;
			UnityHost.Log("Quit");
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 160f;
	}

	public static class Debug
	{
		public static void Log(object message) { UnityHost.Log(message + ""); }
		public static void LogWarning(object message) { UnityHost.Log("Warning: " + message); }
		public static void LogError(object message) { UnityHost.Log("Error: " + message); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Walls", "Cars", "Blink" };

		/// <summary>The layer's index in the fixed layer table, or -1.</summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	/// <summary>An orthographic camera looking along its forward axis (as NGUI's UI camera): orthographicSize world
	/// units from the screen centre to its top edge; scale of the camera's transform plays no part.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		/// <summary>Screen pixels, origin bottom-left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float pixelsPerUnit = Screen.height / (2f * orthographicSize);
			return new Vector3(Screen.width / 2f + d.x * pixelsPerUnit, Screen.height / 2f + d.y * pixelsPerUnit, d.z);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}
