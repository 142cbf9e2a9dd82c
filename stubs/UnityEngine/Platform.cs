// Stand-in for the platform parts of UnityEngine that the scripts name: Android's Java bridge
// (no Java here: calls return defaults), the UnityEngine.Android and UnityEngine.Networking
// namespaces (imported, no type used), ISerializationCallbackReceiver, and Unity Ads
// (UnityEngine.Advertisements: no ad is ever ready, so a show fails at once).
using System;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject( string className, params object[] args ) { }
		public T Call<T>( string methodName, params object[] args ) { return default( T ); }
		public void Call( string methodName, params object[] args ) { }
		public T Get<T>( string fieldName ) { return default( T ); }
		public T GetStatic<T>( string fieldName ) { return default( T ); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className ) { }
	}
}

namespace UnityEngine.Android
{
	// Only imported by the scripts; a namespace needs a type.
	public static class Permission { }
}

namespace UnityEngine.Networking
{
	// Only imported by the scripts; a namespace needs a type.
	public static class UnityWebRequest { }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		// No Unity Ads video is ever ready here; a show fails at once. (Video ads that a test can
		// finish come through the maio stand-in, which AdManager tries first.)
		public static bool isSupported { get { return true; } }
		public static void Initialize( string gameId ) { }
		public static bool IsReady( string placementId ) { return false; }
		public static void Show( string placementId, ShowOptions options )
		{
			if( options != null && options.resultCallback != null ) options.resultCallback( ShowResult.Failed );
		}
	}
}
