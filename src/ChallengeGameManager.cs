/*
 * Runs one challenge-mode bowling session as a state machine that UpdateMethod steps once per
 * frame. Init builds the stage and sets up the stage, player, ball, UI and CPU singletons, and
 * GameStart shows the ball and enters THROW_WAIT. BallThrow enters OBJ_STOP_WAIT, which polls the
 * ball and pins until THROW_RESULT. From there the game either calls the end callback or passes
 * through LANE_RESET and NEXT_THROW into ThrowStandby, which resets the camera, pins and ball and
 * returns to THROW_WAIT. Stage settings are read through NowStage and the throw count through
 * MainPlayerManager.
 */
using UnityEngine;

/// <summary>
/// 課題モード用ゲーム全体
/// 　統括する事で何が起こっているか判断できるように
/// </summary>
public class ChallengeGameManager : SingletonCustom<ChallengeGameManager> {
	// ゲーム全体の状態
	public enum GameStateType {
		THROW_STANDBY,      // 次のプレイの待機
		THROW_WAIT,         // ボールが投げられる
		OBJ_STOP_WAIT,      // 停止待ち(ピン,ボール共に)
		THROW_RESULT,       // 投球結果
		LANE_RESET,         // レーンリセット
		NEXT_THROW          // 次の投球しスタンバイへ(投球回数++)
	}
	/// <summary>
	/// In THROW_STANDBY, UpdateMethod only updates the stage; only GameStart and ThrowStandby move
	/// the game on to THROW_WAIT.
	/// </summary>
	private GameStateType gameState = GameStateType.THROW_STANDBY;
	public GameStateType GameState {
		set { gameState = value; }
		get { return gameState; }
	}
	// ゲームの状態
	public bool CheckGameState(GameStateType _state) {
		return (gameState == _state);
	}

	// ゲーム終了時
	public System.Action gameEndCallBack = null;

	// エフェクト全般表示時間
	private float effectTime = 0.0f;

	// 敵
	[SerializeField]
	[Header("AI")]
	private CpuArtificialIntelligence cpuAi;

	// ボール停止待ちの経過時間
	private float ballDirectStopTime;

	// ストック表示
	[SerializeField]
	[Header("ストック表示")]
	private DisplayStockNum displayStockNum;

