// Stand-ins for UnityEngine's Input, Screen and Time. The host program sets the input for the
// next frame (keys, touches, the mouse button, buttons: one frame only) and the frame's deltaTime.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		UpArrow = 273,
		DownArrow = 274
	}

	public enum TouchPhase
	{
		Moved = 1,
		Ended = 3
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		// For the next frame only
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static List<string> buttonsDown = new List<string>();
		public static bool mouseButtonDown;

		// Kept until changed
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static float horizontal;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }

		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			touches.Clear();
			buttonsDown.Clear();
			mouseButtonDown = false;
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Time
	{
		public static float deltaTime;
	}
}
