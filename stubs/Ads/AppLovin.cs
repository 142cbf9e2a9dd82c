// Stand-in for the AppLovin SDK (global AppLovin): no rewarded video is ever ready. Loading one
// fails, reported on the next frame as the SDK does, by message ("onAppLovinEventReceived",
// "LOADREWARDEDFAILED") to the listener object named in SetUnityAdListener.
using UnityEngine;
using UnityEngine.StandIn;

public class AppLovin
{
	private const string LISTENER_METHOD = "onAppLovinEventReceived";

	// The name of the object that gets the SDK's events.
	private static string s_Listener;

	static AppLovin() { Engine.ResetHooks.Add( () => s_Listener = null ); }

	public static void InitializeSdk() { }
	public static void SetUnityAdListener( string gameObjectName ) { s_Listener = gameObjectName; }

	public static void LoadRewardedInterstitial()
	{
		string listener = s_Listener;
		AdDispatch.NextFrame( () => AdDispatch.SendToObject( listener, LISTENER_METHOD, "LOADREWARDEDFAILED" ) );
	}

	public static bool IsIncentInterstitialReady() { return false; }
	public static bool IsPreloadedInterstitialVideo() { return false; }
	// Nothing is loaded, so nothing is shown.
	public static void ShowRewardedInterstitial() { }
}