	// 初期化
	public void Init(System.Action _gameEndCallBack) {
		// ステージ生成
		SingletonCustom<ChallengeStageManager>.Instance.CreateStage();
		// 使用するボールを設定
		GameSaveData.SetSelectBallNo(NowStage.ballNo, -1, true);

		// 制限時間制またはストック数未設定の場合は球数を表示しない
		bool isStockEnd = false;
		// A negative stockNum also makes CheckGameEnd return false, so such a stage never ends by
		// throw count.
		if(CSM.CheckPlayType(ChallengeData.PlayType.LIMIT_TIME) || NowStage.stockNum < 0) {
			isStockEnd = true;
		}
		// 球数設定
		displayStockNum.SetStockNum(NowStage.stockNum, isStockEnd);

		// 分割チャレンジの場合はピン用アンカー設定
		if(CSM.CheckClearType(ChallengeData.ClearType.SPLIT)) {
			// Split challenges pass the stage's pin anchors to MainStageManager, and other
			// challenges get a camera stop offset of 4.75 instead; both are set before
			// MainStageManager.Init runs below.
			SingletonCustom<MainStageManager>.Instance.SetPinAnchorList(SingletonCustom<ChallengeStageManager>.Instance.GetPinAnchorList());
		}
		else {
			SingletonCustom<MainStageManager>.Instance.SetCameraStopOffsetCorr(4.75f);
		}
		// ステージ初期化
		SingletonCustom<MainStageManager>.Instance.Init(false);
		// プレイヤー初期化
		SingletonCustom<MainPlayerManager>.Instance.Init();
		// ボール初期化
		SingletonPhoton<MainBallManager>.Instance.Init();
		// UI初期化
		BallThrowUI.Create(SingletonCustom<GameUiManager>.Instance.transform);
		// Init is called through the singleton right after Create has placed the throw UI under
		// the GameUiManager transform.
		SingletonCustom<BallThrowUI>.Instance.Init();
		// 敵初期化
		cpuAi.Init();

		// 分割チャレンジの場合は残りピンを表示
		SingletonCustom<GameUiManager>.Instance.ShowRemainingPins((CSM.CheckClearType(ChallengeData.ClearType.SPLIT)));
		if(CSM.CheckClearType(ChallengeData.ClearType.SPLIT)) {
			for(int i = 0; i < SingletonCustom<MainStageManager>.Instance.PinList.Length; ++i) {
				 // Every pin whose isPin entry is false is knocked down at start, so only the
				 // split's pins stand; isPin is indexed like PinList and needs at least as many
				 // entries.
				 if(!NowStage.isPin[i]) {
					 SingletonCustom<MainStageManager>.Instance.PinList[i].Fall();
				 }
			 }
			// 初期化時、全ピンチェック
			SingletonCustom<MainStageManager>.Instance.CheckPinFall(false);
 
			// The remaining-pins display takes IsPinStand only after CheckPinFall(false) has
			// recorded the pins knocked down above.
			SingletonCustom<GameUiManager>.Instance.SetRemainingPins(SingletonCustom<MainStageManager>.Instance.IsPinStand());
		}
		// 分割チャレンジ以外はカメラの移動先を上へ
		else {
			Vector3 tmpPos = SingletonCustom<MainStageManager>.Instance.GetCameraMovePos();
			// The camera target is raised 5 units and tilted 45 degrees on X; for example, a move
			// position at y = 2 becomes y = 7.
			tmpPos.y += 5.0f;
			SingletonCustom<MainStageManager>.Instance.SetCameraMovePos(tmpPos);
			// カメラの向き
			SingletonCustom<MainStageManager>.Instance.SetCameraMoveRotX(45.0f);
		}

		gameState = GameStateType.THROW_STANDBY;

		// ゲーム終了時
		gameEndCallBack = _gameEndCallBack;
	}
	// ゲーム開始
	public void GameStart() {
		// ボールを表示
		SingletonPhoton<MainBallManager>.Instance.BallStandby();

		// ピンを初期位置へ
		SingletonCustom<MainStageManager>.Instance.PinResetPos(false);

		// Resetting the timer here makes the OBJ_STOP_WAIT timeout count from this throw only.
		ballDirectStopTime = 0.0f;

		gameState = GameStateType.THROW_WAIT;
	}
	// ゲーム途中で動作する部分Update
	public void UpdateMethod() {
		// カメラ移動はStageがコントロール
		SingletonCustom<MainStageManager>.Instance.UpdateMethod();

		switch(gameState) {
			case GameStateType.THROW_STANDBY:
				// ボールもピンも表示した状態
				break;
			case GameStateType.THROW_WAIT:
				// プレイヤー更新
				SingletonCustom<MainPlayerManager>.Instance.UpdateMethod();
				// カメラ位置の決定
				SingletonCustom<MainStageManager>.Instance.SetStageCameraPosX(SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(true).x);
				break;
			case GameStateType.OBJ_STOP_WAIT:
				// ボール部分の処理
				SingletonPhoton<MainBallManager>.Instance.UpdateDynamicFriction();
				SingletonPhoton<MainBallManager>.Instance.CheckBallStop();

				// ピンの停止チェック
				SingletonCustom<MainStageManager>.Instance.CheckPinStop();

				// カメラの移動作業開始
				SingletonCustom<MainStageManager>.Instance.MoveCameraWork(SingletonPhoton<MainBallManager>.Instance.GetNowTurnBallPos(false));

				// ピンの倒れチェック
				SingletonCustom<MainStageManager>.Instance.CheckPinFall(SingletonPhoton<MainBallManager>.Instance.IsGutter);

				// The timer grows only in this state and acts as a timeout: with stopTimeLimit 10,
				// the ball condition below counts as met after about 10 seconds of frames, even if
				// the ball is still moving.
				ballDirectStopTime += Time.deltaTime;

				// 全てストップした
				if(SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.HOLE) ||
						SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.STOP) ||
						SingletonPhoton<MainBallManager>.Instance.CheckBallState(MainBallManager.BallState.GUTTER) ||
						ballDirectStopTime >= NowStage.stopTimeLimit) {
					// Even when the ball condition holds, the result waits until all pins have
					// stopped and NowStage reports every stage object stopped or dropped; until
					// then the state stays and the checks repeat next frame.
					if(SingletonCustom<MainStageManager>.Instance.IsPinAllStop() && NowStage.IsAllObjStopOrDrop()) {
						gameState = GameStateType.THROW_RESULT;
					}
				}
				break;
			case GameStateType.THROW_RESULT:
				// 表示系エフェクトはストップ判定後
				SingletonCustom<MainStageManager>.Instance.CheckPinStop();

