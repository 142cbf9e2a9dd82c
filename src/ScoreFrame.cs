/*
 * Draws one frame cell of a score sheet: its 1-based number, per-throw marks, the total score,
 * foul markers and a disconnected state. SetScore reads a ScoreManager.FrameData and marks each
 * throw that it holds. It writes the total only when the data reports its setting as complete,
 * which also sets IsCompSetting. Foul and disconnect handling share the total text, moving it down
 * and recoloring it. After SetDisConnectData, SetFoulData returns at once.
 */
using UnityEngine;

/// <summary>
/// スコア表示フレームクラス
/// </summary>
public class ScoreFrame : MonoBehaviour
{
	[SerializeField]
	[Header("プレイヤー色")]
	private tk2dSprite colorTex;

	[SerializeField]
	[Header("レーン数表示")]
	private NumberSpriteManager laneNumText;

	[SerializeField]
	[Header("スコア表示")]
	private NumberSpriteManager[] scoreText;

	[SerializeField]
	[Header("スプリット表示")]
	private GameObject []splitObj;

	[SerializeField]
	[Header("総合スコア表示")]
	private NumberSpriteManager totalScoreText;

	[SerializeField]
	[Header("スペア表示")]
	private GameObject[] spareObj;

	[SerializeField]
	[Header("ストライク表示")]
	private GameObject [] strikeObj;

	[SerializeField]
	[Header("ファール表示リスト")]
	private GameObject[] foulTexList;

	[SerializeField]
	[Header("フレームサイズ")]
	private Vector2 frameSize = new Vector2( 75f , 105.0f );

	public Vector2 FrameSize	{ get { return frameSize; } }

	[SerializeField]
	[Header("ファール色")]
	private Color foulColor;

	public Color FoulColor{ get { return foulColor; } }



	/// <summary>
	/// フォントサイズ
	/// </summary>
	private float[] fontSize = new float[]
	{
		0.35f , 
		1.0f , 
	};


	/// <summary>
	/// フォント間隔
	/// </summary>
	private float[] fontSpace = new float[]
	{
		2.0f , 
		5.0f , 
	};


	[SerializeField]
	[Header("接続切れ表示")]
	private GameObject disConnectTex;

	private bool isCompSetting;

	public bool IsCompSetting { get { return isCompSetting;} }

	private bool isDisConnect;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="_frameNo">フレーム番号</param>
	public void Init( int _frameNo )
	{
		// Frame numbers start at 0, so index 0 shows "1". Index 0 of the size and spacing tables
		// is the small lane-number style.
		laneNumText.SetNumber( ( _frameNo + 1 ).ToString() , fontSize[0] , fontSpace[0] , NumberSpriteManager.FONT_TYPE.MAX );
	}

	/// <summary>
	/// 1フレームのスコアデータ設定
	/// </summary>
	/// <param name="_data"></param>
	public void SetScore( ScoreManager.FrameData _data )
	{
		for( int i = 0 ; i < _data.ThrowNum ; i ++ )
		{
			// Checks run in the order spare, strike, gutter, then count, so only the first one
			// that is true marks the throw. A split mark is added independently of these.
			if( _data.IsSpare( i ) )
			{
				spareObj[i].SetActive( true );
			}
			else if( _data.IsStrike( i ) )
			{
				strikeObj[i].SetActive( true );

			}
			else if( _data.IsGutter( i ) )
			{
				// A gutter shows "g" on the first throw and "m" on later throws. A zero count that
				// is not a gutter also shows "m".
				if( i == 0 )
				{
					scoreText[i].SetNumber( "g" , fontSize[ 1 ] , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );
				}
				else
				{
					scoreText[i].SetNumber( "m" , fontSize[ 1 ] , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );
				}
			}
			else if( _data.GetFallNum( i ) > 0 )
			{
				scoreText[i].SetNumber( _data.GetFallNum( i ).ToString() , fontSize[ 1 ] , fontSpace[ 1 ] , NumberSpriteManager.FONT_TYPE.MAX );
			}
			else if( _data.GetFallNum( i ) == 0 )
			{
				scoreText[i].SetNumber( "m" , fontSize[ 1 ] , -1.0f , NumberSpriteManager.FONT_TYPE.MAX );
			}

			if( _data.IsSplit( i ) )
			{
				splitObj[i].SetActive( true );
			}
		}
		if( _data.IsCompSetting() )
		{
			totalScoreText.SetNumber( _data.GetTotalScore().ToString() , fontSize[ 1 ] , fontSpace[ 1 ] , NumberSpriteManager.FONT_TYPE.MAX );
			isCompSetting = true;
		}
	}

