// Stand-in for the game engine's scripting API (UnityEngine), not the engine: the screen, game time
// and the frame's touches and keys, which the host sets. The mouse follows the first touch as on a
// phone.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Time
	{
		// Game time at the end of the current frame.
		internal static double s_dTime;

		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static Touch[] s_pTouches = new Touch[0];
		internal static KeyCode[] s_pKeys = new KeyCode[0];
		private static Vector3 s_tMousePosition;

		internal static void Set(Touch[] pTouches, KeyCode[] pKeys)
		{
			s_pTouches = pTouches ?? new Touch[0];
			s_pKeys = pKeys ?? new KeyCode[0];
			if (s_pTouches.Length > 0)
				s_tMousePosition = s_pTouches[0].position;
		}

		public static int touchCount { get { return s_pTouches.Length; } }

		public static Touch GetTouch(int iIndex)
		{
			return s_pTouches[iIndex];
		}

		// A key is down for the one frame the host gives it.
		public static bool GetKey(KeyCode eKey)
		{
			return Array.IndexOf(s_pKeys, eKey) >= 0;
		}

		public static bool GetKeyDown(KeyCode eKey)
		{
			return GetKey(eKey);
		}

		public static Vector3 mousePosition { get { return s_tMousePosition; } }

		private static bool FirstTouchIs(Func<TouchPhase, bool> pTest)
		{
			return s_pTouches.Length > 0 && pTest(s_pTouches[0].phase);
		}

		public static bool GetMouseButtonDown(int iButton)
		{
			return iButton == 0 && FirstTouchIs(ePhase => ePhase == TouchPhase.Began);
		}

		public static bool GetMouseButton(int iButton)
		{
			return iButton == 0 && FirstTouchIs(ePhase => ePhase != TouchPhase.Ended);
		}

		public static bool GetMouseButtonUp(int iButton)
		{
			return iButton == 0 && FirstTouchIs(ePhase => ePhase == TouchPhase.Ended);
		}
	}
}
