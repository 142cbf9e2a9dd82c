// Stand-in for UnityEngine.Input: keys and one touch (also seen as the mouse) that the host
// presses; a press is seen in the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Space = 32, A = 97, S = 115 }
	internal enum TouchPhase { Began, Moved, Stationary, Ended }

	internal struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		// The touch the host set for the coming frame, and the one this frame sees.
		private static Touch? s_PendingTouch;
		private static Touch? s_Touch;
		private static Vector3 s_MousePosition;

		internal static void PressKey( KeyCode key ) { s_Pending.Add( key ); }
		internal static void SetTouch( TouchPhase phase, Vector2 pos ) { s_PendingTouch = new Touch { position = pos, phase = phase }; }

		// Called as a frame begins (Time.Advance) and ends (Engine.Step).
		internal static void BeginFrame()
		{
			s_Down = s_Pending;
			s_Pending = new HashSet<KeyCode>();
			if( s_PendingTouch.HasValue )
			{
				s_Touch = s_PendingTouch;
				s_PendingTouch = null;
			}
			else if( s_Touch.HasValue )
			{
				Touch t = s_Touch.Value;
				if( t.phase == TouchPhase.Ended ) s_Touch = null;
				else { t.phase = TouchPhase.Stationary; s_Touch = t; }
			}
			if( s_Touch.HasValue ) s_MousePosition = s_Touch.Value.position;
		}
		internal static void EndFrame() { s_Down.Clear(); }
		internal static void Reset()
		{
			s_Pending.Clear();
			s_Down.Clear();
			s_PendingTouch = null;
			s_Touch = null;
			s_MousePosition = Vector3.zero;
		}

		public static bool GetKeyDown( KeyCode key ) { return s_Down.Contains( key ); }

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && s_Touch.HasValue && s_Touch.Value.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && s_Touch.HasValue && s_Touch.Value.phase == TouchPhase.Ended; }
		public static bool GetMouseButton( int button ) { return button == 0 && s_Touch.HasValue && s_Touch.Value.phase != TouchPhase.Ended; }
	}
}
