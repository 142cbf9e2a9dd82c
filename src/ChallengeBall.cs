/*
 * Drives one table ball through a small state machine and tracks what happens to it. STATE_STANDBY
 * and STATE_SERVE_STANDBY park it as a still kinematic body at standbyPos. STATE_STOP_CHECK
 * launches it with a given velocity and enters StateStopCheck, which moves to StateStop once the
 * ball is slow enough or a stage time limit runs out. OnCollisionEnter updates the bounce, hit and
 * rally counters and the serve flags, which callers read through the getters and clear through the
 * Reset methods. Update rescales the ball by height, places the desk and floor shadows, and
 * highlights a falling toss ball.
 */
using UnityEngine;

/// <summary>
/// チャレンジ用ボールクラス
/// </summary>
public class ChallengeBall : StateBaseClass
{
	/// <summary>影レンダラ</summary>
	[SerializeField, Header("影レンダラ")]
	private Renderer rendererShadow;
	/// <summary>床影レンダラ</summary>
	[SerializeField, Header("床影レンダラ")]
	private Renderer rendererFloorShadow;
	/// <summary>軌跡</summary>
	[SerializeField, Header("軌跡")]
	private TrailRenderer trailRenderer;

	/// <summary>マテリアル</summary>
	private Material mat;
	/// <summary>バウンド位置用板ポリ</summary>
	[SerializeField, Header("バウンド位置用板ポリ")]
	private Transform boundPoint;

	/// <summary>バウンド回数</summary>
	private int boundCnt;
	/// <summary>相手コートに返した回数</summary>
	private int hitCnt;
	/// <summary>ラリー回数</summary>
	private int rallyCnt;
	/// <summary>相手のコートに返してバウンドするまでの状態ならtrue、自分のならfalse</summary>
	private bool isRally;
	/// <summary>サーブチェック</summary>
	private bool isCheckServe;
	/// <summary>サーブ時、速度が一定数以下になる前に、バウンドカウント、リターンカウント、ラリーカウントをみる</summary>
	private bool isDirectStop;

	/// <summary>サーブボールか</summary>
	private bool isServeBall;
	/// <summary>サーブ時、ボールを拘束できているか</summary>
	private bool isServeBind;
	/// <summary>トスしているボールか</summary>
	private bool isTossBall;

	/// <summary>衝突エフェクト</summary>
	[SerializeField, Header("衝突エフェクト")]
	private ParticleSystem[] hitEffect;

	/// <summary>コピーボール</summary>
	private GameObject cloneBall;
	/// <summary>メッシュレンダラ</summary>
	private MeshRenderer renderer;
	/// <summary>球コライダー</summary>
	private SphereCollider collider;

	/// <summary>落ちていく状態ならtrue</summary>
	private bool isDrop;
	/// <summary>止まっているか、落ちているときにタイムアウトを取る用</summary>
	private float stopTimeLimit;

	/// <summary>リジッドボディ</summary>
	[SerializeField, Header("リジッドボディ")]
	private Rigidbody rigid;

	/// <summary>スタンバイ時の位置</summary>
	private Vector3 standbyPos;

	/// <summary>ボールが止まると判定される速度</summary>
	private readonly float STOP_SPEED = 0.5f;

	/// <summary>影用台横幅</summary>
	private readonly float SHADOW_DESK_WIDTH = 2.37f;
	/// <summary>影用台縦幅</summary>
	private readonly float SHADOW_DESK_HEIGHT = 3.35f;

	/// <summary>
	/// サーブしていいボール状態か
	/// </summary>
	/// <returns><c>true</c>, if serve ball was ised, <c>false</c> otherwise.</returns>
	public bool IsServeBall()
	{
		return isServeBall;
	}

	/// <summary>
	/// サーブ時、ボールを拘束できているか
	/// </summary>
	/// <returns><c>true</c>, if serve bind was ised, <c>false</c> otherwise.</returns>
	public bool IsServeBind()
	{
		// Set by the first collision that happens while isServeBall is still true, and cleared
		// only by StateServeStandbyInit.
		return isServeBind;
	}

	/// <summary>
	/// トスしているボールか
	/// </summary>
	/// <returns><c>true</c>, if toss ball was ised, <c>false</c> otherwise.</returns>
	public bool IsTossBall()
	{
		return isTossBall;
	}