				// エフェクト側の判定は時間で行う
				effectTime -= Time.deltaTime;
				// The game resolves the throw once effectTime, lowered each frame by the frame
				// time, is at or below zero.
				if(effectTime <= 0) {
					// ゲーム終了
					if(CheckGameEnd()) {
						Debug.Log("全フレーム終了");
						// gameEndCallBack is invoked directly, so Init must have stored it before
						// a game can reach this point.
						gameEndCallBack();
					}
					// 次の投球へ
					else {
						// LANE_RESET and NEXT_THROW each last one UpdateMethod call, so
						// ThrowStandby runs two frames after this one.
						gameState = GameStateType.LANE_RESET;
					}
				}
				break;
			case GameStateType.LANE_RESET:
				// 更新
				gameState = GameStateType.NEXT_THROW;
				break;
			case GameStateType.NEXT_THROW:
				// そのまま次スタンバイへ移行
				ThrowStandby();
				break;
		}
	}

	// ゲーム後に動作を完了したい部分
	public void LateUpdateMethod() {
		SingletonPhoton<MainBallManager>.Instance.LateUpdateMethod();
	}

	// ゲーム終了チェック
	public bool CheckGameEnd() {
		// NowThrowNo counts from 0: with stockNum 3 the game ends at throw 2, the third throw. A
		// negative stockNum sets no throw limit.
		return NowStage.stockNum >= 0 && SingletonCustom<MainPlayerManager>.Instance.NowThrowNo >= NowStage.stockNum - 1;
	}

	// 次のプレイスタンバイ
	public void ThrowStandby() {
		// Both THROW_STANDBY and the final THROW_WAIT are set within this one call, so
		// UpdateMethod never sees THROW_STANDBY from here.
		gameState = GameStateType.THROW_STANDBY;

		// カメラ位置をリセット
		SingletonCustom<MainStageManager>.Instance.ResetCameraPos(true, 1.0f);

		// プレイヤーターン加算
		SingletonCustom<MainPlayerManager>.Instance.NextBall();

		// 倒れたピンがあったら戻す
		SingletonCustom<MainStageManager>.Instance.PinResetPos(SingletonCustom<MainStageManager>.Instance.IsPinAllFall());

		// ボール
		SingletonPhoton<MainBallManager>.Instance.BallStandby();

		// The remaining stock is read after NextBall has run, so it uses the throw number of the
		// coming throw.
		Debug.Log("残りストック数 = " + (NowStage.stockNum - SingletonCustom<MainPlayerManager>.Instance.NowThrowNo));
		// ストック表示更新
		displayStockNum.UpdateStockNum(NowStage.stockNum - SingletonCustom<MainPlayerManager>.Instance.NowThrowNo);

		// 投球UI
		SingletonCustom<BallThrowUI>.Instance.SetActiveThrowArrow(true, true);
		SingletonCustom<BallThrowUI>.Instance.SetParameterGauge();

		// Clearing the stop timer here as well keeps each throw's timeout independent.
		ballDirectStopTime = 0.0f;

		// 入力待ち
		gameState = GameStateType.THROW_WAIT;
	}
	
	// サーブボタン
	public void BallThrow() {
		// 戻すカメラ用 一度だけ使用
		SingletonCustom<MainStageManager>.Instance.SetCameraMoveStartData();

		// ボールのストップチェック
		gameState = GameStateType.OBJ_STOP_WAIT;
	}
	
	// 直接アクセスしない
	private ChallengeStageManager CSM { get { return SingletonCustom<ChallengeStageManager>.Instance; } }
	/// <summary>
	/// CSM and NowStage look up the singleton on every access, so NowStage always reflects whatever
	/// GetStage currently returns.
	/// </summary>
	private ChallengeStage NowStage { get { return SingletonCustom<ChallengeStageManager>.Instance.GetStage(); } }
}
