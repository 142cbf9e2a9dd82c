/*
 * Drives a bowling ball's physics, effects and network sync. Init stores the default local pose
 * and the collider material's friction values, and spawns a hit effect. BallSetting then applies
 * the per-ball mass, look, scale, optional rolling effect and rotation. Throw turns a direction,
 * speed and throw type into linear and angular velocity through CalcThrowData, and ResetPos
 * restores pose, friction and frozen constraints. Collision callbacks act only while the ball
 * manager reports ROLL: they set pin-deck and pin-hit flags, play sounds and effects, and report
 * gutter or hole to the manager. In realtime mode OnPhotonSerializeView exchanges position and
 * velocities, and LateUpdateMethod applies the received values on the non-local side.
 */
using UnityEngine;

public class BallScript : Photon.PunBehaviour
{
	public static readonly Vector3 POS_DEFAULT = new Vector3(0.0f, 8.2f, -3.7f);

	//リジッドボディ
	[SerializeField]
	[Header("リジッドボディ")]
	public Rigidbody rigid;
	public Rigidbody Rigid
	{
		get { return rigid; }
		set { rigid = value; }
	}

	/// <summary>
	/// Filled only on the receiving side by OnPhotonSerializeView. In realtime mode
	/// LateUpdateMethod copies them onto the rigidbody and transform.
	/// </summary>
	private Vector3 currentPosition;
	private Vector3 currentVelocity;
	private Vector3 currentAngularVelocity;

	public struct ThrowData
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	//球の半径
	public float Radius
	{
		get
		{
			return ballCol.radius;
		}
	}

	//球のコライダー
	public SphereCollider Collider
	{
		get
		{
			return ballCol;
		}
	}

	[SerializeField]
	[Header("コライダー")]
	private SphereCollider ballCol = null;

	//オブジェクト
	[SerializeField]
	[Header("オブジェクト")]
	private GameObject obj;

	//メッシュレンダラー
	[SerializeField]
	[Header("メッシュレンダラー")]
	private MeshRenderer meshRenderer;

	//メッシュフィルター
	[SerializeField]
	[Header("メッシュフィルター")]
	private MeshFilter meshFilter;

	//ローカル座標（ボールが落ちた時用）
	private Vector3 localPosDef;

	//ローカルの角度（ボールリフレッシュした時に使用）
	private Vector3 localRotDef;

	//摩擦アニメーションカーブ
	[SerializeField]
	[Header("摩擦アニカーブ")]
	private AnimationCurve frictionDuration;

	//球の管理
	private int no;

	//物理マテリアル
	private PhysicMaterial physicMaterial = null;

	/// <summary>
	/// Read from the collider material in Init. ResetPos writes them back because
	/// UpdateDynamicFriction and gutter handling overwrite dynamicFriction during a roll.
	/// </summary>
	private float firstDynamicFriction = default(float);
	private float firstStaticFriction = default(float);
	private float firstBounciness = default(float);

	//ガターに落ちた時の速度
	private float speedWhenDropGutter = 0.0f;

	//ピンデッキに入ってるかどうか
	private bool isInPinDeck = false;
	public bool IsInPinDeck
	{
		get { return isInPinDeck; }
	}

	//ピンに当たったかどうか
	private bool isHitPin = false;
	public bool IsHitPin
	{
		get { return isHitPin; }
	}

	//ボールの管理番号
	private int ballNo = 0;
	public int BallNo
	{
		get { return ballNo; }
	}

	//投げる時のエフェクト
	private ParticleSystem effect;

	//ボールエフェクト
	private ParticleSystem hitEffect;

	//プレイヤーの番号
	[SerializeField]
	private int playerNo = 0;

	public int PlayerNo
	{
		get { return playerNo; }
		set { playerNo = value; }
	}

	//軌跡線
	[SerializeField]
	[Header("軌跡線")]
	private TrailRenderer afterLint;

	//投球ベクトル
	private ThrowData throwData;

	//ボール位置リセットフラグ
	private bool resetFlg = false;
	//リセットをしてからの時間
	private float resetTime = 0.0f;

	//切断された場合
	private bool disconnect = false;


	//ボールのエフェクト(ここから)
	private bool isPlayHitEffect = true;//ボールのエフェクトを一回だけ出游用のフラグ



