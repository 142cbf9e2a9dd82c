/*
 * Shows the time-over banner. StartProduction plays a bad-shot sound and fades the backing in. It
 * shows one of two text sprites chosen by _kind and fades the texts in after a short delay. After
 * a hold, it fades everything out and slides the text anchor left. All tweens are scheduled at
 * once through delays, and the total duration is returned for the caller to wait on. colorBuf is
 * sized in Awake, so StartProduction relies on Awake having run.
 */
using UnityEngine;

public class TimeOverProduction : MonoBehaviour {

	// 下敷き
	[SerializeField][Header("下敷き")]
	tk2dSlicedController back;

	// 文字アンカー
	[SerializeField][Header("文字アンカー")]
	Transform textAnchor;

	// 文字
	[SerializeField][Header("文字")]
	tk2dSpriteController[] text;
	/// <summary>
	/// Half of this value offsets both anchor slide targets.
	/// </summary>
	float textLength;
	/// <summary>
	/// Per-text colour targets, reused first with alpha 1 for the fade-in and then with alpha 0 for
	/// the fade-out.
	/// </summary>
	Color[] colorBuf;

	// フェード時間
	[SerializeField][Header("フェード時間")]
	float FADE_TIME = 0.2f;

	// 文字フェードイン時間
	[SerializeField][Header("文字フェードイン時間")]
	float TEXT_FADE_IN_TIME = 0.1f;

	// 表示時間
	[SerializeField][Header("表示時間")]
	float SHOW_TIME = 0.4f;

	void Awake()
	{
		colorBuf = new Color[text.Length];
	}

	public float StartProduction( int _kind )
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SHOT_BAD , false , 0.0f , 1.0f , 1.0f , 0.0f );

		// Resetting alpha and stopping running tweens makes a repeated call restart from
		// transparent instead of blending with an earlier call's delayed tweens.
		back.ColorA = 0.0f;
		iTween.Stop( back.gameObject );
		iTween.ColorTo( back.gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , ColorPalet.white , iTween.PARAM_LIST.TIME , FADE_TIME ) );

		// _kind 0 shows text[0], and any other value shows text[1], so the array needs at least
		// two entries.
		if( _kind == 0 )
		{
			text[0].gameObject.SetActive( true );
			text[1].gameObject.SetActive( false );
		}
		else
		{
			text[0].gameObject.SetActive( false );
			text[1].gameObject.SetActive( true );
		}

		for( int i=0; i < text.Length; ++i )
		{
			iTween.Stop( text[i].gameObject );
			// Keeps each sprite's RGB, targets alpha 1 and starts from transparent. The delay of
			// FADE_TIME - TEXT_FADE_IN_TIME (0.1 s by default) makes the text finish fading in at
			// 0.2 s, together with the backing.
			colorBuf[i] = text[i].Color;
			colorBuf[i].a = 1.0f;
			text[i].ColorA = 0.0f;
			iTween.ColorTo( text[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , colorBuf[i] ,
				                                              iTween.PARAM_LIST.TIME , TEXT_FADE_IN_TIME ,
			                                                  iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );
		}
		iTween.MoveTo( textAnchor.gameObject , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true ,
			                                                iTween.PARAM_LIST.X , -textLength * 0.5f ,
			                                                iTween.PARAM_LIST.TIME , FADE_TIME ,
		                                                    iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );

		// The fade-out is queued now with a delay of FADE_TIME + SHOW_TIME, 0.6 s by default, so
		// it ends at 0.8 s.
		iTween.ColorTo( back.gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , new Color( 1.0f , 1.0f , 1.0f , 0.0f ) ,
			                                             iTween.PARAM_LIST.TIME , FADE_TIME ,
		                                                 iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );
		for( int i=0; i < text.Length; ++i )
		{
			colorBuf[i].a = 0.0f;
			iTween.ColorTo( text[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , colorBuf[i] ,
				                                              iTween.PARAM_LIST.TIME , FADE_TIME ,
			                                                  iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );
		}
		iTween.MoveTo( textAnchor.gameObject , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true ,
			                                                iTween.PARAM_LIST.X , -1000.0f - textLength * 0.5f ,
			                                                iTween.PARAM_LIST.TIME , FADE_TIME ,
		                                                    iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );

		// With defaults this returns 0.2 + 0.4 * 2 = 1.0 s, while the last tweens end at 0.8 s.
		return FADE_TIME + SHOW_TIME * 2;
	}
}
