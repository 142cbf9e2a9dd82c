// Stand-in for UnityEngine.Input: keys that the host presses; a press is seen in the next frame
// only. No touch comes: the mouse is never down and stays at (0, 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, Space = 32, A = 97, S = 115 }

	public static class Input
	{
		private static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		internal static void PressKey( KeyCode key ) { s_Pending.Add( key ); }

		// Called as a frame begins (Time.Advance) and ends (Engine.Step).
		internal static void BeginFrame()
		{
			s_Down = s_Pending;
			s_Pending = new HashSet<KeyCode>();
		}
		internal static void EndFrame() { s_Down.Clear(); }
		internal static void Reset()
		{
			s_Pending.Clear();
			s_Down.Clear();
		}

		public static bool GetKeyDown( KeyCode key ) { return s_Down.Contains( key ); }

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonDown( int button ) { return false; }
		public static bool GetMouseButtonUp( int button ) { return false; }
		public static bool GetMouseButton( int button ) { return false; }
	}
}
