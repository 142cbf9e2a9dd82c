/*
 * Drives a computer-controlled bowler. Init picks a strength tier and tactic, from the rival's win
 * record in network mode and from saved settings otherwise, then copies that tier's tuning row and
 * shifts its straight-throw odds by tactic. Throw runs a coroutine that waits, targets the first
 * standing pin, chooses a straight or curving throw the current ball supports, and computes a
 * sideways start offset and an aim direction. It then perturbs that direction, slides the ball
 * over several frames and hands direction, power and type to the ball manager. Init must run
 * first, because the throw reads the strengthParams it fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//CPUの思考ルーチン
public class CpuArtificialIntelligence : MonoBehaviour
{
    private const float MISS_THROW_ROT_MAX = 1.0f;			//投球ミスした時の回転量の最大値
	/// <summary>
	/// Working copy of one table row. It is a struct, so the tactic edits in Init leave
	/// strengthParamsList untouched.
	/// </summary>
	private StrengthParams		strengthParams;
	private GameDataParams.AiTacticsType	aiTacticsType;
	private GameDataParams.AiStrength		aiStrength;
	/// <summary>
	/// Filled in step by step during _Throw and passed whole to the ball manager at its end.
	/// </summary>
	private BallThrowUI.ThrowData			throwData;

	//値の上下限
	public struct ValueLimit<T>
	{
		public T min;
		public T max;
		public ValueLimit( T _min , T _max ) { min = _min; max = _max; } 
	}
	//ランダムシード
	public struct RandomSeed<T>
	{
		public T minValue;
		public T maxValue;
		/// <summary>
		/// With _mirror, _value1 is the centre and _value2 the half-width, so (1, 0.25, true) gives
		/// min 0.75 and max 1.25. Only int and float get this; other types, and every call without
		/// _mirror, store the two values as min and max as given.
		/// </summary>
		public RandomSeed( T _value1 , T _value2 , bool _mirror = false )
		{
			if( _mirror == true )
			{
				if( typeof(T) == typeof(int) )
				{
					// Generic T allows no arithmetic, so each value is converted to int, combined
					// and converted back to T.
					minValue = (T)System.Convert.ChangeType( (int)System.Convert.ChangeType(_value1,typeof(int)) - (int)System.Convert.ChangeType(_value2,typeof(int)) , typeof(T) );
					maxValue = (T)System.Convert.ChangeType( (int)System.Convert.ChangeType(_value1,typeof(int)) + (int)System.Convert.ChangeType(_value2,typeof(int)) , typeof(T) );
				}
				else if( typeof(T) == typeof(float) )
				{
					minValue = (T)System.Convert.ChangeType( (float)System.Convert.ChangeType(_value1,typeof(float)) - (float)System.Convert.ChangeType(_value2,typeof(float)) , typeof(T) );
					maxValue = (T)System.Convert.ChangeType( (float)System.Convert.ChangeType(_value1,typeof(float)) + (float)System.Convert.ChangeType(_value2,typeof(float)) , typeof(T) );
				}
				else
				{
					minValue = _value1;
					maxValue = _value2;
				}
			}
			else
			{
				minValue = _value1;
				maxValue = _value2;
			}
		}
	}
	//強さとのパラメータ群
	public struct StrengthParams
	{
		//ストレート投球する確率
		public int							straightPer;
		//ストレート投球した場合、中心に投げる確率
		public int							straightThrowCenterPer;
		//最初の投球でストレート投球する確率
		public int							straightPerWhenFirstThrow;
		//一ピン倒れている状態のストレート投球する確率
		public int							straightPerWhenOnePin;
		//中心に投げる時の位置調整範囲
		public RandomSeed<float>			centerThrowRange;
		//投球ミスする確率
		public int							missThrowPer;
		//投球ミスした場合の投球角度
		public float						missThrowRot;
		//投球時にずれる角度
		public float						throwErrorRot;

		/// <summary>
		/// The int fields are chances passed to CalcManager.IsPerCheck; centerThrowRange scales the
		/// pin radius for a full-rack straight throw; the two float fields bound random rotations
		/// of the aim direction.
		/// </summary>
		public StrengthParams( int _straightPer , int _straightThrowCenterPer , int _straightPerWhenFirstThrow , int _straightPerWhenOnePin , RandomSeed<float> _centerThrowRange , int _missThrowPer , float _missThrowRot , float _throwErrorRot )
		{
			straightPer					= _straightPer;
			straightThrowCenterPer		= _straightThrowCenterPer;
			straightPerWhenFirstThrow	= _straightPerWhenFirstThrow;
			straightPerWhenOnePin		= _straightPerWhenOnePin;
			centerThrowRange			= _centerThrowRange;
			missThrowPer				= _missThrowPer;
			missThrowRot				= _missThrowRot;
			throwErrorRot				= _throwErrorRot;
		}
		/// <summary>
		/// Overwrites every field from _data; Init uses it to load a tier row into strengthParams.
		/// </summary>
		public void Copy( StrengthParams _data )
		{
			straightPer					= _data.straightPer;
			straightThrowCenterPer		= _data.straightThrowCenterPer;
			straightPerWhenFirstThrow	= _data.straightPerWhenFirstThrow;
			straightPerWhenOnePin		= _data.straightPerWhenOnePin;
			centerThrowRange			= _data.centerThrowRange;
			missThrowPer				= _data.missThrowPer;
			missThrowRot				= _data.missThrowRot;
			throwErrorRot				= _data.throwErrorRot;
		}
	}

	//強さ別ステータス設定
	private StrengthParams[] strengthParamsList = new StrengthParams[]
	{
		//		ストレート投球率	ストレート投球した場合中心に投げる率	ストレート投球確率	一ピン倒れている状態のストレート投球する確率	中心に投げる時の調整範囲	ミス確率	ミス角度	投球調整角度
		new StrengthParams(	30		,	90				,95					,20					,new RandomSeed<float>(0f		,1.00f	,false	)	,50			,3.000f	,1.50f	),
		new StrengthParams(	30		,	80				,90					,20					,new RandomSeed<float>(0.25f	,1.00f	,false	)	,30			,3.000f	,1.50f	),
		new StrengthParams(	30		,	80				,90					,20					,new RandomSeed<float>(0.35f	,0.65f	,false	)	,10			,0.075f	,0.05f	),
		new StrengthParams(	30		,	70				,85					,20					,new RandomSeed<float>(0.35f	,0.60f	,false	)	,5			,0.050f	,0.025f	),
		new StrengthParams(	30		,	70				,80					,20					,new RandomSeed<float>(0.40f	,0.60f	,false	)	,5			,0.025f	,0.00f	),
	};

	//描画デバッグ用のターゲットのピンの位置リスト
	private List<Vector3> targetPosGizmos = new List<Vector3>();

	public float RandomValue( RandomSeed<float> _seed )
	{
		// Unity's float Range can return either bound, so a (0.25, 1.00) seed yields values from
		// 0.25 to 1.00 inclusive.
		return UnityEngine.Random.Range( _seed.minValue , _seed.maxValue );
	}
	public int RandomValue( RandomSeed<int> _seed )
	{
		// Unity's int Range leaves out the max, so a (0, 3) seed yields 0, 1 or 2.
		return UnityEngine.Random.Range( _seed.minValue , _seed.maxValue );
	}
	/// <summary>
	/// Scales both bounds and returns the altered copy; the struct is passed by value, so the
	/// caller's seed stays as it was.
	/// </summary>
	private RandomSeed<float> RandomValue( RandomSeed<float> _seed , float _mag )
	{
		_seed.minValue *= _mag;
		_seed.maxValue *= _mag;
		return _seed;
	}
	private RandomSeed<int> RandomValue( RandomSeed<int> _seed , float _mag )
	{
		// The cast truncates toward zero: (3, 7) with _mag 0.5 becomes (1, 3).
		_seed.minValue = (int)(_seed.minValue * _mag);
		_seed.maxValue = (int)(_seed.maxValue * _mag);
		return _seed;
	}
	private int LimitValue( int _value , int _min , int _max )
	{
		// Clamps into [_min, _max], e.g. 12 with 0..10 gives 10; if _min exceeds _max the result
		// is _max.
		return Mathf.Min( Mathf.Max( _value , _min ) , _max );
	}
	private float LimitValue( float _value , float _min , float _max )
	{
		return Mathf.Min( Mathf.Max( _value , _min ) , _max );
	}

	//初期化
	public void Init()
	{
		if( GameSaveData.CheckSelectGameMode( GameSaveData.MainGameMode.NETWORK ) == true )
		{
			// Number of recorded games of the rival, counting wins, losses and draws.
			int total = (SingletonCustom<NiftyNetwork>.Instance.rivalData.battleWin + SingletonCustom<NiftyNetwork>.Instance.rivalData.battleLose + SingletonCustom<NiftyNetwork>.Instance.rivalData.battleDraw);
			float per;
			if (total == 0)
			{
				// With no record the int Range gives a whole number from 30 to 69, so a new rival
				// lands in the 30 or 50 bracket below.
				per = UnityEngine.Random.Range(30, 70);
			}
			else
			{
				// Win rate as a percentage, e.g. 6 wins of 10 games gives 60.
				per = (float)SingletonCustom<NiftyNetwork>.Instance.rivalData.battleWin / total * 100f;
			}

			aiTacticsType = (GameDataParams.AiTacticsType)SingletonCustom<NiftyNetwork>.Instance.rivalData.tactics;

			// Brackets are tested from the top, so 60 stops here. In the lower brackets the second
			// IsPerCheck runs only after the first has failed.
			if( per >= 50.0f )
			{
				if( CalcManager.IsPerCheck( 30 ) == true ) aiStrength = GameDataParams.AiStrength.STRONG;
				else										aiStrength = GameDataParams.AiStrength.VERY_STRONG;
			}
			else if( per >= 30.0f )
			{
				if( CalcManager.IsPerCheck( 30 ) == true )	aiStrength = GameDataParams.AiStrength.VERY_STRONG;
				else										aiStrength = GameDataParams.AiStrength.STRONG;
			}
			else if( per >= 20.0f )
			{
				if( CalcManager.IsPerCheck( 70 ) == true )		aiStrength = GameDataParams.AiStrength.COMMON;
				else if( CalcManager.IsPerCheck( 30 ) == true )	aiStrength = GameDataParams.AiStrength.VERY_STRONG;
				else											aiStrength = GameDataParams.AiStrength.STRONG;
			}
			else if( per >= 10.0f )
			{
				if( CalcManager.IsPerCheck( 70 ) == true )		aiStrength = GameDataParams.AiStrength.WEAK;
				else if( CalcManager.IsPerCheck( 30 ) == true )	aiStrength = GameDataParams.AiStrength.STRONG;
				else											aiStrength = GameDataParams.AiStrength.COMMON;
			}
			else
			{
				// Under 10 percent always gives NOOB, with no roll.
				aiStrength = GameDataParams.AiStrength.NOOB;
			}
		}
		else
		{
			// Outside network mode both values come straight from saved settings.
			aiTacticsType	= (GameDataParams.AiTacticsType)GameSaveData.GetAiTacticsType();
			aiStrength		= (GameDataParams.AiStrength)GameSaveData.GetAiStrength();
		}
		// The strength enum is cast to an index into the five-row table; a value outside 0..4
		// would throw IndexOutOfRangeException.
		strengthParams.Copy( strengthParamsList[(int)aiStrength] );

		//作戦に応じて強さの設定を変更する
		switch( aiTacticsType )
		{
			case GameDataParams.AiTacticsType.BALANCE:
			//何もしない
				break;
			// E.g. a tier with straightPer 30 and straightPerWhenOnePin 20 becomes 20 and 10.
			// Tactic values not listed fall through the switch and keep the row as copied.
			case GameDataParams.AiTacticsType.OFFENSIVE:
			//攻撃特化
				strengthParams.straightPer			-= 10;	//ストレートの試行頻度減少
				strengthParams.straightPerWhenOnePin-= 10;	//ピンが1本残っている時のストレートの試行頻度減少
				break;
			case GameDataParams.AiTacticsType.PRUDENCE:
			//守備特化
				strengthParams.straightPer			+= 10;	//ストレートの試行頻度増加
				strengthParams.straightPerWhenOnePin+= 10;	//ピンが1本残っている時のストレートの試行頻度増加
				break;
			case GameDataParams.AiTacticsType.TECHNIC:
			//曲げ特化
				strengthParams.straightPer			-= 10;	//ストレートの試行頻度減少
				strengthParams.straightPerWhenOnePin+= 10;	//ピンが1本残っている時のストレートの試行頻度増加
				break;
		}

		Debug.Log( "強さ = " + aiStrength.ToString() + " : 作戦 = " + aiTacticsType.ToString() );
	}

	public void Throw()
	{
		// Each call starts its own coroutine on this component; coroutines running at once share
		// throwData and targetPosGizmos.
		StartCoroutine( _Throw() );
	}
	private IEnumerator _Throw()
	{
		// Cleared so that index 0 holds this throw's first aim point.
		targetPosGizmos.Clear();

		// A random 0.5 to 1.0 second pause before aiming.
		float waitTime = UnityEngine.Random.Range( 0.5f , 1.0f );
		yield return new WaitForSeconds( waitTime );

		//残っているピンの中から一番近いピンをターゲットにする
		BowlingPinScript targetPin = null;
		{
			// Takes the first standing pin in PinList order, not a distance search. With no
			// standing pin, targetPin stays null, so a throw expects at least one.
			for( int i=0 ; i<SingletonCustom<MainStageManager>.Instance.PinList.Length ; i++ )
			{
				if( SingletonCustom<MainStageManager>.Instance.PinList[i].IsFall == false )
				{
					targetPin = SingletonCustom<MainStageManager>.Instance.PinList[i];
					break;
				}
			}
		}

		// Every throw from here uses full power.
		throwData.touchLengthPer = 1.0f;

		float throwOffset = 0f;

		//ストレート投球するかどうか
		if( (SingletonCustom<MainStageManager>.Instance.GetPinFallNum() == 0 && CalcManager.IsPerCheck( strengthParams.straightPerWhenFirstThrow ) == true) || CalcManager.IsPerCheck( strengthParams.straightPer ) == true )
		{
			//フラグが立っていたらストレート投球
			throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
			throwOffset = SettingStraightThrow( targetPin );
		}
		else
		{
			// For a pin whose name contains "0" the side is a coin flip; for others a positive
			// local x means the right side.
			if (targetPin.gameObject.name.IndexOf("0") >= 0 ? CalcManager.IsPerCheck(50) : targetPin.transform.localPosition.x > 0.0f)
			{
				//右寄りにピンがある

				Debug.Log("ピンが右にある");

				// Half the time the small curve is preferred, then the big one, then straight when
				// the current ball gives 0 for both types.
				if (CalcManager.IsPerCheck(50))
				{
					//右回転後回転
					if (MyBall.GetParam(GameDataParams.ThrowType.RIGHT_S) != 0)
					{
						Debug.Log("右回転(小)");
						throwData.throwType = GameDataParams.ThrowType.RIGHT_S;
					}
					else if (MyBall.GetParam(GameDataParams.ThrowType.RIGHT_B) != 0)
					{
						Debug.Log("右回転(大)");
						throwData.throwType = GameDataParams.ThrowType.RIGHT_B;
					}
					else
					{
						Debug.Log("ストレート");
						throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
					}

				}
				else
				{
					//右回転大回転
					if (MyBall.GetParam(GameDataParams.ThrowType.RIGHT_B) != 0)
					{
						Debug.Log("右回転(大)");
						throwData.throwType = GameDataParams.ThrowType.RIGHT_B;
					}
					else if (MyBall.GetParam(GameDataParams.ThrowType.RIGHT_S) != 0)
					{
						Debug.Log("右回転(小)");
						throwData.throwType = GameDataParams.ThrowType.RIGHT_S;
					}
					else
					{
						Debug.Log("ストレート");
						throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
					}
				}

			}
			else
			{
				//左寄りにピンがある

				Debug.Log("ピンが左にある");

				if (CalcManager.IsPerCheck(50))
				{
					//左回転後回転
					if (MyBall.GetParam(GameDataParams.ThrowType.LEFT_S) != 0)
					{
						Debug.Log("左回転(小)");
						throwData.throwType = GameDataParams.ThrowType.LEFT_S;
					}
					else if (MyBall.GetParam(GameDataParams.ThrowType.LEFT_B) != 0)
					{
						Debug.Log("左回転(大)");
						throwData.throwType = GameDataParams.ThrowType.LEFT_B;
					}
					else
					{
						Debug.Log("ストレート");
						throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
					}
				}
				else
				{
					//左回転大回転
					if (MyBall.GetParam(GameDataParams.ThrowType.LEFT_B) != 0)
					{
						Debug.Log("左回転(大)");
						throwData.throwType = GameDataParams.ThrowType.LEFT_B;
					}
					else if (MyBall.GetParam(GameDataParams.ThrowType.LEFT_S) != 0)
					{
						Debug.Log("左回転(小)");
						throwData.throwType = GameDataParams.ThrowType.LEFT_S;
					}
					else
					{
						Debug.Log("ストレート");
						throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
					}
				}

			}

			if( throwData.throwType == GameDataParams.ThrowType.STRAIGHT )
			{
				//ストレート投球
				throwOffset = SettingStraightThrow( targetPin );
			}
			else
			{
				// Distance along the lane from the ball to the target pin.
				float distanceZ = targetPin.transform.position.z - MyBallPos.z;
				Vector3 targetWorldPos = targetPin.transform.position;
				targetPosGizmos.Add( targetWorldPos );
				throwData.throwVec = Vector3.forward;
				throwData.throwVec.y = 0;

				// Asks the ball for the velocity and spin this type and power would launch with.
				BallScript.ThrowData ballData = MyBall.CalcThrowData( throwData.throwVec , throwData.touchLengthPer , throwData.throwType );
				// Sideways drift estimate, growing with distance and spin and falling with speed
				// squared. E.g. distanceZ 18, angularVelocity.z -2, speed 6: 18 * 2 / 36 * 0.02975
				// = 0.02975.
				throwOffset = distanceZ * -ballData.angularVelocity.z / Mathf.Pow( ballData.velocity.magnitude , 2 ) * 0.02975f;

				float magZ = SingletonCustom<MainStageManager>.Instance.LaneEndPos.z - targetWorldPos.z;
				// Trace with gap = lane end z minus pin z: gap 0.927 gives 1 + 0 = 1; gap 0 gives
				// 1 + 0.9 = 1.9; gap 1.854 gives 1 - 0.9 = 0.1. The Min cap only bites once the
				// pin lies past the lane end.
				magZ = 1f + Mathf.Min( 0.927f - magZ , 1f ) / 0.927f * 0.9f;
				throwOffset *= magZ;

				//投げるオフセットを補正する（ピンとの衝突角が浅くなって、確実に倒れるように [ターゲットからずらす]）
				float pinSize = SingletonCustom<MainStageManager>.Instance.PinList[0].PinRadius;
				// Starts the ball at the pin's x less the drift, so the curve carries it back
				// toward the pin.
				throwOffset = targetPin.transform.localPosition.x - throwOffset;

				UnityEngine.Debug.Log( "targetPin.transform.localPosition.x = " + targetPin.transform.localPosition.x );
				UnityEngine.Debug.Log( "throwOffset = " + throwOffset );

				//ターゲットとするピンの位置の左右に球をずらす
				if (targetPin.gameObject.name.IndexOf("0") >= 0 ? CalcManager.IsPerCheck(50) : targetPin.transform.localPosition.x > 0.0f)
				{
					Debug.Log("ピンの少し左を狙う:ピンが右にある");

					// Moves the start one pin radius off the target line toward the lane centre,
					// giving a shallower hit on the pin.
					throwOffset -= pinSize;
					targetPosGizmos[0] = - targetPosGizmos[0] + new Vector3( pinSize , 0 , 0 );
				}
				else
				{
					Debug.Log("ピンの少し右を狙う：ピンが左にある");
					
					throwOffset += pinSize;
					targetPosGizmos[0] += targetPosGizmos[0] + new Vector3( -pinSize , 0 , 0 );
				}

				//オフセットがレーン幅より大きくならないように修正
				if( Mathf.Abs( throwOffset ) > SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.45f )
				{
					Debug.Log( "オフセットがレーン幅より大きい場合" );

					throwData.throwType = GameDataParams.ThrowType.STRAIGHT;
					throwOffset = SettingStraightThrow( targetPin );
				}
			}
		}

		//投球ミス設定
		if(CalcManager.IsPerCheck(strengthParams.missThrowPer) == true)
		{
			// A miss swings the aim around Y by a random angle within plus or minus missThrowRot.
			Debug.Log( "投球ミス" );
			//ミスなので大きくそらす
			throwData.throwVec = CalcManager.PosRotation2D(throwData.throwVec, CalcManager.mVector3Zero, UnityEngine.Random.Range(-strengthParams.missThrowRot, strengthParams.missThrowRot),CalcManager.AXIS.Y);
		}
		else
		{
			// Small jitter within plus or minus throwErrorRot; the top tier's value of 0 leaves
			// the aim unchanged.
			throwData.throwVec = CalcManager.PosRotation2D( throwData.throwVec , CalcManager.mVector3Zero, UnityEngine.Random.Range( -strengthParams.throwErrorRot , strengthParams.throwErrorRot ) , CalcManager.AXIS.Y );
		}

		// moveTime rises by deltaTime * moveSpeed each frame, so the slide lasts about 0.4 to 0.5
		// seconds.
		float moveTime = 0.0f;
		float moveSpeed = UnityEngine.Random.Range(2.0f, 2.5f);
		do
		{
			moveTime += Time.deltaTime * moveSpeed;
			// Clamping to 1 skips the yield, so the last pass places the ball exactly at
			// throwOffset in the same frame.
			if(moveTime >= 1.0f)
			{
				moveTime = 1.0f;
			}
			else
			{
				yield return null;
			}
			//球を少し左右に動かす
			MyBall.transform.SetLocalPositionX( throwOffset * moveTime );

		}
		while(moveTime < 1.0f);

		//少しの間べーっと止まってから投げるように見せる
		waitTime = UnityEngine.Random.Range( 0.25f , 0.5f );
		// Short random pause, 0.25 to 0.5 seconds, between the slide and the release.
		yield return new WaitForSeconds( waitTime );

		// Sends the final direction, power and type to the ball manager for the ball of the
		// current turn.
		SingletonPhoton<MainBallManager>.Instance.NowTurnBallThrow( throwData.throwVec , throwData.touchLengthPer , throwData.throwType );
	}

	//ストレート投球設定
	private float SettingStraightThrow( BowlingPinScript _targetPin )
	{
		// Returns the sideways start offset and also writes throwData.throwVec, so callers use
		// both.
		float throwOffset = 0f;

		//残りピンが10ピンの場合おおよそ真ん中を狙う
		if( SingletonCustom<MainStageManager>.Instance.GetPinFallNum() == 0 )
		{
			// Full rack: pin radius times a draw from centerThrowRange, on a random side. E.g.
			// radius 0.06 and draw 0.5 give plus or minus 0.03, aimed straight down the lane.
			throwOffset = SingletonCustom<MainStageManager>.Instance.PinList[0].PinRadius * RandomValue( strengthParams.centerThrowRange ) * CalcManager.RandomPlusOrMinus();
			Debug.Log( "ストレート:10ピン残っている場合" );

			throwData.throwVec = Vector3.forward;
			throwData.throwVec.y = 0;
		}
		else
		{
			Debug.Log( "ストレート" );

			//10ピン以外が残っているので中心線に投げる確率判定
			if( CalcManager.IsPerCheck( strengthParams.straightThrowCenterPer ) == true )
			{
				throwOffset = 0f;
			}
			else
			{
				//レーン幅で決めた範囲のランダムなオフセット位置
				throwOffset = UnityEngine.Random.Range( -SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.4f , SingletonCustom<MainStageManager>.Instance.GetApproachSize.x * 0.4f );
			}

			Vector3 throwPos = MyBallPos;
			throwPos.x += throwOffset;

			// Points from the offset start to the target pin; y is zeroed after normalising, so
			// the vector can be a little shorter than 1 when heights differ.
			throwData.throwVec = ( _targetPin.transform.position - throwPos ).normalized;
			throwData.throwVec.y = 0;
		}
		// Added after any curve-branch entry, so index 0 can be the curve's point when a straight
		// fallback follows.
		targetPosGizmos.Add( _targetPin.transform.position );

		return throwOffset;
	}

	private void OnDrawGizmos()
	{
		for( int i=0 ; i<targetPosGizmos.Count ; i++ )
		{
			// Gizmos.color carries over, so entries after index 1 stay green.
			switch( i )
			{
				case 0:	Gizmos.color = ColorPalet.yellow;	break;
				case 1:	Gizmos.color = ColorPalet.green;	break;
			}
			Gizmos.DrawWireSphere( targetPosGizmos[i] , 0.1f );
		}
	}

	private BallScript MyBall
	{
		// Read anew on each access, so it follows whichever ball the manager holds for the current
		// turn.
		get{ return SingletonPhoton<MainBallManager>.Instance.GetNowTurnBall(); }
	}
	private Vector3 MyBallPos
	{
		get{ return SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos( false ); }
	}
}
