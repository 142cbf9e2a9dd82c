// Stand-in for the maio video ad SDK (global Maio): after Start it initialises on the next frame,
// and it has no video to show: CanShow is false and Show fails (OnFailed). Only the host's
// ReadyVideoAd gives it one video; showing that one starts it, then reports it finished (watched
// to the end or skipped, as the host said) and closed, on the next frame. A reset drops every
// listener and the video.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public static class Maio
{
	public enum FailReason { Unknown, AdStockOut }

	// Seconds of the stand-in video, and where a skip leaves it.
	private const int VIDEO_SECONDS = 15;
	private const int SKIP_SECONDS = 5;

	public static event Action OnInitialized;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClosedAd;
	public static event Action<string, FailReason> OnFailed;
	// Never raised here (no ad comes or goes on its own, none is clicked): nothing is kept.
	public static event Action<string, bool> OnChangedCanShow { add { } remove { } }
	public static event Action<string> OnClickedAd { add { } remove { } }

	// The zone ads come from once Start was called; null before.
	private static string s_ZoneId;
	// Set only by the host: one video is there to show, and whether it is watched to the end.
	internal static bool s_HasVideo;
	internal static bool s_WatchToEnd = true;

	static Maio() { Engine.ResetHooks.Add( Reset ); }

	private static void Reset()
	{
		OnInitialized = null;
		OnStartAd = null;
		OnFinishedAd = null;
		OnClosedAd = null;
		OnFailed = null;
		s_ZoneId = null;
		s_HasVideo = false;
		s_WatchToEnd = true;
	}

	public static void Start( string mediaId )
	{
		s_ZoneId = mediaId ?? "";
		AdDispatch.NextFrame( () =>
		{
			Action initialized = OnInitialized;
			if( initialized != null ) initialized();
		} );
	}

	public static bool CanShow() { return s_ZoneId != null && s_HasVideo; }

	public static void Show()
	{
		string zone = s_ZoneId ?? "";
		if( !CanShow() )
		{
			AdDispatch.NextFrame( () =>
			{
				Action<string, FailReason> failed = OnFailed;
				if( failed != null ) failed( zone, s_ZoneId == null ? FailReason.Unknown : FailReason.AdStockOut );
			} );
			return;
		}
		bool toEnd = s_WatchToEnd;
		s_HasVideo = false;
		s_WatchToEnd = true;
		AdDispatch.NextFrame( () =>
		{
			Action<string> started = OnStartAd;
			if( started != null ) started( zone );
			Action<string, int, bool, string> finished = OnFinishedAd;
			if( finished != null ) finished( zone, toEnd ? VIDEO_SECONDS : SKIP_SECONDS, !toEnd, "" );
			Action<string> closed = OnClosedAd;
			if( closed != null ) closed( zone );
		} );
	}
}
