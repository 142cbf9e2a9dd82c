// Stand-in for Unity's runtime services: Time from the host's frame steps, coroutine yields,
// Debug (errors kept for the host), PlayerPrefs in memory, Resources from what the host
// registered, Application, Screen and Input from the host's key presses and touches.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		private static float s_TimeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		internal static float unscaledTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		/// <summary>
		/// This follows the host's unscaled frame steps, so it stands still between steps; Unity's
		/// realtimeSinceStartup is wall-clock time and moves even within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max( 0f, value ); }
		}
		internal static void Advance( float dt )
		{
			Input.BeginFrame();
			frameCount++;
			unscaledDeltaTime = dt;
			// Unity caps a long frame's deltaTime at Time.maximumDeltaTime; here the step passes
			// through uncapped, times the time scale.
			deltaTime = dt * s_TimeScale;
			time += deltaTime;
			unscaledTime += dt;
		}
		internal static void Reset()
		{
			s_TimeScale = 1f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
		}
	}

	//----------------------------------------------------------------------
	// Yields
	//----------------------------------------------------------------------
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool done;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds( float seconds ) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private Func<bool> m_Predicate;
		public WaitUntil( Func<bool> predicate ) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	//----------------------------------------------------------------------
	// Debug
	//----------------------------------------------------------------------
	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		private class Logger : ILogger
		{
			public bool logEnabled { get; set; } = true;
		}
		private static readonly Logger s_Logger = new Logger();
		// Nothing is printed; errors and exceptions are kept so the host and the tests can see what
		// Unity would print.
		internal static readonly List<string> Errors = new List<string>();

		[Obsolete( "Debug.logger is obsolete. Please use Debug.unityLogger instead" )]
		public static ILogger logger { get { return s_Logger; } }

		public static void Log( object message ) { }
		public static void LogFormat( string format, params object[] args ) { }
		internal static void LogWarning( object message ) { }
		public static void LogError( object message )
		{
			Errors.Add( message == null ? "null" : message.ToString() );
		}
		internal static void LogException( Exception e ) { LogError( e.ToString() ); }
	}

	//----------------------------------------------------------------------
	// PlayerPrefs
	//----------------------------------------------------------------------
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		public static void SetInt( string key, int value ) { s_Values[key] = value; }
		public static int GetInt( string key ) { return GetInt( key, 0 ); }
		public static int GetInt( string key, int defaultValue )
		{
			object v;
			return s_Values.TryGetValue( key, out v ) && v is int i ? i : defaultValue;
		}
		public static void SetString( string key, string value ) { s_Values[key] = value; }
		public static string GetString( string key ) { return GetString( key, "" ); }
		public static string GetString( string key, string defaultValue )
		{
			object v;
			return s_Values.TryGetValue( key, out v ) && v is string s ? s : defaultValue;
		}
		public static bool HasKey( string key ) { return s_Values.ContainsKey( key ); }
		public static void Save() { }
		internal static void DeleteAll() { s_Values.Clear(); }
	}

	//----------------------------------------------------------------------
	// Resources
	//----------------------------------------------------------------------
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every load or unload counts as finished at once here; in Unity isDone can stay false for
		/// several frames.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public static class Resources
	{
		private static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		internal static void Register( string path, Object asset )
		{
			if( asset is GameObject go ) go.m_IsAsset = true;
			s_Assets[path] = asset;
		}
		internal static void Clear() { s_Assets.Clear(); }

		public static Object Load( string path )
		{
			Object o;
			return s_Assets.TryGetValue( path, out o ) && !Object.IsNull( o ) ? o : null;
		}
		public static T Load<T>( string path ) where T : Object
		{
			Object o = Load( path );
			if( o is T t ) return t;
			if( o is GameObject go && typeof( Component ).IsAssignableFrom( typeof( T ) ) ) return go.GetComponent<T>();
			return null;
		}
		public static ResourceRequest LoadAsync<T>( string path ) where T : Object
		{
			return new ResourceRequest { m_Asset = Load<T>( path ) };
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	//----------------------------------------------------------------------
	// Application and Screen
	//----------------------------------------------------------------------
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// URLs opened are kept for the host to read.
		internal static readonly List<string> OpenedUrls = new List<string>();

		// An Android device on a local network
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// The value is stored, but no frame rate follows from it; frame length comes only from the
		/// host's steps.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL( string url ) { OpenedUrls.Add( url ); }
		// There is no player to quit and no scene to load.
		public static void Quit() { }
		[Obsolete( "Use SceneManager.LoadScene" )]
		public static void LoadLevel( string name ) { }
	}

	public static class Screen
	{
		// A portrait phone screen
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}
}
