// Stand-in for the Tapjoy SDK (TapjoyUnity): no Tapjoy server here. Connecting fails on the next
// frame (OnConnectFailure), currency calls fail likewise, and a placement never gets content
// (OnRequestFailure). A reset drops every listener.
using System;
using UnityEngine;
using UnityEngine.StandIn;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		private const string NOT_CONNECTED = "Tapjoy is not connected";

		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action OnVideoStart;
		public static event Action OnVideoComplete;
		public static event Action<string> OnVideoError;
		public static event Action<string, int> OnAwardCurrencyResponse;
		public static event Action<string> OnAwardCurrencyResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;

		static Tapjoy() { Engine.ResetHooks.Add( Reset ); }

		private static void Reset()
		{
			OnConnectSuccess = null;
			OnConnectFailure = null;
			OnVideoStart = null;
			OnVideoComplete = null;
			OnVideoError = null;
			OnAwardCurrencyResponse = null;
			OnAwardCurrencyResponseFailure = null;
			OnSpendCurrencyResponse = null;
			OnSpendCurrencyResponseFailure = null;
			OnGetCurrencyBalanceResponse = null;
			OnGetCurrencyBalanceResponseFailure = null;
			OnEarnedCurrency = null;
		}

		public static void Connect()
		{
			AdDispatch.NextFrame( () =>
			{
				Action failed = OnConnectFailure;
				if( failed != null ) failed();
			} );
		}

		public static void GetCurrencyBalance()
		{
			AdDispatch.NextFrame( () =>
			{
				Action<string> failed = OnGetCurrencyBalanceResponseFailure;
				if( failed != null ) failed( NOT_CONNECTED );
			} );
		}

		public static void SpendCurrency( int amount )
		{
			AdDispatch.NextFrame( () =>
			{
				Action<string> failed = OnSpendCurrencyResponseFailure;
				if( failed != null ) failed( NOT_CONNECTED );
			} );
		}
	}

	public class TJPlacement
	{
		private readonly string m_Name;

		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		static TJPlacement() { Engine.ResetHooks.Add( Reset ); }

		private static void Reset()
		{
			OnRequestSuccess = null;
			OnRequestFailure = null;
			OnContentReady = null;
			OnContentShow = null;
			OnContentDismiss = null;
			OnPurchaseRequest = null;
			OnRewardRequest = null;
		}

		private TJPlacement( string name ) { m_Name = name ?? ""; }

		public static TJPlacement CreatePlacement( string placementName ) { return new TJPlacement( placementName ); }

		// No content comes back: the request fails on the next frame.
		public void RequestContent()
		{
			AdDispatch.NextFrame( () =>
			{
				Action<TJPlacement, string> failed = OnRequestFailure;
				if( failed != null ) failed( this, "No content available for placement " + m_Name );
			} );
		}
		public bool IsContentReady() { return false; }
		public bool IsContentAvailable() { return false; }
		public void ShowContent() { }
		public string GetName() { return m_Name; }
	}

	public class TJActionRequest
	{
		public void Completed() { }
	}
}
