/*
 * Runs one ball throw of the gacha game as a state machine held in gameState. Init sets up the
 * stage, players, ball and throw UI, stores the end callback and leaves the state in
 * THROW_STANDBY. GameStart or Restart then shows the throw arrow and gauge and moves to
 * THROW_WAIT. BallThrow hands the throw to the scene and switches to OBJ_STOP_WAIT. In that state
 * UpdateMethod advances ball friction and pin checks each frame until ball and pins have stopped,
 * then sets THROW_RESULT and calls the callback.
 */
using UnityEngine;
using TMPro;

public class GachaGameManager : SingletonCustom<GachaGameManager>
{

	//ゲームの状態
	GameStateType gameState;

	//ゲームを終了するときに呼ばれるデリゲート
	public System.Action gameEndCallBack = null;

	//エフェクト用時間管理
	private float effectTime = 0.00f;

	//シーン
	[SerializeField][Header("シーン")]
	private Scene_Gacha scene;

	//位置調整用のオブジェクト
	[SerializeField][Header("投球UIアンカー")]
	private Transform ballThrowUiAnchor;

	//----------------------
	// プロパティ
	//----------------------
	public GameStateType GameState { get { return gameState; } set { gameState = value; } }

	/// <summary>
	/// ゲームの状態
	/// </summary>
	public enum GameStateType
    {
		THROW_STANDBY,		//投球準備
		THROW_WAIT,			//投球待ち
		OBJ_STOP_WAIT,		//オブジェクトが停止するまで停止
		THROW_RESULT,       //結果を反映
		LANE_RESET,			//レーンにスペアかストライクかの結果を反映
		NEXT_THROW,			//レーンにピンを並べお互いに次の投球
    }

	/// <summary>
	/// True only when the current state equals the given one exactly.
	/// </summary>
	public bool CheckGameState(GameStateType _state)
	{
		return gameState == _state;
	}

	//----------------------
	// パブリックメソッド
	//----------------------

	/// <summary>
	/// 初期化メソッド
	/// </summary>
	public void Init(System.Action _gameEndCallBack)
	{
		//ステージ初期化
		MainStageManager.Instance.Init(false);
		MainPlayerManager.Instance.Init();
		MainBallManager.Instance.InitGacha();
		// The UI is created under ballThrowUiAnchor before its Instance is used on the next line.
		BallThrowUI.Create(ballThrowUiAnchor);
		BallThrowUI.Instance.Init();
		// The ball is put on standby only after the ball manager has run InitGacha.
		MainBallManager.Instance.BallStandby();

		gameEndCallBack = _gameEndCallBack;

		// THROW_STANDBY has no work in UpdateMethod, so nothing moves until GameStart is called.
		gameState = GameStateType.THROW_STANDBY;
	}

	public void GameStart()
	{
		BallThrowUI.Instance.SetActiveThrowArrow(true, true);
		BallThrowUI.Instance.SetParameterGauge();
		gameState = GameStateType.THROW_WAIT;
	}

	public void Restart()
	{
		// Unlike GameStart, this also resets the camera and puts the ball back on standby, so it
		// can follow a finished throw.
		MainStageManager.Instance.ResetCameraPos(true, 1f);
		MainBallManager.Instance.BallStandby();
		BallThrowUI.Instance.SetActiveThrowArrow(true, true);
		BallThrowUI.Instance.SetParameterGauge();
		gameState = GameStateType.THROW_WAIT;
	}

	/// <summary>
	/// 更新メソッド
	/// </summary>
	public void UpdateMethod()
	{
		//コース関連の更新
		MainStageManager.Instance.UpdateMethod();

		//各状態のアップデート処理
		switch (gameState)
        {
			case GameStateType.THROW_STANDBY:
				break;
			// Player input and the camera following the ball's x position are updated only while
			// waiting for the throw.
			case GameStateType.THROW_WAIT:

				//プレイヤー側の更新
				MainPlayerManager.Instance.UpdateMethod();

				//カメラをボールの移動に合わせる
				MainStageManager.Instance.SetStageCameraPosX(MainBallManager.Instance.GetNowTurnBallPos(true).x);

				break;
			case GameStateType.OBJ_STOP_WAIT:

				//動摩擦の更新を行う
				MainBallManager.Instance.UpdateDynamicFriction();

				//滑走状況からボールの状態を判定を行う
				MainBallManager.Instance.CheckBallStop();

				//ピンの状況を更新
				MainStageManager.Instance.CheckPinStop();

				//対象に自動でカメラを合わせる
				MainStageManager.Instance.MoveCameraWork(MainBallManager.Instance.GetNowTurnBallPos(false));

				// The result is reached only when the ball is in HOLE or STOP and every pin has
				// stopped; until then the state stays and these checks repeat next frame.
				if (MainBallManager.Instance.CheckBallState(MainBallManager.BallState.HOLE) ||
					MainBallManager.Instance.CheckBallState(MainBallManager.BallState.STOP))
				{
					//ボールが停止、もしくはボールが落下し終わった場合待機
					if (MainStageManager.Instance.IsPinAllStop())
                    {
						// The state changes before the callback runs, so the callback sees
						// THROW_RESULT and this branch does not fire again unless the state is set
						// back to OBJ_STOP_WAIT.
						gameState = GameStateType.THROW_RESULT;
						if (gameEndCallBack != null)
						{
							gameEndCallBack();
						}
						
					}

				}

				break;
			// No work here; the state stays THROW_RESULT until something such as Restart changes
			// it.
			case GameStateType.THROW_RESULT:

				break;
			// LANE_RESET passes straight on to NEXT_THROW, which has no case and so does nothing
			// further.
			case GameStateType.LANE_RESET:
				gameState = GameStateType.NEXT_THROW;
				break;

		}
	}

	/// <summary>
	/// 最終更新メソッド
	/// </summary>
	public void LateUpdateMethod()
	{
		MainBallManager.Instance.LateUpdateMethod();
	}

	public void BallThrow()
    {
		// Any tween still running on the camera root is stopped first, so it cannot keep moving
		// the camera after the reset.
		iTween.Stop(MainStageManager.Instance.GetCameraRoot().gameObject);
		MainStageManager.Instance.SetCameraMoveStartData();
		MainStageManager.Instance.ResetCameraPos(false, 1f);
        scene.menu.HideInstructionText();
		scene.BallThrow();
		gameState = GameStateType.OBJ_STOP_WAIT;
	}
}