	/// <summary>
	/// リジッドボディゲッター
	/// </summary>
	/// <value>The rigid.</value>
	public Rigidbody Rigid
	{
		get{ return rigid; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init();

		// BallInvisible and StateServeStandbyInit use these cached components, so Init must run
		// before either is called.
		renderer = GetComponent<MeshRenderer>();
		collider = GetComponent<SphereCollider>();
		// Reading MeshRenderer.material gives this object its own material instance, so later
		// colour and outline changes affect only this ball.
		mat = GetComponent<MeshRenderer>().material;
	}

	/// <summary>
	/// スタンバイ
	/// </summary>
	public void STATE_STANDBY(Vector3 _standbyPos)
	{
		standbyPos = _standbyPos;
		// StateStandbyInit moves the ball to standbyPos, so the position is stored before the
		// state change.
		SetState(StateStandbyInit, StateStandby, 0.0f);
	}

	/// <summary>
	/// スタンバイ状態初期化
	/// </summary>
	private void StateStandbyInit()
	{
		// A trail time of zero hides the trail while the ball is parked; STATE_STOP_CHECK sets it
		// back to 0.75.
		trailRenderer.time = 0.0f;

		// Kinematic with no gravity and zeroed velocities keeps the ball fixed where it is placed
		// next.
		rigid.isKinematic = true;
		rigid.useGravity = false;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = Vector3.zero;
		transform.position = standbyPos;
	}

	/// <summary>
	/// スタンバイ状態
	/// </summary>
	private void StateStandby()
	{
	}

	/// <summary>
	/// スタンバイ状態チェック
	/// </summary>
	/// <returns><c>true</c>, if standby was ised, <c>false</c> otherwise.</returns>
	public bool IsStandby()
	{
		return IsState(StateStandby);
	}

	/// <summary>
	/// ボールサーブスタンバイ
	/// </summary>
	public void STATE_SERVE_STANDBY()
	{
		SetState(StateServeStandbyInit, StateServeStandby, 0.0f);
	}

	/// <summary>
	/// ボールサーブスタンバイ状態初期化
	/// </summary>
	private void StateServeStandbyInit()
	{
		trailRenderer.time = 0.0f;

		rigid.isKinematic = true;
		rigid.useGravity = false;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = Vector3.zero;
		// Reuses standbyPos from the last STATE_STANDBY call, or the zero vector if that was never
		// called.
		transform.position = standbyPos;

		// All three counters and the serve flags start fresh for each serve. While isServeBall is
		// true, collisions do not add to boundCnt or hitCnt.
		ResetBoundCnt();
		ResetHitCnt();
		ResetRallyCnt();

		isServeBall = true;
		isServeBind = false;
		isTossBall = false;
		isRally = false;

		// Undoes any earlier BallInvisible call so the served ball is drawn and collides solidly.
		renderer.enabled = true;
		collider.isTrigger = false;
	}

	/// <summary>
	/// クローンボールを生成
	/// </summary>
	public void CloneBall()
	{
		// The copy includes this component, which is destroyed next. The clone is left as a plain
		// physics object with no state machine, tagged "BallClone" and kept under the same parent.
		cloneBall = GameObject.Instantiate(this.gameObject, this.transform.position, Quaternion.identity);
		Destroy(cloneBall.GetComponent<ChallengeBall>());
		cloneBall.tag = "BallClone";
		cloneBall.transform.parent = this.transform.parent;

		if (SingletonCustom<ChallengeStageManager>.Instance.GetStage().isSleepCloneBall)
		{
			// When the stage asks for it, the clone's rigidbody is put to sleep so it rests where
			// it was made until something disturbs it.
			cloneBall.GetComponent<Rigidbody>().Sleep();
		}
	}

	/// <summary>
	/// ボールサーブスタンバイ状態
	/// </summary>
	private void StateServeStandby()
	{
		
	}

	/// <summary>
	/// ボールサーブスタンバイ状態チェック
	/// </summary>
	/// <returns><c>true</c>, if standby was ised, <c>false</c> otherwise.</returns>
	public bool IsServeStandby()
	{
		return IsState(StateServeStandby);
	}

	/// <summary>
	/// 止まったか詳しくチェック
	/// </summary>
	public void STATE_STOP_CHECK(Vector3 _serveVec, bool _isToss = false)
	{
		trailRenderer.time = 0.75f;

		// Physics takes over the ball, and it starts with exactly _serveVec as its velocity.
		rigid.isKinematic = false;
		rigid.useGravity = true;

		isTossBall = _isToss;

		rigid.velocity= _serveVec;
		// rallyCnt is not reset here. It keeps growing across shots until STATE_SERVE_STANDBY or
		// ResetRallyCnt clears it.
		ResetBoundCnt();
		ResetHitCnt();
		stopTimeLimit = 0.0f;
		isDirectStop = false;
		// Enters StateStopCheck with no init step. The timeout and forced-stop flag were cleared
		// just above.
		SetState (StateStopCheck, 0.0f, false);
	}

	/// <summary>
	/// 止まったか詳しくチェック状態
	/// </summary>
	private void StateStopCheck()
	{
		// A toss ball is never checked for stopping. Any collision clears isTossBall, and checking
		// starts from the next frame.
		if (isTossBall == false)
		{
			// stopTimeLimit adds up flight time. For example, with a stage limit of 5, about 5
			// seconds of checking sets isDirectStop and forces a stop whatever the speed.
			if (stopTimeLimit >= SingletonCustom<ChallengeStageManager>.Instance.GetStage().stopTimeLimit)
			{
				isDirectStop = true;
			}
			else
			{
				stopTimeLimit += Time.deltaTime;
			}

			// && binds tighter than ||, so this reads as (speed ≤ 0.5 and spin ≤ 0.25) or a forced
			// stop. Speed 0.4 with spin 0.3 does not stop the ball unless it is forced.
			if (
				CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) <= STOP_SPEED && 
				CalcManager.Length(CalcManager.mVector3Zero, rigid.angularVelocity) <= STOP_SPEED * 0.5f ||
				isDirectStop
			)
			{
				SetState(StateStopInit, StateStop, 0.0f);
			}
		}
	}

