/*
 * Runs one game as a state machine driven by UpdateMethod. StartTurn hands the throw to the touch
 * UI or the CPU and waits. BallThrow then switches to waiting for the ball and pins to stop, and
 * ThrowResult scores the throw and may start the rake. Once the result effect and the rake are
 * done, the game either ends through the stored callback or ThrowStandby picks the next ball or
 * member. Init must run before GameStart, and playFrameNo counts frames from 0.
 */
using UnityEngine;

/// <summary>
/// メインゲーム(シングル・オフライン対戦・ネット対戦)の進行
/// </summary>
public class MainGameManager : SingletonCustom<MainGameManager>
{
	/// <summary>
	/// States run in this order for each throw; UpdateMethod acts only on THROW_WAIT through
	/// NEXT_THROW, so THROW_STANDBY and GAME_END do nothing there beyond the stage update.
	/// </summary>
	public enum GameStateType
	{
		THROW_STANDBY,		//	投球準備
		THROW_WAIT,			//	投球待ち
		OBJ_STOP_WAIT,		//	ボールとピンが止まるのを待つ
		THROW_RESULT,		//	投球結果
		LANE_RESET,			//	レーンを戻す
		NEXT_THROW,			//	次の投球へ
		GAME_END,			//	ゲーム終了
	}

	[SerializeField]
	private GameStateType gameState;

	[SerializeField, Header("AI")]
	private CpuArtificialIntelligence cpuAi;

	//	ゲーム終了時に呼ぶ
	private System.Action gameEndCallBack;
	//	結果演出の残り時間
	private float intervalTime;
	//	フレーム数と今のフレーム
	private int frameNum;
	/// <summary>
	/// Zero-based index of the frame being played; it reaches frameNum - 1 on the last frame, e.g.
	/// 9 when frameNum is 10.
	/// </summary>
	private int playFrameNo;

	public int FrameNum { get { return frameNum; } }

	//========================================================================//
	//	初期化: ステージ・プレイヤー・ボール・投球UI・スコア・CPU
	//========================================================================//
	public void Init(System.Action _gameEndCallBack)
	{
		gameEndCallBack = _gameEndCallBack;
		// Turns the saved frame setting into a frame count, which ScoreManager is given below as
		// well.
		frameNum = GameDataParams.GetPlayFrameNum(GameSaveData.GetPlayFrameNum());
		playFrameNo = 0;

		SingletonCustom<MainStageManager>.Instance.Init(true);
		SingletonCustom<MainPlayerManager>.Instance.Init();
		SingletonPhoton<MainBallManager>.Instance.Init();
		BallThrowUI.Create(SingletonCustom<GameUiManager>.Instance.transform);
		SingletonCustom<BallThrowUI>.Instance.Init();
		SingletonCustom<ScoreManager>.Instance.Init(SingletonCustom<MainPlayerManager>.Instance.MemberNum, frameNum, false);
		cpuAi.Init();

		gameState = GameStateType.THROW_STANDBY;
	}

	//========================================================================//
	//	ゲーム開始
	//========================================================================//
	public void GameStart()
	{
		SingletonPhoton<MainBallManager>.Instance.BallStandby();
		SingletonCustom<MainStageManager>.Instance.PinResetPos(true);
		// StartTurn moves the state to THROW_WAIT, so play begins only after GameStart.
		StartTurn();
	}

	//========================================================================//
	//	更新
	//========================================================================//
	public void UpdateMethod()
	{
		MainStageManager stage = SingletonCustom<MainStageManager>.Instance;
		MainBallManager ball = SingletonPhoton<MainBallManager>.Instance;
		MainPlayerManager player = SingletonCustom<MainPlayerManager>.Instance;

		// The stage updates on every call, whatever the state.
		stage.UpdateMethod();

		switch (gameState)
		{
		case GameStateType.THROW_WAIT:
			player.UpdateMethod();
			// While aiming, the stage camera follows the ball's x position.
			stage.SetStageCameraPosX(ball.GetNowTurnBallPos(true).x);
			break;

		case GameStateType.OBJ_STOP_WAIT:
			ball.UpdateDynamicFriction();
			stage.MoveCameraWork(ball.GetNowTurnBallPos(false));
			ball.CheckBallStop();
			stage.CheckPinStop();
			// The result is taken only once the ball has stopped or dropped into the hole and
			// every pin is still, so fallen pins are counted after they settle.
			if ((ball.CheckBallState(MainBallManager.BallState.HOLE) || ball.CheckBallState(MainBallManager.BallState.STOP))
				&& stage.IsPinAllStop())
			{
				ThrowResult();
			}
			break;

		case GameStateType.THROW_RESULT:
			stage.CheckPinStop();
			// intervalTime was set by ThrowResult from the result effect's length; the state holds
			// until that time runs out and the rake has stopped.
			intervalTime -= Time.deltaTime;
			if (intervalTime <= 0.0f && stage.IsRakeStop())
			{
				// On true the ball is cleared before the end callback runs.
				if (CheckGameEnd())
				{
					gameState = GameStateType.GAME_END;
					ball.ChangeNone();
					gameEndCallBack();
				}
				else
				{
					gameState = GameStateType.LANE_RESET;
				}
			}
			break;

		case GameStateType.LANE_RESET:
			// LANE_RESET only lets one update pass before NEXT_THROW.
			gameState = GameStateType.NEXT_THROW;
			break;

		case GameStateType.NEXT_THROW:
			// ThrowStandby leaves NEXT_THROW at once, so it runs one time per throw.
			ThrowStandby();
			break;
		}
	}

	public void LateUpdateMethod()
	{
		SingletonPhoton<MainBallManager>.Instance.LateUpdateMethod();
	}

