/*
 * Plays the game-set announcement. Start plays a voice clip and launches a coroutine. The
 * coroutine drops each text piece in from above on a staggered delay while fading it to opaque
 * white. It then holds, fades every piece to transparent and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class GameSetEffect : MonoBehaviour {

	// テキスト
	[SerializeField][Header("テキスト")]
	GameObject[] text;

	// 個別の移動距離
	[SerializeField][Header("移動距離")]
	float MOVE_DISTANCE = 170.0f;

	// 出現時間
	[SerializeField][Header("出現時間")]
	float APPEAR_TIME = 0.75f;

	// 出現インターバル時間
	[SerializeField][Header("出現インターバル時間")]
	float APPEAR_INTERVAL = 0.1f;

	// 待機時間
	[SerializeField][Header("待機時間")]
	float WAIT_TIME = 0.5f;

	// フェードアウト時間
	[SerializeField][Header("フェードアウト時間")]
	float FADE_OUT = 0.2f;


	public void Start()
	{
		for( int i=0; i < text.Length; ++i )
		{
			// Prepares each text object for iTween before the coroutine tweens it.
			iTween.Init( text[i] );
		}

		SingletonCustom<AudioManager>.Instance.VoicePlay( AudioManager.VOICE_GIRL_INDEX.GAME_SET , false , 0.0f , 1.0f , 1.0f , 0.0f , false );

		StartCoroutine( _Animation() );
	}

	IEnumerator _Animation()
	{
		yield return new WaitForSeconds( 0.1f );

		for( int i=0; i < text.Length; ++i )
		{
			iTween.ColorTo( text[i] , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 1.0f ) , iTween.PARAM_LIST.TIME , APPEAR_TIME ) );
			// MoveFrom starts each piece MOVE_DISTANCE higher in local Y and settles it back in
			// half of APPEAR_TIME, and the delay of APPEAR_INTERVAL * i staggers the pieces, so
			// with defaults piece i=3 starts its drop 0.3 s after piece 0.
			iTween.MoveFrom( text[i] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.Y , MOVE_DISTANCE , iTween.PARAM_LIST.TIME , APPEAR_TIME * 0.5f , iTween.PARAM_LIST.DELAY , APPEAR_INTERVAL * i ) );
		}

		// With defaults this waits 0.75 + 0.1 + 0.5 = 1.35 s before the fade-out starts.
		yield return new WaitForSeconds( APPEAR_TIME + APPEAR_INTERVAL + WAIT_TIME );

		for( int i=0; i < text.Length; ++i )
		{
			iTween.ColorTo( text[i] , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 0.0f ) , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		}

		// Waits out the 0.2 s fade plus 0.5 s before removing the object.
		yield return new WaitForSeconds( FADE_OUT + 0.5f );

		DestroyObject( gameObject );

	}
}
