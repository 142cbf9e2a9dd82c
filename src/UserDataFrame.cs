/*
 * Shows a player's title, name and colour and, when a ball number is set, draws that ball at an
 * anchor on every frame. SetData fetches the mesh and material from BallListManager. LateUpdate
 * then draws them with Graphics.DrawMesh rather than through a renderer component.
 */
using UnityEngine;

/// <summary>
/// ユーザーデータ表示フレームクラス
/// </summary>
public class UserDataFrame : MonoBehaviour
{
	[SerializeField]
	[Header("称号")]
	private TextMesh titleText;

	[SerializeField]
	[Header("名前")]
	private TextMesh nameText;

	[SerializeField]
	[Header("プレイヤー色")]
	private tk2dSlicedSprite []colorTex;

	[SerializeField]
	[Header("ボールアンカー")]
	private Transform ballAnchor;

	[SerializeField]
	[Header("終わりオブジェ")]
	private GameObject exitObj;

	[SerializeField]
	[Header("フレームサイズ")]
	private Vector2 frameSize = new Vector2( 75f , 105.0f );
	public Vector2 FrameSize { get { return frameSize; } }

	[SerializeField]
	[Header("ボール表示サイズ")]
	private float BALL_SHOW_SIZE = 100.0f;

	/// <summary>
	/// ボール番号
	/// </summary>
	private int showNo = -1;

	/// <summary>
	/// 表示メッシュ
	/// </summary>
	private Mesh showMesh;

	/// <summary>
	/// 表示マテリアル
	/// </summary>
	private Material showMaterial;

	/// <summary>
	/// データ設定
	/// </summary>
	/// <param name="_title">称号</param>
	/// <param name="_name">名前</param>
	/// <param name="_ballNo">ボール番号</param>
	public void SetData( string _title , string _name , int _ballNo = -1 )
	{
		titleText.text = _title;
		nameText.text = _name;
		showNo = _ballNo;
		// -1 means no ball. In that case the earlier mesh and material are kept but not drawn.
		if( showNo != -1 )
		{
			showMaterial = SingletonCustom<BallListManager>.Instance.GetMaterial( _ballNo );
			showMesh = SingletonCustom<BallListManager>.Instance.GetMesh( _ballNo );
		}
	}

	// 毎フレーム更新
	void LateUpdate () 
	{
		if( showNo != -1 )
		{
			if( showMesh != null )
			{
				if( showMaterial != null )
				{
					if( exitObj == null || !exitObj.activeSelf )
					{
						// Graphics.DrawMesh draws for one frame only, so the call repeats every
						// LateUpdate and is skipped while exitObj is active. The scale follows
						// this object's lossy x scale; for example, 0.01 times 100 gives 1.
						Graphics.DrawMesh( showMesh , Matrix4x4.TRS( ballAnchor.position , Quaternion.Euler( GameDataParams.GetBallData( showNo ).eulerAngles ) , Vector3.one * transform.lossyScale.x * BALL_SHOW_SIZE ) , showMaterial , 0 );
					}
				}
			}
		}
	}

	/// <summary>
	/// プレイヤー色設定
	/// </summary>
	/// <param name="_playerNo">プレイヤー番号</param>
	public void SetPlayerColor( int _playerNo )
	{
		// Same colour rule as the score frame: non-players in single mode get the last palette
		// entry, and every sliced sprite receives the same colour.
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.SINGLE ) && !SingletonCustom< MainPlayerManager >.Instance.IsPlayer( _playerNo ) )
		{
			for( int i = 0 ; i < colorTex.Length ; i ++ )
			{
				colorTex[i].color = GameDataParams.PlayerColor[ GameDataParams.PlayerColor.Length - 1 ];
			}
		}
		else
		{
			for( int i = 0 ; i < colorTex.Length ; i ++ )
			{
				colorTex[i].color = GameDataParams.PlayerColor[ _playerNo ];
			}
		}
	}
}
