/*
 * Drives a FadeUI's Range over unscaled seconds in a coroutine, then calls the callback.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// IFadeの覆い具合を時間で動かし、終わったら処理を呼ぶ(タイムスケールを無視する)
/// </summary>
public class TransFade : MonoBehaviour
{
	[SerializeField, Header("フェード(IFade)")]
	private FadeUI fade;

	/// <summary>
	/// _fromから_toへ_time秒で動かし、終わったら_endを呼ぶ
	/// </summary>
	public void Play( float _from, float _to, float _time, System.Action _end )
	{
		// Cancels any fade still running, whose callback then never fires.
		StopAllCoroutines();
		StartCoroutine( _Play( _from, _to, _time, _end ) );
	}

	private IEnumerator _Play( float _from, float _to, float _time, System.Action _end )
	{
		IFade ifade = fade;
		float t = 0.0f;
		ifade.Range = _from;
		// With _time zero or less the loop is skipped and Range jumps to _to in the same frame.
		while( t < _time )
		{
			yield return null;
			t += Time.unscaledDeltaTime;
			ifade.Range = Mathf.Lerp( _from, _to, t / _time );
		}
		ifade.Range = _to;
		if( _end != null )
		{
			_end();
		}
	}
}
