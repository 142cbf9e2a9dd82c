// Stand-in for the i-mobile SDK (global IMobileSdkAdsUnityPlugin, IMobileNativeAdObject): spots
// register and start but never get an ad, so nothing is shown. A native ad request answers on
// the next frame with one empty slot (a null ad object).
using System;
using UnityEngine;
using UnityEngine.StandIn;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Inline }
	public enum AdAlignPosition { Left, Center, Right }
	public enum AdValignPosition { Top, Bottom }

	private static int s_LastViewId;

	static IMobileSdkAdsUnityPlugin() { Engine.ResetHooks.Add( () => s_LastViewId = 0 ); }

	public static void register( string publisherId, string mediaId, string spotId ) { }
	public static void registerInline( string publisherId, string mediaId, string spotId ) { }
	public static void registerFullScreen( string publisherId, string mediaId, string spotId ) { }
	public static void addObserver( string gameObjectName ) { }
	public static void start( string spotId ) { }

	// An interstitial, full screen or text pop-up: no ad, nothing shown.
	public static void show( string spotId ) { }

	// An inline view for the spot; it stays empty. Returns the view's id.
	public static int show( string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool adjustSize )
	{
		return ++s_LastViewId;
	}
	public static void setVisibility( int viewId, bool visible ) { }

	public static void getNativeAdData( string spotId, Action<IMobileNativeAdObject[]> callback, bool option )
	{
		if( callback == null ) return;
		AdDispatch.NextFrame( () => callback( new IMobileNativeAdObject[1] ) );
	}
}

// One native ad as the SDK hands it out; the stand-in never has one to hand out.
public class IMobileNativeAdObject
{
	public string AdTitle { get; } = "";
	public string AdDescription { get; } = "";
	public Texture2D AdImage { get; }

	// A click on the object would open the ad; no ad, so nothing to open.
	public void setClickListener( GameObject target ) { }
}