	/// <summary>
	/// 総合スコアのみ設定
	/// </summary>
	/// <param name="_score"></param>
	/// <param name="_scale"></param>
	public void SetTotalScore( int _score , float _scale )
	{
		// Without foul markers, size and spacing are multiplied by _scale; for example, 1.5 gives
		// 1.5 and 7.5. When the first foul marker is showing, the unscaled size is used instead.
		if( foulTexList.Length == 0 )
		{
			totalScoreText.SetNumber( _score.ToString() , fontSize[ 1 ] * _scale , fontSpace[ 1 ] * _scale , NumberSpriteManager.FONT_TYPE.MAX );
		}
		else
		{
			if( foulTexList[ 0 ].activeSelf )
			{
				totalScoreText.SetNumber( _score.ToString() , fontSize[ 1 ] , fontSpace[ 1 ] , NumberSpriteManager.FONT_TYPE.MAX );

			}
			else
			{
				totalScoreText.SetNumber( _score.ToString() , fontSize[ 1 ] * _scale , fontSpace[ 1 ] * _scale , NumberSpriteManager.FONT_TYPE.MAX );
			}
		}
	}


	/// <summary>
	/// ファール情報設定
	/// </summary>
	/// <param name="_foulCnt">連続ファール数</param>
	public void SetFoulData( int _foulCnt )
	{
		if( isDisConnect ){ return; }

		for( int i = 0 ; i < foulTexList.Length ; i ++ )
		{
			// Markers below the count are shown and the rest are hidden. For example, a count of 2
			// with three markers shows the first two.
			foulTexList[i].SetActive( i < _foulCnt );
		}

		if( foulTexList.Length != 0 )
		{
			// Any foul moves the total down. The total also takes the foul color only when the
			// last marker is showing, which means every marker is showing.
			if( foulTexList[ 0 ].activeSelf )
			{
				// ファール表示用にスコア表示位置をYだけ下げる
				totalScoreText.transform.SetLocalPositionY( -46.2f );

				// ファールゲー時には文字色をファール色に変更
				if( foulTexList[ foulTexList.Length - 1 ].activeSelf )
				{
					totalScoreText.SetColor( foulColor );
					totalScoreText.SetFontColor( foulColor  );
				}
			}
		}
	}


	/// <summary>
	/// テキストの色設定
	/// </summary>
	/// <param name="_color">色</param>
	public void SetTextColor( Color _color )
	{
		totalScoreText.SetColor( _color );
		totalScoreText.SetFontColor( _color );
	}

	/// <summary>
	/// 切断データ設定
	/// </summary>
	public void SetDisConnectData()
	{
		isDisConnect = true;
		disConnectTex.SetActive( true );

		for( int i = 0 ; i < foulTexList.Length ; i ++ )
		{
			foulTexList[i].SetActive( false );
		}
		totalScoreText.SetColor( foulColor );
		totalScoreText.SetFontColor( foulColor  );
		// ファール表示用にスコア表示位置をYだけ下げる
		totalScoreText.transform.SetLocalPositionY( -46.2f );
	}

	/// <summary>
	/// プレイヤー色設定
	/// </summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	public void SetPlayerColor( int _playerNo )
	{
		colorTex.color = GetPlayerColor( _playerNo );
	}

	/// <summary>
	/// プレイヤー色取得
	/// </summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	public Color GetPlayerColor( int _playerNo )
	{
		// In single mode, numbers that IsPlayer rejects take the last palette color. Every other
		// case indexes the palette by player number, so that number must lie within the palette.
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) )
		{
			if( !SingletonCustom< MainPlayerManager >.Instance.IsPlayer( _playerNo ) )
			{
				return GameDataParams.PlayerColor[ GameDataParams.PlayerColor.Length - 1 ];
			}
		}
		return GameDataParams.PlayerColor[ _playerNo ];
	}

}
