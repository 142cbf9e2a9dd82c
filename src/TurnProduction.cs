/*
 * Shows the turn banner. StartProduction chooses the player label's texture and colour from the
 * game mode and whose turn it is. It lays the two text sprites side by side and slides their
 * anchor in from the right while the texts and backing fade in. After a hold, it fades everything
 * out, slides the anchor off to the left and returns the total duration. StartProductionUserData
 * separately fades a user-data frame in and out on the same timing. colorBuf is sized in Awake,
 * which must run before StartProduction.
 */
using UnityEngine;

public class TurnProduction : MonoBehaviour {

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
	/// Combined width of text[0] and text[1], recomputed on each StartProduction call and used to
	/// place the anchor.
	/// </summary>
	float textLength;
	Color[] colorBuf;

	// ユーザーデータ
	[SerializeField][Header("ユーザーデータ")]
	UserDataFrame userDataFrame;
	[SerializeField][Header("ユーザーデータ画像")]
	tk2dSlicedController[] userDataFrameTex;
	[SerializeField][Header("ユーザーデータ文字")]
	TextMesh[] userDataFrameText;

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

	/// <summary>
	/// Independent of StartProduction, so a caller wanting both effects calls both methods.
	/// </summary>
	public void StartProductionUserData( int _playerNo , string _title , string _name )
	{
		userDataFrame.gameObject.SetActive( true );
		userDataFrame.SetData( _title , _name , -1 );
		userDataFrame.SetPlayerColor( _playerNo );
		Color buf;

		// Uses the banner text's fade-in timing: each image starts transparent and reaches full
		// alpha 0.1 s later (FADE_TIME - TEXT_FADE_IN_TIME) over TEXT_FADE_IN_TIME.
		for( int i=0; i < userDataFrameTex.Length; ++i )
		{
			iTween.Stop( userDataFrameTex[i].gameObject );
			buf = userDataFrameTex[i].Color;
			buf.a = 1.0f;
			userDataFrameTex[i].ColorA = 0.0f;
			iTween.ColorTo( userDataFrameTex[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , buf ,
				                                                          iTween.PARAM_LIST.TIME , TEXT_FADE_IN_TIME ,
			                                                              iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );
		}
		for( int i=0; i < userDataFrameText.Length; ++i )
		{
			iTween.Stop( userDataFrameText[i].gameObject );
			// TextMesh colour is assigned directly: it is set to alpha 0 now, and alpha 1 is the
			// tween target.
			buf = userDataFrameText[i].color;
			buf.a = 0.0f;
			userDataFrameText[i].color = buf;
			buf.a = 1.0f;
			iTween.ColorTo( userDataFrameText[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , buf ,
				                                                           iTween.PARAM_LIST.TIME , TEXT_FADE_IN_TIME ,
			                                                               iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );
		}

		// The fade-out is queued immediately with a delay of FADE_TIME + SHOW_TIME, so only the
		// RGB read here matters; alpha is forced to 0.
		for( int i=0; i < userDataFrameTex.Length; ++i )
		{
			buf = userDataFrameTex[i].Color;
			buf.a = 0.0f;
			iTween.ColorTo( userDataFrameTex[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , buf ,
				                                                          iTween.PARAM_LIST.TIME , FADE_TIME ,
			                                                              iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );
		}
		for( int i=0; i < userDataFrameText.Length; ++i )
		{
			buf = userDataFrameText[i].color;
			buf.a = 0.0f;
			iTween.ColorTo( userDataFrameText[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , buf ,
				                                                           iTween.PARAM_LIST.TIME , FADE_TIME ,
			                                                               iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );
		}
	}

	public float StartProduction( int _playerNo )
	{
		// Resetting alpha and stopping earlier tweens lets a repeat call restart cleanly.
		back.ColorA = 0.0f;
		iTween.Stop( back.gameObject );
		iTween.ColorTo( back.gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , ColorPalet.white , iTween.PARAM_LIST.TIME , FADE_TIME ) );

		// In REAL_TIME mode, a _playerNo equal to GetPlayerNum(_offset: false) gets network
		// texture 0 in white. Any other value gets "tex_player_" + _playerNo and keeps its current
		// colour.
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.REAL_TIME ) )
		{
			if( _playerNo == GameSaveData.GetPlayerNum( _offset: false ) )
			{
				text[0].TextureName = "tex_player_network_" + 0;
				text[0].Color = ColorPalet.white;
			}
			else
			{
				text[0].TextureName = "tex_player_" + _playerNo;
			}
		}
		else
		{
			// In other modes, when MemberNum equals the player count, the label uses the numbered
			// local texture. Otherwise it uses the numbered network texture: player 0 turns white,
			// and other players get a purple in SINGLE mode or PlayerColor[1] in other modes.
			if( SingletonCustom<MainPlayerManager>.Instance.MemberNum == GameSaveData.GetPlayerNum( _offset: false ) )
			{
				text[0].TextureName = "tex_player_" + _playerNo;
			}
			else
			{
				text[0].TextureName = "tex_player_network_" + _playerNo;
				if( _playerNo == 0 )
				{
					text[0].Color = ColorPalet.white;

					Debug.Log( "あなたの番" );
				}
				else
				{
					if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) )
					{
						// Colour of roughly (0.78, 0.25, 1.0) with full alpha.
						text[0].Color = new Color( 199.0f / 255.0f , 64.0f / 255.0f , 255.0f / 255.0f , 1.0f );
					}
					else
					{
						text[0].Color = GameDataParams.PlayerColor[1];
					}

					Debug.Log( "あいての番" );
				}
			}
		}

