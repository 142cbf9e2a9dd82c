// The host's side of the stand-ins: what the Unity player and a user's fingers would do. Each
// stand-in folder adds its part (another Photon player, a finished video ad) in its own file.
// The game's scripts never call it; the example host and the tests do.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		public const float FRAME_TIME = 1f / 60f;

		// Drops every object, coroutine, tween, saved value, resource and key press, and the other
		// stand-ins' state, as if the player had just started.
		public static void Reset( int randomSeed = 1 )
		{
			Engine.Reset();
			Random.rng = new System.Random( randomSeed );
			LayerMask.s_Layers.Clear();
			Application.OpenedUrls.Clear();
		}

		public static void Step() { Engine.Step( FRAME_TIME ); }
		public static void Step( int frames ) { for( int i = 0; i < frames; ++i ) Engine.Step( FRAME_TIME ); }
		// Steps frames until the seconds have passed in unscaled time.
		public static void StepSeconds( float seconds )
		{
			int frames = (int)Math.Ceiling( seconds / FRAME_TIME - 1e-4 );
			Step( Math.Max( frames, 1 ) );
		}
		// Steps until the condition holds; false when it did not within maxFrames.
		public static bool StepUntil( Func<bool> condition, int maxFrames = 6000 )
		{
			for( int i = 0; i < maxFrames; ++i )
			{
				if( condition() ) return true;
				Step();
			}
			return condition();
		}

		// A resource for Resources.Load; a GameObject becomes a prefab, outside the scene.
		public static void RegisterResource( string path, Object asset ) { Resources.Register( path, asset ); }
		// A new prefab (not in the scene) that can be registered; children are parented before their
		// components are added.
		public static GameObject NewPrefab( string name )
		{
			GameObject go = new GameObject( name );
			go.m_IsAsset = true;
			return go;
		}
		public static GameObject NewChild( GameObject parent, string name )
		{
			GameObject go = new GameObject( name );
			go.transform.SetParent( parent.transform, false );
			return go;
		}

		// A layer of the project's settings, named as the game's code asks for it.
		public static void NameLayer( string name, int layer ) { LayerMask.s_Layers[name] = layer; }

		public static void PressKey( KeyCode key ) { Input.PressKey( key ); }
		public static void TouchDown( float x, float y ) { Input.SetTouch( TouchPhase.Began, new Vector2( x, y ) ); }
		public static void TouchMove( float x, float y ) { Input.SetTouch( TouchPhase.Moved, new Vector2( x, y ) ); }
		public static void TouchUp( float x, float y ) { Input.SetTouch( TouchPhase.Ended, new Vector2( x, y ) ); }

		// Messages by name, as the engine would send them (collisions, for one).
		public static bool SendMessage( GameObject target, string method, params object[] args ) { return Messages.SendToAll( target, method, args ); }

		public static IList<string> Errors { get { return Debug.Errors; } }
		public static IList<string> OpenedUrls { get { return Application.OpenedUrls; } }
	}
}