	//初期化
	public void Init(int _playerNo)
	{
		playerNo = _playerNo;


		//初期化
		localPosDef = transform.localPosition;

		//リアルタイムの場合は必ずピンに向かっての位置にしておく
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
		{
			// In realtime mode the stored local position is replaced by the parent's origin, so
			// ResetPos snaps the ball there instead of to its placed position.
			localPosDef = Vector3.zero;
		}

		//チャレンジの場合は軌跡線を仕様
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.CHALLENGE))
		{
			afterLint.enabled = true;
		}

		// Captured here but overwritten by BallSetting after it applies the ball's own rotation,
		// so the value ResetPos uses is whichever of the two ran last.
		localRotDef = transform.localEulerAngles;

		// Raises the rigidbody's angular speed cap a hundredfold so that spins such as 10 × power
		// from CalcThrowData are not clipped.
		rigid.maxAngularVelocity *= 100;

		// Later friction writes in UpdateDynamicFriction, OnCollisionEnter and ResetPos all go
		// through this cached material reference.
		physicMaterial = ballCol.material;

		firstDynamicFriction = physicMaterial.dynamicFriction;
		firstStaticFriction = physicMaterial.staticFriction;
		firstBounciness = physicMaterial.bounciness;

		//ボールヒットエフェクトをロードし設置
		hitEffect = (GameObject.Instantiate(Resources.Load("Effect/BallEffect/BallHitEffect"), transform.position, Quaternion.identity, transform) as GameObject).GetComponent<ParticleSystem>();

		//ヒットエフェクトが再生されるか
		isPlayHitEffect = true;

		//同期する位置
		currentPosition = transform.localPosition;
	}


	//ボールの設定
	public void BallSetting(int _ballNo)
	{
		//ボールの重さを変更
		//１lb(ポンド)→0.453592(キログラム)
		rigid.mass = 0.453592f * (GameDataParams.GetBallData(_ballNo).pound + 1) * 0.75f;

		//表面のマテリアル
		meshRenderer.material = SingletonCustom<BallListManager>.Instance.GetMaterial(_ballNo);

		//ボールのメッシュを変更
		meshFilter.mesh = SingletonCustom<BallListManager>.Instance.GetMesh(GameDataParams.GetBallData(_ballNo).ballType);

		//ボールの大きさを変更
		obj.transform.SetLocalScale(GameDataParams.GetBallData(_ballNo).mainScale, GameDataParams.GetBallData(_ballNo).mainScale, GameDataParams.GetBallData(_ballNo).mainScale);

		//エフェクトが出る武器だったら
		if (GameDataParams.GetBallData(_ballNo).effectType != GameDataParams.RollEffectType.NONE)
		{
			//エフェクトを出す
			effect = (GameObject.Instantiate(Resources.Load("Effect/BallEffect/" + GameDataParams.EffectNameList[(int)GameDataParams.GetBallData(_ballNo).effectType]), transform.position, Quaternion.identity, transform) as GameObject).GetComponent<ParticleSystem>();
		}

		//球の角度をずらす
		transform.SetLocalEulerAngles(GameDataParams.GetBallData(_ballNo).eulerAngles.x, GameDataParams.GetBallData(_ballNo).eulerAngles.y, GameDataParams.GetBallData(_ballNo).eulerAngles.z);
		// After the ball's own Euler angles, a fixed extra (15.5, -90, -90) degrees is added.
		// localRotDef is then taken from the combined result, so ResetPos restores this
		// orientation.
		transform.AddLocalEulerAngles(15.5f, -90.0f, -90.0f);

		//角度を再設定
		localRotDef = transform.localEulerAngles;

		//球の管理番号設定
		ballNo = _ballNo;
	}


	//アップデート
	public void UpdateMethod()
	{
	}

	//レイトアップデート
	public void LateUpdateMethod()
	{
		//エフェクトの角度を常に０度としておく
		if (effect != null)
		{
			// The throw effect is parented to the spinning ball. Zeroing its world rotation every
			// late update keeps it from turning with the ball.
			effect.transform.SetEulerAngles(0.0f, 0.0f, 0.0f);
		}

		//ここからリアルタイム同期用
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
		{
			// ResetPos disabled PhotonTransformView and set resetTime to 1. The timer counts down
			// by frame time, and sync is re-enabled once it reaches zero or below; at 60 fps that
			// takes about 60 frames.
			if (resetFlg)
			{
				if (resetTime > 0.0f)
				{
					resetTime -= Time.deltaTime;
				}
				else
				{
					//同期を再スタート
					GetComponent<PhotonTransformView>().enabled = true;
					resetFlg = false;
				}
			}

			//相手側が切断していたら
			if (disconnect)
			{
				// Once Disconnect has been called, the last received velocities are applied every
				// frame whoever's turn it is. Position is not applied in this branch.
				rigid.velocity = currentVelocity;
				rigid.angularVelocity = currentAngularVelocity;
			}
			else
			{
				//自分のプレイヤー番号と違う時
				if (SingletonCustom<MainPlayerManager>.Instance.NowMemberNo != Scene_RoomMatch.GetPlayerIndex())
				{
					//速度の同期
					rigid.velocity = currentVelocity;

					//位置を同期するかどうか
					if (syncPosFlg)
					{
						// This runs only when the current member number differs from the local
						// player's index. That side copies the received velocity and, if
						// syncPosFlg is set, the local position; angular velocity is not copied
						// here.
						transform.localPosition = currentPosition;
					}
				}
			}
		}
	}

	//動的摩擦力を更新
	public void UpdateDynamicFriction()
	{
		//球が転がっている時
		if (BM.CheckBallState(MainBallManager.BallState.ROLL))
		{
			//レーンの始めよりも手前だったら
			if (SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z < transform.position.z)
			{
				//レーンの終了地点より奥だったら
				if (transform.position.z < SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z + SingletonCustom<MainStageManager>.Instance.GetLaneSize.z)
				{
					// ratio is how far the ball is down the lane: 0 at the CreateAnchor z and 1 at
					// anchor z plus lane length. With anchor 0, lane length 18 and ball z 9, ratio
					// is 0.5 and the curve's value at 0.5 becomes the dynamic friction. Outside
					// that z range, friction keeps its last value.
					float ratio = Mathf.InverseLerp(SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z, SingletonPhoton<MainBallManager>.Instance.CreateAnchor.transform.position.z + SingletonCustom<MainStageManager>.Instance.GetLaneSize.z, transform.position.z);

					//摩擦アニメーションカーブから摩擦力を決定
					physicMaterial.dynamicFriction = frictionDuration.Evaluate(ratio);
				}
			}
		}
		//ガターに落ちたら
		else if (BM.CheckBallState(MainBallManager.BallState.GUTTER))
		{
			// In the gutter the ball is held on a straight line: sideways speed is removed, upward
			// speed is removed but downward speed kept, and forward speed is fixed at the absolute
			// z speed recorded on gutter entry.
			Vector3 vel = rigid.velocity;

			//xを０に
			vel.x = 0.0f;

			//yがプラスだったら０に
			if (vel.y > 0.0f)
			{
				vel.y = 0.0f;
			}

			vel.z = speedWhenDropGutter;

			rigid.velocity = vel;
		}
	}

	//投げる
	public void Throw(Vector3 _vec, float _speed, GameDataParams.ThrowType _throwType)
	{
		// CalcThrowData reads ballNo, so BallSetting must run first. The position and rotation
		// freeze set by ResetPos is released before the new velocities are assigned.
		throwData = CalcThrowData(_vec, _speed, _throwType);

		//物理挙動を固定していたのを解除
		rigid.constraints = RigidbodyConstraints.None;

		rigid.velocity = throwData.velocity;
		rigid.angularVelocity = throwData.angularVelocity;

		Debug.Log("投球 : " + rigid.velocity);
	}


	//ボールの投球データを算出する
	public ThrowData CalcThrowData(Vector3 _vec, float _speed, GameDataParams.ThrowType _throwType)
	{
		// Velocity is the direction × power × 6 plus 1 upward; angular velocity is 10 × power
		// around x, with the spin value scaled by 5 on y and −20 on z. For example, direction
		// (0,0,1), speed 2, parameter[2] 0 and STRAIGHT give power 1.4, velocity (0,1,8.4) and
		// angular (14,0,0).
		ThrowData tData;

		//スピン値
		float param = GetSpinValue(_throwType);

		//スピード = 力
		_speed = GetThrowPower(_speed);

		//速度
		tData.velocity = (_vec * _speed) * 6.0f + Vector3.up;

		//角度
		tData.angularVelocity = new Vector3(10.0f * _speed, param * 5.0f, param * -20.0f);

		return tData;
	}

	//スピンの強さを取得
	private float GetSpinValue(GameDataParams.ThrowType _throwType)
	{
		// S types start from a base of 0.65 and B types from 1.15. Each adds the ball's parameter
		// for that throw type divided by 5, and left types are negated. RIGHT_B with parameter 3
		// gives 1.15 + 0.6 = 1.75; LEFT_B with the same parameter gives −1.75.
		switch (_throwType)
		{
			case GameDataParams.ThrowType.STRAIGHT:return 0.0f;
			case GameDataParams.ThrowType.LEFT_S: return -(0.65f + (GameDataParams.GetBallData(ballNo).throwTypeParam[(int)_throwType] / 5.0f));
			case GameDataParams.ThrowType.RIGHT_S: return (0.65f + (GameDataParams.GetBallData(ballNo).throwTypeParam[(int)_throwType] / 5.0f));
			case GameDataParams.ThrowType.LEFT_B: return -(1.15f + (GameDataParams.GetBallData(ballNo).throwTypeParam[(int)_throwType] / 5.0f));
			case GameDataParams.ThrowType.RIGHT_B:return (1.15f + (GameDataParams.GetBallData(ballNo).throwTypeParam[(int)_throwType] / 5.0f));
		}

		// Throw types not listed above get no spin.
		return 0.0f;
	}

	//投球スピードを取得する
	private float GetThrowPower(float _speed)
	{
		// Power is 70% of the input speed plus 0.11 per point of the ball's parameter at index 2,
		// whatever the throw type. Speed 2 with parameter 5 gives 1.4 + 0.55 = 1.95.
		return (_speed * 0.7f) + (0.11f * GameDataParams.GetBallData(ballNo).throwTypeParam[2]);
	}

	//現在使用しているボールのパラメータ
	public int GetParam(GameDataParams.ThrowType _throwType)
	{
		return GameDataParams.GetBallData(ballNo).throwTypeParam[(int)_throwType];
	}

	#region リセット(ここから)
	/// <summary>
	/// The realtime path is chosen by whether a PhotonTransformView component exists, not by game
	/// mode. The view is switched off for the snap, and LateUpdateMethod switches it back on after
	/// resetTime.
	/// </summary>
	public void ResetPos(bool _isPlayHitEffect = false)
	{
		//リアルタイム同期
		bool isRealtime = false;

		//リアルタイム同期？
		if (GetComponent<PhotonTransformView>() != null)
		{
			isRealtime = true;
		}

		if (isRealtime)
		{
			//同期を停止
			GetComponent<PhotonTransformView>().enabled = false;
		}

		// Velocities are cleared and constraints refrozen, leaving the ball still at its default
		// pose until Throw releases it.
		rigid.velocity = CalcManager.mVector3Zero;
		rigid.angularVelocity = CalcManager.mVector3Zero;

		//物理挙動を有効にする
		rigid.isKinematic = false;

		//位置をリセット
		transform.SetLocalPosition(localPosDef.x, localPosDef.y, localPosDef.z);

		//角度をリセット
		transform.SetLocalEulerAngles(localRotDef.x, localRotDef.y, localRotDef.z);

		physicMaterial.dynamicFriction = firstDynamicFriction;
		physicMaterial.staticFriction = firstStaticFriction;
		physicMaterial.bounciness = firstBounciness;

		//リアルタイム同期？
		if (isRealtime)
		{
			//位置の再同期
			resetFlg = true;
			resetTime = 1.0f;
		}

		//物理挙動を再び固定
		rigid.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ
		| RigidbodyConstraints.FreezeRotation;

		//初期化
		isInPinDeck = false;
		// Clearing these flags lets the next roll register pin-deck entry and pin hits again. The
		// hit-effect flag comes from the argument, so the default false keeps the one-shot pin
		// effect off until a caller passes true.
		isHitPin = false;

		//ボールエフェクトを出すかどうか(ここから)
		isPlayHitEffect = _isPlayHitEffect;

	}

	//objを取得
	public GameObject GetObj()
	{
		return obj;
	}

	#endregion リセット(ここまで)

	#region 当たり判定(ここから)



	//当たった時
	private void OnCollisionEnter(Collision _col)
	{
		//転がってる状態の時
		if (BM.CheckBallState(MainBallManager.BallState.ROLL))
		{
			//ガチャだった場合はエフェクトを出さない
			if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.GACHA))
			{
			}
			else if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.CHALLENGE))
			{
				// In challenge mode the hit effect plays on every contact with tagged objects,
				// targets or pins, with no one-shot limit.
				if (_col.gameObject.tag == "Object" || _col.gameObject.tag == "Target" || _col.gameObject.tag == "BowlingPin")
				{
					hitEffect.Play();
				}
			}
			else
			{
				// Other non-gacha modes play the effect only on the first pin contact while
				// isPlayHitEffect is true, i.e. after Init or ResetPos(true).
				if (_col.gameObject.tag == "BowlingPin" && isPlayHitEffect == true)
				{
					isPlayHitEffect = false;
					hitEffect.Play();
				}
			}

			//転がり始めた瞬間(もう一度ゲーム開始されないように)
			if (isInPinDeck == false && _col.gameObject.tag == "PinDeck")
			{
				// isInPinDeck makes the rolling sound start once per deck entry, and
				// OnCollisionExit clears it on leaving. A vertical relative speed above 1 also
				// plays the drop sound; a landing at −2.5 gives 2.5, which triggers it.
				isInPinDeck = true;
				Debug.Log("転がり始め");

				//転がるSE再生
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_BALL_ROLLING, true);

				//勢いがあったら
				float param = Mathf.Abs(_col.relativeVelocity.y);
				if (param > 1.0f)
				{
					//球を落としたSE
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_BALL_FALL);
				}
			}

			//ガターに入ったら
			if (_col.gameObject.tag == "Gutter")
			{
				Debug.Log("ガター");
				// Setting isInPinDeck blocks later PinDeck contacts from restarting the rolling
				// sound. Friction is zeroed and the current forward speed stored for
				// UpdateDynamicFriction, which holds z speed at that value while in GUTTER.
				isInPinDeck = true;

				BM.DropGutter();

				//摩擦が一定になってないので、０にしてしまう
				physicMaterial.dynamicFriction = 0.0f;

				//速度をz値に
				speedWhenDropGutter = Mathf.Abs(rigid.velocity.z);


				//ガターに入ったタイミングでSE再生
				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_BALL_GUTTER_FALL);
				//転がるSEを停止
				SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SE_BALL_ROLLING);
			}

			//ピンに当たった
			if (_col.gameObject.tag == "BowlingPin")
			{
				// Stays true until ResetPos, even after contact ends.
				isHitPin = true;
			}
		}
	}

	//離れた時
	private void OnCollisionExit(Collision col)
	{
		//転がってる状態の時
		if (BM.CheckBallState(MainBallManager.BallState.ROLL) == true)
		{
			if (isInPinDeck == true)
			{
				//ピンデッキから離れた瞬間
				if (col.gameObject.tag == "PinDeck")
				{
					// Only a PinDeck exit while flagged clears the flag and stops the rolling
					// sound. Gutter entry also sets the flag, so a later PinDeck exit still stops
					// the sound.
					isInPinDeck = false;

					//転がるSEを停止
					SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SE_BALL_ROLLING);
				}
			}
		}
	}

	//入った時
	private void OnTriggerStay(Collider col)
	{
		//転がってる状態の時
		if (BM.CheckBallState(MainBallManager.BallState.ROLL))
		{
			if (col.gameObject.tag == "Hole")
			{
				// As a stay callback, DropHole and the sound stop repeat each physics step the
				// ball remains in the Hole trigger while the manager still reports ROLL.
				BM.DropHole();

				//転がるSEを停止
				SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SE_BALL_ROLLING);
			}
		}
    }
	#endregion 当たり判定(ここまで)

	//ボールマネージャーを取得
	private MainBallManager BM
	{
		// Shorthand for the shared ball manager whose state gates each collision handler in this
		// class.
		get { return SingletonPhoton<MainBallManager>.Instance; }
	}

	//切断された
	public void Disconnect()
	{
		// Only sets the flag LateUpdateMethod checks; nothing in this class clears it.
		disconnect = true;
	}

	///<summary>
	///リアルタイム同期
	///</summary>
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		//rigidbodyとか難しい物理計算系をリアルタイム同期させるメソッドです
		//送信型の同期メソッド
		if (stream.isWriting)
		{



			// Reader and writer must keep the same order: local position, velocity, angular
			// velocity.
			stream.SendNext(transform.localPosition);
			stream.SendNext(rigid.velocity);
			stream.SendNext(rigid.angularVelocity);


		}
		//受信型(自分以外が行うメソッドの型)
		else
		{
			currentPosition = (Vector3)stream.ReceiveNext();
			Debug.Log("currentPosition" + currentPosition);
			currentVelocity = (Vector3)stream.ReceiveNext();
			currentAngularVelocity = (Vector3)stream.ReceiveNext();

		}
	}

    /// <summary>
    /// When false, the receiving side takes velocity only and lets its own physics place the ball.
    /// </summary>
    public bool syncPosFlg = true;
}