		// Places text[0] at half its width and text[1] at text[0]'s full width, then sums both
		// widths. For example, widths of 300 and 200 give positions 150 and 300 and a textLength
		// of 500.
		textLength = text[0].GetSize().x;
		text[0].transform.SetLocalPositionX( textLength * 0.5f );
		text[1].transform.SetLocalPositionX( textLength );
		textLength += text[1].GetSize().x;

		iTween.Stop( textAnchor.gameObject );
		// With a textLength of 500, the anchor starts at 750, slides to -250 and finally exits to
		// -1250.
		textAnchor.SetLocalPositionX( 1000.0f - textLength * 0.5f );

		for( int i=0; i < text.Length; ++i )
		{
			iTween.Stop( text[i].gameObject );
			colorBuf[i] = text[i].Color;
			colorBuf[i].a = 1.0f;
			text[i].ColorA = 0.0f;
			iTween.ColorTo( text[i].gameObject , iTween.Hash( iTween.PARAM_LIST.COLOR , colorBuf[i] ,
				                                              iTween.PARAM_LIST.TIME , TEXT_FADE_IN_TIME ,
			                                                  iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );
		}
		// The entry slide starts together with the text fade-in, 0.1 s in by default, and lasts
		// FADE_TIME.
		iTween.MoveTo( textAnchor.gameObject , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true ,
			                                                iTween.PARAM_LIST.X , -textLength * 0.5f ,
			                                                iTween.PARAM_LIST.TIME , FADE_TIME ,
		                                                    iTween.PARAM_LIST.DELAY , FADE_TIME - TEXT_FADE_IN_TIME ) );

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
		// The exit slide moves the anchor a further 1000 units left, timed with the fade-out.
		iTween.MoveTo( textAnchor.gameObject , iTween.Hash( iTween.PARAM_LIST.IS_LOCAL , true ,
			                                                iTween.PARAM_LIST.X , -1000.0f - textLength * 0.5f ,
			                                                iTween.PARAM_LIST.TIME , FADE_TIME ,
		                                                    iTween.PARAM_LIST.DELAY , FADE_TIME + SHOW_TIME ) );

		// The returned duration, 1.0 s with defaults, is computed the same way as the time-over
		// banner's.
		return FADE_TIME + SHOW_TIME * 2;
	}
}