	/// <summary>
	/// ステートステートのチェック
	/// </summary>
	public bool IsStopCheck()
	{
		return IsState(StateStopCheck);
	}

	/// <summary>
	/// 止まった時初期化
	/// </summary>
	private void StateStopInit()
	{

	}

	/// <summary>
	/// 止まった時
	/// </summary>
	private void StateStop()
	{
		// If the ball speeds up again past either threshold, it goes back to StopCheck with its
		// timer kept. After a forced stop it stays in StateStop.
		if (
			CalcManager.Length(CalcManager.mVector3Zero, rigid.velocity) > STOP_SPEED ||
			CalcManager.Length(CalcManager.mVector3Zero, rigid.angularVelocity) > STOP_SPEED * 0.5f
		)
		{
			//狙いのボールを止めていないラケットが通った場合
			if (isDirectStop == false)
			{
				SetState (StateStopCheck, 0.0f, false);
			}
		}
	}

	/// <summary>
	/// ステートステートのチェック
	/// </summary>
	public bool IsStop()
	{
		return IsState(StateStop);
	}

	/// <summary>
	/// 止まった直後のディレイ中からの強制停止を可能にする
	/// </summary>
	/// <param name="_flg">If set to <c>true</c> flg.</param>
	public void SetIsDirectStop(bool _flg)
	{
		// Passing true makes StateStop ignore any new movement, and in StopCheck it forces
		// StateStop on the next update.
		isDirectStop = _flg;
	}

	/// <summary>
	/// 落としている状態
	/// </summary>
	private void StateDrop()
	{
	}

	/// <summary>
	/// ボールが落としている時か
	/// </summary>
	/// <returns><c>true</c>, if drop was ised, <c>false</c> otherwise.</returns>
	public bool IsDrop()
	{
		// StateDrop has no per-frame work; it only marks that the ball reached the floor during
		// stop checking.
		return IsState(StateDrop);
	}

