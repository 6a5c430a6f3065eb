// Stands in for UnityEngine.Input: keys, one finger (touches) and the mouse, as UnityHost.SetKey/SetTouch set them;
// the state a frame sees is taken at its start.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, B = 98, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool fingerHeld, fingerPressed;  // pressed: went down since the last frame began
		static Vector2 fingerPos, lastPos;
		static Touch[] current = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True during the one frame in which the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static Vector3 mousePosition { get { return new Vector3(fingerPos.x, fingerPos.y, 0f); } }
		public static bool GetMouseButton(int button) { return button == 0 && current.Length == 1 && current[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length == 1 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length == 1 && current[0].phase == TouchPhase.Ended; }

		internal static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key))
				pendingDown.Add(key);
			else if (!isDown && held.Remove(key))
				pendingUp.Add(key);
		}

		internal static void SetTouch(Vector2 pos, bool isDown)
		{
			fingerPos = pos;
			fingerPressed |= isDown && !fingerHeld;
			fingerHeld = isDown;
		}

		// A press gives Began, then Moved or Stationary while held, then Ended once released, then no touch;
		// a press and release between two frames still gives Began then Ended.
		internal static void NewFrame()
		{
			down = new HashSet<KeyCode>(pendingDown);
			up = new HashSet<KeyCode>(pendingUp);
			pendingDown.Clear();
			pendingUp.Clear();
			bool touching = current.Length == 1 && current[0].phase != TouchPhase.Ended;
			TouchPhase phase;
			if (!touching && fingerPressed)
				phase = TouchPhase.Began;
			else if (touching)
				phase = !fingerHeld ? TouchPhase.Ended : fingerPos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
			else
			{
				current = new Touch[0];
				return;
			}
			fingerPressed = false;
			lastPos = fingerPos;
			current = new[] { new Touch { fingerId = 0, position = fingerPos, phase = phase } };
		}

		internal static void Clear()
		{
			held.Clear();
			pendingDown.Clear();
			pendingUp.Clear();
			down.Clear();
			up.Clear();
			fingerHeld = fingerPressed = false;
			current = new Touch[0];
		}
	}
}
