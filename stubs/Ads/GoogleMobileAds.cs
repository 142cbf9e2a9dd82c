// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banners and interstitials that
// never get an ad. A banner's load fails on the next frame (OnAdFailedToLoad); an interstitial is
// never loaded, so Show does nothing.
using System;
using UnityEngine.StandIn;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		private AdSize() { }
		public static readonly AdSize Banner = new AdSize();
		public static readonly AdSize MediumRectangle = new AdSize();
	}

	public class AdRequest
	{
		private AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		private bool m_Destroyed;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		// Never raised here (no ad loads): nothing is kept.
		public event EventHandler<EventArgs> OnAdLoaded { add { } remove { } }

		public BannerView( string adUnitId, AdSize adSize, AdPosition position ) { }

		// No ad is there to fill the banner: the request fails on the next frame.
		public void LoadAd( AdRequest request )
		{
			if( m_Destroyed ) return;
			AdDispatch.NextFrame( () =>
			{
				if( m_Destroyed ) return;
				EventHandler<AdFailedToLoadEventArgs> failed = OnAdFailedToLoad;
				if( failed != null ) failed( this, new AdFailedToLoadEventArgs() );
			} );
		}
		public void Show() { }
		public void Hide() { }
		public void Destroy() { m_Destroyed = true; }
	}

	public class InterstitialAd
	{
		public InterstitialAd( string adUnitId ) { }

		// No ad comes back, so the interstitial stays unloaded.
		public void LoadAd( AdRequest request ) { }
		public bool IsLoaded() { return false; }
		public void Show() { }
		public void Destroy() { }
	}
}