	/// <summary>
	/// トリガー衝突時
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col)
	{
		// This trigger path matters only after BallInvisible has made the collider a trigger. It
		// follows the same floor rule as OnCollisionEnter.
		if (col.gameObject.tag == "Floor")
		{
			if (IsStopCheck() || IsStop())
			{
				//落下すると判断
				if (IsDrop() == false)
				{
					SetState(StateDrop, 0.0f, false);
				}
			}
		}
	}

	/// <summary>
	/// 衝突時
	/// </summary>
	/// <param name="_col">Col.</param>
	private void OnCollisionEnter(Collision _col)
	{
		//サーブボールならすぐにフラグ降ろす
		if (isServeBall)
		{
			// For ServeRacketNo 0 the serve flag drops at the first contact made with local z > 0,
			// and for 1 at local z < 0. Contacts on the other side leave it set.
			switch (SingletonCustom<ChallengePlayerManager>.Instance.ServeRacketNo)
			{
			case 0:
				if (transform.localPosition.z > 0.0f)
				{
					isServeBall = false;
					Debug.Log ("サーブボールフラグを下ろす");
				}
				break;
			case 1:
				if (transform.localPosition.z < 0.0f)
				{
					isServeBall = false;
					Debug.Log ("サーブボールフラグを下ろす");
				}
				break;
			}
		}

		// isRally flips each time the ball touches a Desk or RallyObject on the opposite side from
		// its last flip, and every flip adds one to rallyCnt. For racket 0, contacts at z = +1,
		// then -1, then -0.5 give rallyCnt 1, 2, 2.
		if(_col.gameObject.tag == "Desk" || _col.gameObject.tag == "RallyObject")
		{
			//0を基準にする
			switch (SingletonCustom<ChallengePlayerManager>.Instance.ServeRacketNo)
			{
			case 0:
				if(isRally == false)
				{
					if (transform.localPosition.z > 0.0f)
					{
						isRally = true;
						rallyCnt++;
					}
				}
				else
				{
					if (transform.localPosition.z < 0.0f)
					{
						isRally = false;
						rallyCnt++;
					}
				}
				break;
			case 1:
				if(isRally == false)
				{
					if (transform.localPosition.z < 0.0f)
					{
						isRally = true;
						rallyCnt++;
					}
				}
				else
				{
					if (transform.localPosition.z > 0.0f)
					{
						isRally = false;
						rallyCnt++;
					}
				}
				break;
			}
		}

		//タグ別エフェクト
		if (_col.gameObject.tag == "Desk")
		{
			//サーブボールのバウンドはカウントしない
			if (isServeBall == false)
			{
				// isServeBall may have been lowered earlier in this same collision, so the serve's
				// landing on the far side already counts as a bounce.
				boundCnt++;
			}

			// The desk effect plays only when the vertical velocity read here is at least 1.5, so
			// soft touches make only the bounce sound.
			if (rigid.velocity.y >= 1.5f)
			{
				hitEffect[1].transform.position = _col.contacts[0].point + Vector3.up * 0.1f;
				hitEffect[1].Play();
			}

			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.SE_BALL_BOUND);
		}
		else if(_col.gameObject.tag != "Floor")
		{
			// Floor contacts get no effect; every other non-desk object uses the shared hit
			// effect.
			PlayHitEffect(_col.contacts[0].point);
		}

		//サーブボールの衝突はカウントしない
		if (isServeBall == false)
		{
			// hitCnt counts every collision, including desk and floor, once the serve flag is
			// down.
			hitCnt++;
		}
		else
		{
			isServeBind = true;
		}

		if(_col.gameObject.tag == "Floor")
		{
			if (IsStopCheck() || IsStop())
			{
				//落下すると判断
				if (IsDrop() == false)
				{
					// A floor contact during stop checking or after a stop switches the ball to
					// StateDrop.
					SetState(StateDrop, 0.0f, false);
				}
			}
		}

		//何かに当たったらトスボールではなくなる
		isTossBall = false;
	}

	/// <summary>
	/// ボールの透明度を設定
	/// </summary>
	public void SetAlpha(bool _is_enable)
	{
		// Fetched lazily here in case SetAlpha is called before Init.
		if (mat == null)
		{
			mat = GetComponent<MeshRenderer>().material;
		}

		if(_is_enable == true)
		{
			// Enabled means fully opaque; disabled halves the alpha of both the body colour and
			// the outline.
			mat.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
			mat.SetColor ("_OutlineColor", new Color (0.0f, 0.0f, 0.0f, 1.0f));
		}
		else
		{
			mat.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 0.5f));
			mat.SetColor ("_OutlineColor", new Color (0.0f, 0.0f, 0.0f, 0.5f));
		}
	}
		
	/// <summary>
	/// バウンド回数の取得
	/// </summary>
	/// <returns>The bound cnt.</returns>
	public int GetBoundCnt()
	{
		return boundCnt;
	}

	/// <summary>
	/// バウンド回数に加算
	/// </summary>
	/// <param name="_value">Value.</param>
	public void AddBoundCnt(int _value)
	{
		// Adds any amount, including a negative one, without the serve-flag rule that
		// OnCollisionEnter applies.
		boundCnt += _value;
	}

	/// <summary>
	/// バウンド回数のリセット
	/// </summary>
	public void ResetBoundCnt()
	{
		boundCnt = 0;
	}

	/// <summary>
	/// 返した回数の取得
	/// </summary>
	/// <returns>The hit count.</returns>
	public int GetHitCnt()
	{
		return hitCnt;
	}

	/// <summary>
	/// 返した回数のリセット
	/// </summary>
	public void ResetHitCnt()
	{
		hitCnt = 0;
	}

	/// <summary>
	/// 停止時の疑似シュート可能時間のリセット
	/// </summary>
	public void ResetStopTimeLimit()
	{
		// Restarts the timeout that StateStopCheck compares with the stage's stopTimeLimit.
		stopTimeLimit = 0.0f;
	}

	/// <summary>
	/// ラリー回数の取得
	/// </summary>
	/// <returns>The rally cnt.</returns>
	public int GetRallyCnt()
	{
		return rallyCnt;
	}

	/// <summary>
	/// ラリー回数のリセット
	/// </summary>
	public void ResetRallyCnt()
	{
		rallyCnt = 0;
	}

	/// <summary>
	/// ラリー回数の加算
	/// </summary>
	public void AddRallyCnt()
	{
		// Only the count changes; isRally, and so which side the next flip expects, stays the
		// same.
		rallyCnt++;
	}

	/// <summary>
	/// エフェクトを再生
	/// </summary>
	/// <param name="_pos">Position.</param>
	public void PlayHitEffect(Vector3 _pos)
	{
		//１個のエフェクトが何かしら再生中なら出さない
		if (hitEffect[0].isPlaying == false)
		{
			// Index 0 is the general hit effect and index 1 the desk effect, so hitEffect needs at
			// least two entries.
			hitEffect[0].transform.position = _pos;
			hitEffect[0].Play();
		}
	}

	/// <summary>
	/// サーブ時、返し時を相手コート判定にする
	/// </summary>
	/// <returns><c>true</c>, if rally was ised, <c>false</c> otherwise.</returns>
	public bool IsRally()
	{
		return isRally;
	}

	/// <summary>
	/// ボールの描画に関係する
	/// </summary>
	/// <param name="_invisible">If set to <c>true</c>, the ball is not drawn.</param>
	public void BallInvisible(bool _invisible = true, bool _collider = false)
	{
		// Passing _collider as true makes the sphere a trigger, so the floor is then detected only
		// through OnTriggerEnter.
		renderer.enabled = !_invisible;
		collider.isTrigger = _collider;
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update() 
	{
		//状態ごと実行
		base.Update();

		//高さに応じてスケールを変更
		float _man = Mathf.Clamp(7.35f / transform.localPosition.y, 0.0f, 1.0f);
		// _man is 7.35 / y clamped to 0–1, and the scale is 10 plus up to 5. At y = 14.7: _man
		// 0.5, 0.5 × 30 = 15, clamped to 5, scale 15. At y ≤ 7.35 (positive) the scale is 10. At y
		// = 0 the division gives +infinity, so the scale is 10; negative y gives 15.
		float _scale = 10.0f + Mathf.Clamp((1.0f - _man) * 30.0f, 0.0f, 5.0f);
		TransformExtension.SetLocalScale(this.transform, _scale, _scale, _scale);

		float _moveValueX = 0.0f;
		float _moveValueZ = 0.0f;

		if (transform.localPosition.x > 0.0f)
		{
			// Inside ±2.37 the offset is 0, and outside it pulls the desk shadow back by up to 1.
			// At x = 3.0 the shadow sits at 2.37; at x = 4.0 the offset clamps to -1, so it sits
			// at 3.0.
			_moveValueX = Mathf.Clamp(SHADOW_DESK_WIDTH - transform.localPosition.x, -1.0f, 0.0f);
		}
		else
		{
			_moveValueX = Mathf.Clamp(-SHADOW_DESK_WIDTH - transform.localPosition.x, 0.0f, 1.0f);
		}

		if (transform.localPosition.z > 0.0f)
		{
			_moveValueZ = Mathf.Clamp(SHADOW_DESK_HEIGHT - transform.localPosition.z, -1.0f, 0.0f);
		}
		else
		{
			_moveValueZ = Mathf.Clamp(-SHADOW_DESK_HEIGHT - transform.localPosition.z, 0.0f, 1.0f);
		}

		TransformExtension.SetLocalPositionX(rendererShadow.transform, transform.localPosition.x + _moveValueX);
		TransformExtension.SetLocalPositionZ(rendererShadow.transform, transform.localPosition.z + _moveValueZ);

		//影の位置調整（床用台の位置に参照）
		if (transform.localPosition.x > SHADOW_DESK_WIDTH || transform.localPosition.x < -SHADOW_DESK_WIDTH ||
			transform.localPosition.z > SHADOW_DESK_HEIGHT || transform.localPosition.z < -SHADOW_DESK_HEIGHT)
		{
			// The floor shadow follows the ball only when the ball is outside the desk rectangle
			// on either axis. Otherwise it stays at the local origin.
			TransformExtension.SetLocalPositionX(rendererFloorShadow.transform, transform.localPosition.x);
			TransformExtension.SetLocalPositionZ(rendererFloorShadow.transform, transform.localPosition.z);
		}
		else
		{
			TransformExtension.SetLocalPositionX(rendererFloorShadow.transform, 0.0f);
			TransformExtension.SetLocalPositionZ(rendererFloorShadow.transform, 0.0f);
		}

		//影の移動（UV移動）
		if (transform.localPosition.x > 0.0f)
		{
			// Same distances times 5, so the texture offset saturates 0.2 past the edge. At x =
			// 2.57, (2.37 - 2.57) × 5 = -1, which slides the shadow image fully off.
			_moveValueX = Mathf.Clamp((SHADOW_DESK_WIDTH - transform.localPosition.x) * 5.0f, -1.0f, 0.0f);
		}
		else
		{
			_moveValueX = Mathf.Clamp((-SHADOW_DESK_WIDTH - transform.localPosition.x) * 5.0f, 0.0f, 1.0f);
		}

		if (transform.localPosition.z > 0.0f)
		{
			_moveValueZ = Mathf.Clamp((SHADOW_DESK_HEIGHT - transform.localPosition.z) * 5.0f, -1.0f, 0.0f);
		}
		else
		{
			_moveValueZ = Mathf.Clamp((-SHADOW_DESK_HEIGHT - transform.localPosition.z) * 5.0f, 0.0f, 1.0f);
		}

		// Using Renderer.material here also gives the shadow its own material instance.
		rendererShadow.material.SetTextureOffset("_MainTex", new Vector2(_moveValueX, _moveValueZ));

		if (mat == null)
		{
			mat = GetComponent<MeshRenderer>().material;
		}

		// A toss ball falling between local y 7.3 and Racket.BALL_HEIGHT_MAX gets a thick red
		// outline. Every other ball gets the thin black one.
		if (isTossBall == true &&
			Racket.BALL_HEIGHT_MAX > transform.localPosition.y &&
			transform.localPosition.y > 7.3f &&
			rigid.velocity.y < 0.0f)
		{
			mat.SetFloat("_Outline", 0.7f);
			mat.SetColor("_OutlineColor", Color.red);
		}
		else
		{
			mat.SetFloat("_Outline", 0.2f);
			mat.SetColor("_OutlineColor", Color.black);
		}

		// Both shadows first copy the ball's own visibility. Each is then hidden whenever the
		// ball's world height is below that shadow's.
		rendererShadow.enabled = rendererFloorShadow.enabled = rendererShadow.enabled = renderer.enabled;

		//下と被ったら描画しない
		rendererShadow.enabled = (rendererShadow.enabled && transform.position.y >= rendererShadow.transform.position.y);
		rendererFloorShadow.enabled = (rendererFloorShadow.enabled && transform.position.y >= rendererFloorShadow.transform.position.y);
	}
}
