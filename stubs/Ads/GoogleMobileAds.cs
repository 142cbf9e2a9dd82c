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
		internal readonly int m_Width, m_Height;
		private AdSize( int width, int height ) { m_Width = width; m_Height = height; }
		public static readonly AdSize Banner = new AdSize( 320, 50 );
		public static readonly AdSize MediumRectangle = new AdSize( 300, 250 );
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
		private readonly string m_AdUnitId;
		private readonly AdSize m_Size;
		private readonly AdPosition m_Position;
		private bool m_Visible = true;
		private bool m_Destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView( string adUnitId, AdSize adSize, AdPosition position )
		{
			m_AdUnitId = adUnitId;
			m_Size = adSize;
			m_Position = position;
		}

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
		public void Show() { m_Visible = true; }
		public void Hide() { m_Visible = false; }
		public void Destroy() { m_Destroyed = true; }
	}

	public class InterstitialAd
	{
		private readonly string m_AdUnitId;
		private bool m_Destroyed;

		public InterstitialAd( string adUnitId ) { m_AdUnitId = adUnitId; }

		// No ad comes back, so the interstitial stays unloaded.
		public void LoadAd( AdRequest request ) { }
		public bool IsLoaded() { return false; }
		public void Show() { }
		public void Destroy() { m_Destroyed = true; }
	}
}
