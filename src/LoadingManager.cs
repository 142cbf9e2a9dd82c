/*
 * Runs scene transitions: after an optional delay it covers the screen, swaps scenes if asked,
 * optionally shows a loading indicator, then uncovers the screen. All waits use unscaled time, so
 * the sequence runs while the game is paused. At the end it clears the fade flag and the pause
 * level.
 */
using System.Collections;
using UnityEngine;

//========================================================================//
//!
//!@brief   ローディング(シーン切り替えのフェードとローディング表示)
//!
//========================================================================//
public class LoadingManager : MonoBehaviourExtension
{
	//	フェードの種類
	public enum FADE_TYPE
	{
		OUT,		//	黒にフェードアウトしてから切り替える
		IN_INIT,	//	起動時: 覆われた状態から始める
	}

	[SerializeField, Header("フェード")]
	private TransFade transFade;

	[SerializeField, Header("ローディング表示")]
	private LoadingObject loadingObject;

	[SerializeField, Header("フェード時間")]
	private float FADE_TIME = 0.3f;

	//	フェード中フラグ
	private bool isFade;

	//========================================================================//
	//	フェード中取得関数
	//========================================================================//
	public bool GetFadeFlg()
	{
		return isFade;
	}

	//========================================================================//
	//
	//!@brief フェードを開始する
	//!
	//!@param	_type			フェードタイプ
	//!@param	_isChangeScene	覆われた時にシーンを切り替えるか
	//!@param	_loadingTime	ローディング表示の時間
	//!@param	_loadingDelay	開始までの時間
	//
	//========================================================================//
	public void STATE_FADE( FADE_TYPE _type, bool _isChangeScene, float _loadingTime, float _loadingDelay )
	{
		isFade = true;
		// A new request cancels any running sequence; isFade stays true until the new sequence
		// finishes.
		StopAllCoroutines();
		StartCoroutine( _Fade( _type, _isChangeScene, _loadingTime, _loadingDelay ) );
	}

	//	タイムスケールに関係なく待つ
	private IEnumerator Wait( float _time )
	{
		float t = 0.0f;
		// A zero or negative time ends at once without waiting a frame.
		while( t < _time )
		{
			yield return null;
			t += Time.unscaledDeltaTime;
		}
	}

	private IEnumerator _Fade( FADE_TYPE _type, bool _isChangeScene, float _loadingTime, float _loadingDelay )
	{
		yield return StartCoroutine( Wait( _loadingDelay ) );

		//	フェードアウト(起動時は覆われた状態から)
		bool covered = false;
		if( _type == FADE_TYPE.IN_INIT )
		{
			// Starts fully covered at once, so no callback is needed.
			transFade.Play( 1.0f, 1.0f, 0.0f, null );
			covered = true;
		}
		else
		{
			transFade.Play( 0.0f, 1.0f, FADE_TIME, () => covered = true );
		}
		while( !covered )
		{
			yield return null;
		}

		//	シーン切り替え(今のシーンを消してから次を読む: 消えるのはフレームの終わりなので1フレーム待つ)
		if( _isChangeScene )
		{
			SingletonCustom<SceneManager>.Instance.DestroyScene();
			yield return null;
			SingletonCustom<SceneManager>.Instance.LoadScene();
		}

		//	ローディング表示
		if( _loadingTime > 0.0f )
		{
			loadingObject.gameObject.SetActive( true );
			yield return StartCoroutine( Wait( _loadingTime ) );
			loadingObject.gameObject.SetActive( false );
		}

		//	フェードイン
		bool shown = false;
		// Covering goes from 0 to 1 and this uncovering from 1 to 0, each over FADE_TIME, which is
		// 0.3 s with the default.
		transFade.Play( 1.0f, 0.0f, FADE_TIME, () => shown = true );
		while( !shown )
		{
			yield return null;
		}

		//	NextSceneで掛けたポーズを外す
		isFade = false;
		// The pause level is cleared last, so the pause lasts until the screen is fully visible.
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
	}
}