	//========================================================================//
	//	投げた(MainBallManagerから)
	//========================================================================//
	public void BallThrow()
	{
		// Starts the camera's follow data from here and moves to waiting for the ball and pins to
		// stop.
		SingletonCustom<MainStageManager>.Instance.SetCameraMoveStartData();
		gameState = GameStateType.OBJ_STOP_WAIT;
	}

	//	全員が投げ終わったか
	private bool CheckGameEnd()
	{
		// Returns true only when no member is left unfinished; with zero members it returns true.
		for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
		{
			if (!SingletonCustom<ScoreManager>.Instance.IsPlayFinish(i))
			{
				return false;
			}
		}
		return true;
	}

	//========================================================================//
	//	投球結果: 倒れたピンを記録し、レーキと演出を始める
	//========================================================================//
	private void ThrowResult()
	{
		MainStageManager stage = SingletonCustom<MainStageManager>.Instance;
		ScoreManager score = SingletonCustom<ScoreManager>.Instance;
		int member = SingletonCustom<MainPlayerManager>.Instance.NowMemberNo;
		int throwNo = SingletonCustom<MainPlayerManager>.Instance.NowThrowNo;
		bool gutter = SingletonPhoton<MainBallManager>.Instance.IsGutter;

		// The state changes first so UpdateMethod does not call this again on the next update.
		gameState = GameStateType.THROW_RESULT;

		// Fallen pins are checked, with the gutter flag, before the standing pins are given to the
		// score for this member, frame and throw.
		stage.CheckPinFall(gutter);
		score.SetScore(member, playFrameNo, throwNo, stage.IsPinStand(), gutter);

		//	フレームの終わりか、全部倒れたらピンを片付ける
		bool lastFrame = playFrameNo == frameNum - 1;
		if ((lastFrame && (throwNo == 2 || (throwNo == 1 && !score.IsCanThreeThrow(member)) || stage.IsPinAllFall()))
			|| (!lastFrame && (throwNo >= 1 || stage.IsPinAllFall() || score.IsPlayFinish(member))))
		{
			stage.RakeMoveStart();
		}

		// The returned effect length becomes the wait counted down in THROW_RESULT.
		intervalTime = SingletonCustom<GameUiManager>.Instance.PlayThrowResultEffect(playFrameNo, throwNo, score.GetScoreData(member), lastFrame);
	}

	//========================================================================//
	//	次の投球の準備: 同じ人の次の球か、次の人へ
	//========================================================================//
	private void ThrowStandby()
	{
		MainStageManager stage = SingletonCustom<MainStageManager>.Instance;
		MainPlayerManager player = SingletonCustom<MainPlayerManager>.Instance;

		gameState = GameStateType.THROW_STANDBY;
		// The camera goes back to its start before the next throw.
		stage.ResetCameraPos(false, 1.0f);

		// On the last frame the member keeps throwing after throw 0 and, when IsCanThreeThrow
		// holds, after throw 1; PinResetPos gets true when every pin fell, as NextMember passes,
		// and false while pins stand.
		if (playFrameNo == frameNum - 1)
		{
			//	最終フレーム: ストライクかスペアなら3投目まで
			if (player.NowThrowNo == 0
				|| (player.NowThrowNo < 2 && SingletonCustom<ScoreManager>.Instance.IsCanThreeThrow(player.NowMemberNo)))
			{
				player.NextBall();
				stage.PinResetPos(stage.IsPinAllFall());
			}
			else
			{
				NextMember();
			}
		}
		else if (player.NowThrowNo == 0 && !stage.IsPinAllFall())
		{
			player.NextBall();
			stage.PinResetPos(false);
		}
		else
		{
			NextMember();
		}

		// The pin UI shows a full rack for a new member (NextMember set throw 0) or after all pins
		// fell; otherwise it shows the pins still standing.
		SingletonPhoton<MainBallManager>.Instance.BallStandby();
		if (player.NowThrowNo == 0 || stage.IsPinAllFall())
		{
			SingletonCustom<GameUiManager>.Instance.SetInitRemainingPins();
		}
		else
		{
			SingletonCustom<GameUiManager>.Instance.SetRemainingPins(stage.IsPinStand());
		}

		StartTurn();
	}

	//	次の人へ(一巡したら次のフレーム)
	private void NextMember()
	{
		// The player manager returns true when it wraps to the first member, which is when a new
		// frame starts and every member's frame position is moved.
		if (SingletonCustom<MainPlayerManager>.Instance.NextMember())
		{
			playFrameNo++;
			for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
			{
				SingletonCustom<ScoreManager>.Instance.UpdateFramePos(i, playFrameNo);
			}
		}
		// Pins are reset with true whenever play moves to another member.
		SingletonCustom<MainStageManager>.Instance.PinResetPos(true);
	}

	//	ターン開始: 人なら投球UI、CPUなら投げさせる
	private void StartTurn()
	{
		MainPlayerManager player = SingletonCustom<MainPlayerManager>.Instance;
		// The turn effect plays only with two or more members and on a member's first throw of the
		// frame.
		if (player.MemberNum >= 2 && player.NowThrowNo == 0)
		{
			SingletonCustom<GameUiManager>.Instance.PlayTurnProduction();
		}

		// A member handled on this device gets the aim arrow and gauge; any other member throws
		// through the CPU AI.
		if (player.IsPlayer(player.NowMemberNo))
		{
			SingletonCustom<BallThrowUI>.Instance.SetActiveThrowArrow(true, true);
			SingletonCustom<BallThrowUI>.Instance.SetParameterGauge();
		}
		else
		{
			cpuAi.Throw();
		}

		// The state is set after cpuAi.Throw returns.
		gameState = GameStateType.THROW_WAIT;
	}
}
