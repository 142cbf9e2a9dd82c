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

		public static event Action OnConnectFailure;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		// Never raised here (nothing connects, no video plays, no currency comes): nothing is kept.
		public static event Action OnConnectSuccess { add { } remove { } }
		public static event Action OnVideoStart { add { } remove { } }
		public static event Action OnVideoComplete { add { } remove { } }
		public static event Action<string> OnVideoError { add { } remove { } }
		public static event Action<string, int> OnAwardCurrencyResponse { add { } remove { } }
		public static event Action<string> OnAwardCurrencyResponseFailure { add { } remove { } }
		public static event Action<string, int> OnSpendCurrencyResponse { add { } remove { } }
		public static event Action<string, int> OnGetCurrencyBalanceResponse { add { } remove { } }
		public static event Action<string, int> OnEarnedCurrency { add { } remove { } }

		static Tapjoy() { Engine.ResetHooks.Add( Reset ); }

		private static void Reset()
		{
			OnConnectFailure = null;
			OnSpendCurrencyResponseFailure = null;
			OnGetCurrencyBalanceResponseFailure = null;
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

		/// <summary>
		/// The amount is ignored and the call only reports failure a frame later, whereas the
		/// Tapjoy SDK asks its server to take that amount off the user's balance.
		/// </summary>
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

		public static event Action<TJPlacement, string> OnRequestFailure;
		// Never raised here (no content comes): nothing is kept.
		public static event Action<TJPlacement> OnRequestSuccess { add { } remove { } }
		public static event Action<TJPlacement> OnContentReady { add { } remove { } }
		public static event Action<TJPlacement> OnContentShow { add { } remove { } }
		public static event Action<TJPlacement> OnContentDismiss { add { } remove { } }
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest { add { } remove { } }
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest { add { } remove { } }

		static TJPlacement() { Engine.ResetHooks.Add( Reset ); }

		private static void Reset() { OnRequestFailure = null; }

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
		/// <summary>
		/// Empty here; in the Tapjoy SDK this tells the SDK that a purchase or reward request has
		/// been handled.
		/// </summary>
		public void Completed() { }
	}
}
