/*
 * Builds share links for Twitter and LINE and opens them with Application.OpenURL; both fall back
 * to the notice text plus the store URL when given no text.
 */
using UnityEngine;

/// <summary>
/// SNSへのシェア(URLスキームを開く)
/// </summary>
public static class PostShare
{
	/// <summary>
	/// 空の時は告知文とストアのURLを送る
	/// </summary>
	private static string ShareText( string _text )
	{
		if( !string.IsNullOrEmpty( _text ) )
		{
			return _text;
		}
		return Define.SHARE_TEXT + StoreUrl();
	}

	/// <summary>
	/// 端末のストアURL
	/// </summary>
	public static string StoreUrl()
	{
		// Any platform other than iPhone gets the Android store URL.
		return Application.platform == RuntimePlatform.IPhonePlayer ? Define.URL_IOS_STORE : Define.URL_ANDROID_STORE;
	}

	/// <summary>
	/// Twitterへ投稿(_url: 添えるURL)
	/// </summary>
	public static void ToTwitter( string _text, string _url )
	{
		// EscapeDataString encodes spaces, newlines and & so the text stays a single query value.
		string url = "https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString( ShareText( _text ) );
		if( !string.IsNullOrEmpty( _url ) )
		{
			url += "&url=" + System.Uri.EscapeDataString( _url );
		}
		Application.OpenURL( url );
	}

	/// <summary>
	/// LINEへ送る
	/// </summary>
	public static void ToLINE( string _text )
	{
		Application.OpenURL( "https://line.me/R/msg/text/?" + System.Uri.EscapeDataString( ShareText( _text ) ) );
	}
}
