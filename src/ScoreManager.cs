using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スコア管理クラス
/// Holds one ScoreData per member (member = turn index) and the in-game score boards, which are
/// children of this object so that moving it moves them all.
/// </summary>
public class ScoreManager : SingletonCustom<ScoreManager>
{
	/// <summary>
	/// ピンの本数
	/// </summary>
	private const int PIN_NUM = 10;

	/// <summary>
	/// 1フレームの最大投球数(最終フレーム)
	/// </summary>
	private const int THROW_MAX = 3;

	/// <summary>
	/// 失格になるファール数
	/// </summary>
	private const int DISQUALIFICATION_FOUL_NUM = 3;

	/// <summary>
	/// ピンの列番号 (pins 1..10 = index 0..9, rows 1 / 2 3 / 4 5 6 / 7 8 9 10)
	/// </summary>
	private static readonly int[] PIN_ROW = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3 };

	/// <summary>
	/// ピンの列内の位置
	/// </summary>
	private static readonly int[] PIN_COLUMN = { 0, 0, 1, 0, 1, 2, 0, 1, 2, 3 };


	/// <summary>
	/// 1フレームのデータ
	/// </summary>
	public class FrameData
	{
		/// <summary>
		/// 投球ごとの倒れたピン数
		/// </summary>
		private int[] fallNum = new int[THROW_MAX];

		/// <summary>
		/// 投球後に立っているピン (true = standing)
		/// </summary>
		private bool[][] pinStand = new bool[THROW_MAX][];

		/// <summary>
		/// 投球ごとのガター
		/// </summary>
		private bool[] gutter = new bool[THROW_MAX];

		private int throwNum;

		/// <summary>
		/// スコア確定
		/// </summary>
		private bool isCompSetting;

		/// <summary>
		/// このフレームまでの合計 (-1 until the frame is settled)
		/// </summary>
		private int totalScore = -1;

		/// <summary>
		/// 投球数
		/// </summary>
		public int ThrowNum { get { return throwNum; } }

		/// <summary>
		/// 投球の記録
		/// _pinStand is the whole rack after the throw (true = standing). Pins down on this throw
		/// are those standing before it less those standing now; a fresh rack starts with 10.
		/// Recording throw _throwNo drops any later throw of this frame.
		/// </summary>
		public void SetThrow( int _throwNo, bool[] _pinStand, bool _gutter )
		{
			bool fresh = IsFreshRack( _throwNo );
			int beforeNum = fresh ? PIN_NUM : GetStandNum( _throwNo - 1 );

			bool[] stand;
			if( _pinStand != null )
			{
				stand = (bool[])_pinStand.Clone();
			}
			else
			{
				// No pin data: nothing fell.
				stand = new bool[PIN_NUM];
				for( int i = 0 ; i < stand.Length ; i++ )
				{
					stand[i] = fresh || pinStand[_throwNo - 1][i];
				}
			}

			int fall = beforeNum - CountStand( stand );
			fallNum[_throwNo] = fall < 0 ? 0 : fall;
			pinStand[_throwNo] = stand;
			gutter[_throwNo] = _gutter;
			throwNum = _throwNo + 1;
		}

		/// <summary>
		/// 合計スコアの設定 (ScoreData computes it for the whole sheet)
		/// </summary>
		public void SetTotalScore( bool _comp, int _total )
		{
			isCompSetting = _comp;
			totalScore = _comp ? _total : -1;
		}

		/// <summary>
		/// 倒れたピン数 (0 for a throw not made yet)
		/// </summary>
		public int GetFallNum( int _throwNo )
		{
			if( !IsThrow( _throwNo ) )
			{
				return 0;
			}
			return fallNum[_throwNo];
		}

		/// <summary>
		/// 投球後に立っているピン数
		/// </summary>
		private int GetStandNum( int _throwNo )
		{
			if( !IsThrow( _throwNo ) )
			{
				return PIN_NUM;
			}
			return CountStand( pinStand[_throwNo] );
		}

		/// <summary>
		/// 投球前に10本全て立っていたか (throw 0, or every pin down after the previous throw)
		/// </summary>
		private bool IsFreshRack( int _throwNo )
		{
			return _throwNo == 0 || GetStandNum( _throwNo - 1 ) == 0;
		}

		/// <summary>
		/// ストライク: 10本立っている状態から全て倒した
		/// </summary>
		public bool IsStrike( int _throwNo )
		{
			return IsThrow( _throwNo ) && IsFreshRack( _throwNo ) && GetStandNum( _throwNo ) == 0;
		}

		/// <summary>
		/// スペア: 残りのピンを全て倒した
		/// </summary>
		public bool IsSpare( int _throwNo )
		{
			return IsThrow( _throwNo ) && !IsFreshRack( _throwNo ) && GetStandNum( _throwNo ) == 0;
		}

		/// <summary>
		/// ガター
		/// </summary>
		public bool IsGutter( int _throwNo )
		{
			return IsThrow( _throwNo ) && gutter[_throwNo];
		}

		/// <summary>
		/// スプリット: 10本の状態からの投球でヘッドピンが倒れ、残りが離れた2つ以上の塊になった
		/// </summary>
		public bool IsSplit( int _throwNo )
		{
			if( !IsThrow( _throwNo ) || !IsFreshRack( _throwNo ) )
			{
				return false;
			}
			bool[] stand = pinStand[_throwNo];
			if( stand == null || stand.Length != PIN_NUM || stand[0] )
			{
				return false;
			}
			return CountPinGroup( stand ) >= 2;
		}

		/// <summary>
		/// スコア確定しているか
		/// </summary>
		public bool IsCompSetting()
		{
			return isCompSetting;
		}

		/// <summary>
		/// このフレームまでの合計スコア (-1 while not settled)
		/// </summary>
		public int GetTotalScore()
		{
			return totalScore;
		}

		private bool IsThrow( int _throwNo )
		{
			return _throwNo >= 0 && _throwNo < throwNum;
		}
	}


	/// <summary>
	/// 1人分のスコアデータ
	/// </summary>
	public class ScoreData
	{
		/// <summary>
		/// フレームリスト
		/// </summary>
		public FrameData[] frameList;

		/// <summary>
		/// ファール数 (cumulative; never reset)
		/// </summary>
		private int foulCnt;

		public ScoreData( int _frameNum )
		{
			frameList = new FrameData[_frameNum];
			for( int i = 0 ; i < frameList.Length ; i++ )
			{
				frameList[i] = new FrameData();
			}
		}

		/// <summary>
		/// 最終フレーム
		/// </summary>
		private FrameData LastFrame { get { return frameList[frameList.Length - 1]; } }

		/// <summary>
		/// 投球の記録
		/// </summary>
		public void SetThrow( int _frameNo, int _throwNo, bool[] _pinStand, bool _gutter )
		{
			if( _frameNo < 0 || _frameNo >= frameList.Length )
			{
				return;
			}
			FrameData frame = frameList[_frameNo];
			// Throws arrive in order; a throw may be recorded again but none skipped.
			if( _throwNo < 0 || _throwNo >= THROW_MAX || _throwNo > frame.ThrowNum )
			{
				return;
			}
			frame.SetThrow( _throwNo, _pinStand, _gutter );

			UpdateTotalScore();
		}

		/// <summary>
		/// 各フレームの合計スコアを計算し直す
		/// Strike = 10 + next two throws, spare = 10 + next throw, open = its two throws; the last
		/// frame is the sum of its throws. A frame is settled only when its bonus throws exist, and
		/// every frame after an unsettled one stays unsettled.
		/// </summary>
		private void UpdateTotalScore()
		{
			// 全投球を順に並べる
			List<int> fallList = new List<int>();
			int[] frameTop = new int[frameList.Length];
			for( int i = 0 ; i < frameList.Length ; i++ )
			{
				frameTop[i] = fallList.Count;
				for( int j = 0 ; j < frameList[i].ThrowNum ; j++ )
				{
					fallList.Add( frameList[i].GetFallNum( j ) );
				}
			}

			int total = 0;
			bool comp = true;
			for( int i = 0 ; i < frameList.Length ; i++ )
			{
				int score = comp ? GetFrameScore( i, fallList, frameTop[i] ) : -1;
				if( score < 0 )
				{
					comp = false;
				}
				else
				{
					total += score;
				}
				frameList[i].SetTotalScore( comp, total );
			}
		}

		/// <summary>
		/// 1フレームの得点 (-1 while not settled)
		/// </summary>
		private int GetFrameScore( int _frameNo, List<int> _fallList, int _top )
		{
			FrameData frame = frameList[_frameNo];
			if( _frameNo == frameList.Length - 1 )
			{
				if( !IsLastFrameEnd() )
				{
					return -1;
				}
				int sum = 0;
				for( int i = 0 ; i < frame.ThrowNum ; i++ )
				{
					sum += frame.GetFallNum( i );
				}
				return sum;
			}

			if( frame.IsStrike( 0 ) )
			{
				if( _fallList.Count < _top + 3 )
				{
					return -1;
				}
				return PIN_NUM + _fallList[_top + 1] + _fallList[_top + 2];
			}
			if( frame.ThrowNum < 2 )
			{
				return -1;
			}
			if( frame.IsSpare( 1 ) )
			{
				if( _fallList.Count < _top + 3 )
				{
					return -1;
				}
				return PIN_NUM + _fallList[_top + 2];
			}
			return frame.GetFallNum( 0 ) + frame.GetFallNum( 1 );
		}

		/// <summary>
		/// 最終フレームの投球が終わったか (two throws, or three after a strike or spare)
		/// </summary>
		private bool IsLastFrameEnd()
		{
			FrameData frame = LastFrame;
			if( frame.ThrowNum >= THROW_MAX )
			{
				return true;
			}
			return frame.ThrowNum == 2 && !IsCanThreeThrow();
		}

		/// <summary>
		/// 最終フレームで3投目を投げられるか
		/// </summary>
		public bool IsCanThreeThrow()
		{
			FrameData frame = LastFrame;
			return frame.IsStrike( 0 ) || frame.IsSpare( 1 );
		}

		/// <summary>
		/// プレイ終了 (last frame done, or disqualified)
		/// </summary>
		public bool IsPlayFinish()
		{
			return IsLastFrameEnd() || IsDisqualification();
		}

		/// <summary>
		/// 合計スコア: the total of the last settled frame, -1 before any
		/// </summary>
		public int GetTotalScore()
		{
			int total = -1;
			for( int i = 0 ; i < frameList.Length ; i++ )
			{
				if( !frameList[i].IsCompSetting() )
				{
					break;
				}
				total = frameList[i].GetTotalScore();
			}
			return total;
		}

		/// <summary>
		/// 連続ストライク数: strikes in a row up to and including the latest throw, across frames
		/// and the last frame's bonus throws (a perfect game is frame count + 2)
		/// </summary>
		public int GetContinuousStrikeNum()
		{
			int cnt = 0;
			for( int i = 0 ; i < frameList.Length ; i++ )
			{
				for( int j = 0 ; j < frameList[i].ThrowNum ; j++ )
				{
					cnt = frameList[i].IsStrike( j ) ? cnt + 1 : 0;
				}
			}
			return cnt;
		}

		/// <summary>
		/// ファール数加算
		/// </summary>
		public void AddFoulCnt()
		{
			foulCnt++;
		}

		/// <summary>
		/// ファール数
		/// </summary>
		public int GetFoulCnt()
		{
			return foulCnt;
		}

		/// <summary>
		/// 失格 (3 fouls; stays once reached)
		/// </summary>
		public bool IsDisqualification()
		{
			return foulCnt >= DISQUALIFICATION_FOUL_NUM;
		}
	}


	[SerializeField]
	[Header("表示フレーム数")]
	private int showFrameNum = 7;

	[SerializeField]
	[Header("スコアボード間隔")]
	private float boardSpace = 146.0f;

	/// <summary>
	/// メンバーごとのスコアデータ
	/// </summary>
	private ScoreData[] scoreDataList = new ScoreData[0];

	/// <summary>
	/// メンバーごとのスコアボード
	/// </summary>
	private ScoreBoard[] boardList = new ScoreBoard[0];

	/// <summary>
	/// 初期化
	/// Must run after MainPlayerManager.Init, whose MemberOlder gives each board's player number.
	/// </summary>
	/// <param name="_memberNum">メンバー数</param>
	/// <param name="_frameNum">フレーム数</param>
	/// <param name="_result">ScoreBoard.Init's _result</param>
	public void Init( int _memberNum, int _frameNum, bool _result )
	{
		// 作り直し
		for( int i = 0 ; i < boardList.Length ; i++ )
		{
			if( boardList[i] != null )
			{
				Destroy( boardList[i].gameObject );
			}
		}

		int[] memberOlder = SingletonCustom<MainPlayerManager>.Instance.MemberOlder;
		scoreDataList = new ScoreData[_memberNum];
		boardList = new ScoreBoard[_memberNum];
		for( int i = 0 ; i < _memberNum ; i++ )
		{
			scoreDataList[i] = new ScoreData( _frameNum );

			// Boards stack downward from this object.
			boardList[i] = ( Instantiate( Resources.Load( "UI/ScoreBoard/ScoreBoard" ), transform.position, Quaternion.identity, transform ) as GameObject ).GetComponent<ScoreBoard>();
			boardList[i].transform.SetLocalPosition( 0f, -boardSpace * i, 0f );
			boardList[i].Init( _frameNum, memberOlder != null && i < memberOlder.Length ? memberOlder[i] : i, Mathf.Min( _frameNum, showFrameNum ), _result );
		}
	}

	/// <summary>
	/// スコア設定
	/// </summary>
	/// <param name="_member">メンバー番号</param>
	/// <param name="_frameNo">フレーム番号</param>
	/// <param name="_throwNo">投球番号</param>
	/// <param name="_pinStand">立っているピン (10 entries, true = standing)</param>
	/// <param name="_gutter">ガター</param>
	public void SetScore( int _member, int _frameNo, int _throwNo, bool[] _pinStand, bool _gutter )
	{
		if( !IsMember( _member ) )
		{
			return;
		}
		scoreDataList[_member].SetThrow( _frameNo, _throwNo, _pinStand, _gutter );

		// ボード更新
		if( GetBoard( _member ) != null )
		{
			GetBoard( _member ).SetData( scoreDataList[_member], _frameNo );
		}
	}

	/// <summary>
	/// スコアデータ取得
	/// </summary>
	public ScoreData GetScoreData( int _member )
	{
		return scoreDataList[_member];
	}

	/// <summary>
	/// 合計スコア取得 (-1 before any frame is settled)
	/// </summary>
	public int GetTotalScore( int _member )
	{
		return scoreDataList[_member].GetTotalScore();
	}

	/// <summary>
	/// 最終フレームで3投目を投げられるか
	/// </summary>
	public bool IsCanThreeThrow( int _member )
	{
		return scoreDataList[_member].IsCanThreeThrow();
	}

	/// <summary>
	/// プレイ終了したか (last frame done, disqualified, or disconnected in a real-time match)
	/// </summary>
	public bool IsPlayFinish( int _member )
	{
		if( scoreDataList[_member].IsPlayFinish() )
		{
			return true;
		}
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.REAL_TIME ) &&
			_member < Scene_RoomMatch.playerDataList.Count &&
			!Scene_RoomMatch.playerDataList[_member].connect )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ファール数加算
	/// </summary>
	public void AddFoulCnt( int _member )
	{
		if( !IsMember( _member ) )
		{
			return;
		}
		scoreDataList[_member].AddFoulCnt();
	}

	/// <summary>
	/// ファール数取得
	/// </summary>
	public int GetFoulCnt( int _member )
	{
		if( !IsMember( _member ) )
		{
			return 0;
		}
		return scoreDataList[_member].GetFoulCnt();
	}

	/// <summary>
	/// 失格か
	/// </summary>
	public bool IsDisqualification( int _member )
	{
		return scoreDataList[_member].IsDisqualification();
	}

	/// <summary>
	/// スコアボード取得
	/// </summary>
	public ScoreBoard GetBoard( int _member )
	{
		return boardList[_member];
	}

	/// <summary>
	/// スコアボードの親を変更 (keeps its world position)
	/// </summary>
	public void SetParent( int _member, Transform _parent )
	{
		boardList[_member].transform.SetParent( _parent );
	}

	/// <summary>
	/// スコアボードの移動 (world position)
	/// </summary>
	public void MoveSocreBoard( int _member, Vector3 _pos )
	{
		boardList[_member].transform.position = _pos;
	}

	/// <summary>
	/// スコアボードの大きさ設定
	/// </summary>
	public void SetScal( int _member, float _scale )
	{
		boardList[_member].transform.SetLocalScale( _scale, _scale, _scale );
	}

	/// <summary>
	/// スコアボードの表示タイプ変更
	/// </summary>
	public void ChangeShowType( int _member, int _type )
	{
		boardList[_member].ChangeShowType( _type );
	}

	/// <summary>
	/// スコアボードの表示フレーム位置更新
	/// </summary>
	public void UpdateFramePos( int _member, int _frameNo )
	{
		boardList[_member].UpdateFramePos( _frameNo );
	}

	private bool IsMember( int _member )
	{
		return _member >= 0 && _member < scoreDataList.Length;
	}

	/// <summary>
	/// 立っているピン数
	/// </summary>
	private static int CountStand( bool[] _pinStand )
	{
		if( _pinStand == null )
		{
			return PIN_NUM;
		}
		int cnt = 0;
		for( int i = 0 ; i < _pinStand.Length ; i++ )
		{
			if( _pinStand[i] )
			{
				cnt++;
			}
		}
		return cnt;
	}

	/// <summary>
	/// 隣り合うピンか: side by side in a row while the pin immediately ahead of and between them
	/// stands, front/back neighbours in the next row, or one straight behind the other two rows
	/// back (nothing stands between those)
	/// </summary>
	private static bool IsNextPin( int _a, int _b, bool[] _pinStand )
	{
		int rowA = PIN_ROW[_a];
		int rowB = PIN_ROW[_b];
		int colA = PIN_COLUMN[_a];
		int colB = PIN_COLUMN[_b];
		if( rowA == rowB )
		{
			return Mathf.Abs( colA - colB ) == 1 && _pinStand[PinIndex( rowA - 1, Mathf.Min( colA, colB ) )];
		}
		if( rowA > rowB )
		{
			return IsNextPin( _b, _a, _pinStand );
		}
		// pin (row, col) stands in front of (row + 1, col) and (row + 1, col + 1), and straight
		// ahead of (row + 2, col + 1)
		if( rowB == rowA + 1 )
		{
			return colB == colA || colB == colA + 1;
		}
		return rowB == rowA + 2 && colB == colA + 1;
	}

	/// <summary>
	/// 列と列内の位置のピン番号
	/// </summary>
	private static int PinIndex( int _row, int _col )
	{
		return _row * ( _row + 1 ) / 2 + _col;
	}

	/// <summary>
	/// 立っているピンの塊の数
	/// </summary>
	private static int CountPinGroup( bool[] _pinStand )
	{
		bool[] check = new bool[PIN_NUM];
		Stack<int> stack = new Stack<int>();
		int group = 0;
		for( int i = 0 ; i < PIN_NUM ; i++ )
		{
			if( !_pinStand[i] || check[i] )
			{
				continue;
			}
			group++;
			check[i] = true;
			stack.Push( i );
			while( stack.Count > 0 )
			{
				int pin = stack.Pop();
				for( int j = 0 ; j < PIN_NUM ; j++ )
				{
					if( _pinStand[j] && !check[j] && IsNextPin( pin, j, _pinStand ) )
					{
						check[j] = true;
						stack.Push( j );
					}
				}
			}
		}
		return group;
	}
}
