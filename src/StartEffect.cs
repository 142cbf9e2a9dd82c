/*
 * Plays the challenge-start intro. Start plays a start sound and runs a coroutine. The coroutine
 * drops the text pieces in while fading them in. It then sends the ball to its mirrored Y position
 * while halving its size, bursts the star effect and plays the start voice. Next it fades the
 * ball, and the texts shrink, fade and scatter outward. The GameObject is destroyed three seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class StartEffect : MonoBehaviour {

	// テキスト
	[SerializeField][Header("テキスト")]
	GameObject[] text;

	// ボール
	[SerializeField][Header("ボール")]
	GameObject ball;

	// 星エフェクト
	[SerializeField][Header("星エフェクト")]
	ParticleSystem starEffect;

	// 出現時間
	[SerializeField][Header("出現時間")]
	float APPEAR_TIME = 0.2f;

	// 待機時間
	[SerializeField][Header("待機時間")]
	float WAIT_TIME = 0.5f;

	// フェードアウト時間
	[SerializeField][Header("フェードアウト時間")]
	float FADE_OUT = 0.5f;

	// ボール移動時間
	[SerializeField][Header("ボール移動時間")]
	float BALL_MOVE_TIME = 0.5f;

	// ボールフェード時間
	[SerializeField][Header("ボールフェード時間")]
	float BALL_FADE_TIME = 0.15f;

	public void Start()
	{
		for( int i=0; i < text.Length; ++i )
		{
			iTween.Init( text[i] );
		}
		// The ball is tweened later as well, so it is prepared alongside the texts.
		iTween.Init( ball );

		StartCoroutine( _Animation() );

		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.CHALLENGE_START ,
			                                             false , 0.0f , 1.0f , 1.0f , 0.0f );
	}

	IEnumerator _Animation()
	{
		yield return new WaitForSeconds( 0.1f );

		for( int i=0; i < text.Length; ++i )
		{
			iTween.ColorTo( text[i] , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 1.0f ) , iTween.PARAM_LIST.TIME , APPEAR_TIME ) );
			// Every piece drops from 170 units above at the same moment, with no stagger, and
			// settles in half of APPEAR_TIME (0.1 s by default).
			iTween.MoveFrom( text[i] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.Y , 170.0f , iTween.PARAM_LIST.TIME , APPEAR_TIME * 0.5f ) );
		}

		yield return new WaitForSeconds( WAIT_TIME );

		iTween.ColorTo( ball , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 1.0f ) , iTween.PARAM_LIST.TIME , BALL_FADE_TIME ) );
		// The target Y is the negation of the ball's current local Y, so a ball at 200 travels
		// linearly to -200 over BALL_MOVE_TIME.
		iTween.MoveTo( ball , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.Y , ball.transform.localPosition.y * -1.0f , iTween.PARAM_LIST.TIME , BALL_MOVE_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.linear ) );
		// Halves the current X and Y scale over the same time as the move; Z is left unchanged.
		iTween.ScaleTo( ball , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , ball.transform.localScale.x * 0.5f , iTween.PARAM_LIST.Y , ball.transform.localScale.y * 0.5f , iTween.PARAM_LIST.TIME , BALL_MOVE_TIME , iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.linear ) );
		starEffect.Play();

		SingletonCustom<AudioManager>.Instance.VoicePlay( AudioManager.VOICE_GIRL_INDEX.START , false , 0.0f , 1.0f , 1.0f , 0.0f , false );

		// Starts the ball fade halfway through its move. With defaults, the fade begins at 0.25 s
		// and ends at 0.4 s, before the 0.5 s move finishes.
		yield return new WaitForSeconds( BALL_MOVE_TIME * 0.5f );

		iTween.ColorTo( ball , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 0.0f ) , iTween.PARAM_LIST.TIME , BALL_FADE_TIME ) );

		for( int i=0; i < text.Length; ++i )
		{
			iTween.ColorTo( text[i] , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 0.0f ) , iTween.PARAM_LIST.TIME , FADE_OUT ) );
			// These are absolute scale targets of 0.5, not half of each piece's current scale.
			iTween.ScaleTo( text[i] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , 0.5f , iTween.PARAM_LIST.Y , 0.5f , iTween.PARAM_LIST.Z , 0.5f , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		}

		// The indexed moves need at least five text entries, and any extra entries only fade and
		// shrink. Pieces 0/4 and 1/3 mirror each other in X, and piece 2 keeps its X and rises to
		// 270.
		iTween.MoveTo( text[0] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , -340.0f , iTween.PARAM_LIST.Y , 210.0f , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		iTween.MoveTo( text[1] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , -180.0f , iTween.PARAM_LIST.Y , 250.0f , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		iTween.MoveTo( text[2] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.Y , 270.0f , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		iTween.MoveTo( text[3] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , 180.0f , iTween.PARAM_LIST.Y , 250.0f , iTween.PARAM_LIST.TIME , FADE_OUT ) );
		iTween.MoveTo( text[4] , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true , iTween.PARAM_LIST.X , 340.0f , iTween.PARAM_LIST.Y , 210.0f , iTween.PARAM_LIST.TIME , FADE_OUT ) );

		// This fixed three-second wait does not depend on FADE_OUT.
		yield return new WaitForSeconds( 3.0f );

		DestroyObject( gameObject );
	}
}
