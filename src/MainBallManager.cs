/*
 * Keeps one BallScript per member under the create anchor, plus a single state for the current
 * turn's ball. Init or InitRealTimeGame builds the list, and BallStandby shows only the current
 * member's ball and sets THROW_WAIT. NowTurnBallThrow sets ROLL and tells the active mode's game
 * manager, and CheckBallStop moves ROLL or GUTTER to STOP. In real-time play only the player's own
 * ball is created here. The others are picked up by GetBallSetFlg, and the state change is sent to
 * the other players.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボールの管理: メンバーごとのボールを作り、今のターンのボールの状態を持つ
/// </summary>
public class MainBallManager : SingletonPhoton<MainBallManager>
{
	//	ボールの状態
	public enum BallState
	{
		NONE,			//	何もしていない
		THROW_WAIT,		//	投球待ち
		ROLL,			//	転がっている
		GUTTER,			//	ガターに落ちた
		HOLE,			//	穴に落ちた
		STOP,			//	止まった
	}

	[SerializeField, Header("ボール生成アンカー")]
	private Transform createAnchor;

	[SerializeField, Header("止まったとみなす速さ")]
	private float STOP_SPEED = 0.05f;

	//	メンバーごとのボール(リアルタイムはプレイヤーの並び順)
	private BallScript[] ballList = new BallScript[0];
	private BallState ballState = BallState.NONE;
	/// <summary>
	/// Set by DropGutter and cleared by Init and BallStandby, so it holds for one throw.
	/// </summary>
	private bool isGutter;

	public Transform CreateAnchor { get { return createAnchor; } }

	/// <summary>
	/// ガターに落ちたか
	/// </summary>
	public bool IsGutter { get { return isGutter; } }

	public bool CheckBallState(BallState _state)
	{
		return ballState == _state;
	}

	//========================================================================//
	//	初期化: メンバーの人数分ボールを作る(一人ならそのプレイヤーの選んだボール)
	//========================================================================//
	public void Init()
	{
		MainPlayerManager player = SingletonCustom<MainPlayerManager>.Instance;
		ballList = new BallScript[player.MemberNum];
		for (int i = 0; i < ballList.Length; i++)
		{
			// A single member uses the ball from GetSelectBallNo(-1); with several members, each
			// uses the ball for its MemberOlder entry.
			int ballNo = ballList.Length == 1 ? GameSaveData.GetSelectBallNo(-1) : GameSaveData.GetSelectBallNo(player.MemberOlder[i]);
			ballList[i] = SingletonCustom<BallListManager>.Instance.InstantiateObj<BallScript>(ballNo, createAnchor.position, createAnchor.rotation, createAnchor);
			ballList[i].Init(i);
		}
		ballState = BallState.NONE;
		isGutter = false;
	}

	public void InitGacha()
	{
		Init();
	}

	public void InitMiniGame()
	{
		Init();
	}

	//========================================================================//
	//	リアルタイム: 自分のボールを通信で作り、他のプレイヤーのボールが届くのを待つ
	//========================================================================//
	public void InitRealTimeGame()
	{
		int myIndex = Scene_RoomMatch.GetPlayerIndex();
		ballList = new BallScript[Scene_RoomMatch.playerDataList.Count];
		// Created through Photon so the ball appears for the other players too. Other players'
		// balls arrive the same way and are filled in by GetBallSetFlg.
		BallScript ball = PhotonNetwork.Instantiate("BowlingBall_RT", createAnchor.position, createAnchor.rotation, 0).GetComponent<BallScript>();
		ball.transform.parent = createAnchor;
		ball.BallSetting(Scene_RoomMatch.playerDataList[myIndex].ball);
		ball.Init(myIndex);
		ballList[myIndex] = ball;
		ballState = BallState.NONE;
		isGutter = false;
	}

	/// <summary>
	/// 全員のボールが揃ったか(届いたボールは持ち主の番号で並べる)
	/// </summary>
	public bool GetBallSetFlg()
	{
		// Meant to be polled. Each call adopts any ball whose PhotonView owner matches a player id
		// and whose slot is still empty, so each ball is set up only once.
		foreach (BallScript ball in FindObjectsOfType(typeof(BallScript)) as BallScript[])
		{
			int ownerId = ball.GetComponent<PhotonView>().ownerId;
			for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; i++)
			{
				if (Scene_RoomMatch.playerDataList[i].id == ownerId && ballList[i] == null)
				{
					ball.transform.parent = createAnchor;
					ball.BallSetting(Scene_RoomMatch.playerDataList[i].ball);
					ball.Init(i);
					ballList[i] = ball;
				}
			}
		}
		// True only when every slot, the player's own included, holds a ball.
		for (int i = 0; i < ballList.Length; i++)
		{
			if (ballList[i] == null)
			{
				return false;
			}
		}
		return true;
	}

	//========================================================================//
	//	今のターンのボールを出して投球待ちにする
	//========================================================================//
	public void BallStandby()
	{
		int now = SingletonCustom<MainPlayerManager>.Instance.NowMemberNo;
		for (int i = 0; i < ballList.Length; i++)
		{
			// Needs every slot filled, since each entry is dereferenced here.
			ballList[i].gameObject.SetActive(i == now);
		}
		ballList[now].ResetPos(true);
		isGutter = false;
		ballState = BallState.THROW_WAIT;
	}

	public BallScript GetNowTurnBall()
	{
		return ballList[SingletonCustom<MainPlayerManager>.Instance.NowMemberNo];
	}

	/// <summary>
	/// 今のボールの位置(_isLocal: 生成アンカーから見た位置)
	/// </summary>
	public Vector3 GetNowTurnBallPos(bool _isLocal = false)
	{
		return _isLocal ? GetNowTurnBall().transform.localPosition : GetNowTurnBall().transform.position;
	}

	//========================================================================//
	//	今のボールを投げて、モードのゲーム管理に知らせる
	//========================================================================//
	public void NowTurnBallThrow(Vector3 _vec, float _power, GameDataParams.ThrowType _type)
	{
		GetNowTurnBall().Throw(_vec, _power, _type);
		// The state is set before the game managers are told, so they already see ROLL.
		ballState = BallState.ROLL;

		switch (GameSaveData.GetSelectGameMode())
		{
		case GameSaveData.MainGameMode.CHALLENGE:
			SingletonCustom<ChallengeGameManager>.Instance.BallThrow();
			break;
		case GameSaveData.MainGameMode.GACHA:
			GachaGameManager.Instance.BallThrow();
			break;
		case GameSaveData.MainGameMode.MINI_GAME:
			SingletonCustom<MiniGameManager>.Instance.BallThrow();
			break;
		case GameSaveData.MainGameMode.REAL_TIME:
			// Sends ROLL to the other players' copies through ChangeBallState.
			photonView.RPC("ChangeBallState", PhotonTargets.Others, (int)BallState.ROLL);
			RealTimeGameManager.Instance.BallThrow();
			break;
		default:
			SingletonCustom<MainGameManager>.Instance.BallThrow();
			break;
		}
	}

	[PunRPC]
	private void ChangeBallState(int _state)
	{
		ballState = (BallState)_state;
	}

	/// <summary>
	/// ガターに落ちた
	/// </summary>
	public void DropGutter()
	{
		isGutter = true;
		ballState = BallState.GUTTER;
	}

	/// <summary>
	/// 穴に落ちた
	/// </summary>
	public void DropHole()
	{
		ballState = BallState.HOLE;
	}

	public void UpdateDynamicFriction()
	{
		GetNowTurnBall().UpdateDynamicFriction();
	}

	/// <summary>
	/// 転がっている(ガターも)ボールが遅くなったか、レーンの先を越えたら停止
	/// </summary>
	public void CheckBallStop()
	{
		// Only rolling or gutter balls can stop; HOLE and the other states are left alone.
		if (ballState != BallState.ROLL && ballState != BallState.GUTTER)
		{
			return;
		}
		BallScript ball = GetNowTurnBall();
		// For example, with STOP_SPEED 0.05 a ball moving at 0.04 stops. A faster ball also stops
		// once its z is past the lane end.
		if (ball.Rigid.velocity.magnitude < STOP_SPEED || ball.transform.position.z > SingletonCustom<MainStageManager>.Instance.LaneEndPos.z)
		{
			ballState = BallState.STOP;
		}
	}

	public void LateUpdateMethod()
	{
		for (int i = 0; i < ballList.Length; i++)
		{
			// Slots can be empty in real-time play before all balls arrive.
			if (ballList[i] != null)
			{
				ballList[i].LateUpdateMethod();
			}
		}
	}

	public void ChangeNone()
	{
		ballState = BallState.NONE;
	}

	//========================================================================//
	//	リアルタイム: 抜けたプレイヤーは切断扱い(ターンが飛ばされ、ゲームが終われる)
	//========================================================================//
	public override void OnPhotonPlayerDisconnected(PhotonPlayer _player)
	{
		for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; i++)
		{
			if (Scene_RoomMatch.playerDataList[i].id != _player.ID)
			{
				continue;
			}
			Scene_RoomMatch.PLAYER_DATA data = Scene_RoomMatch.playerDataList[i];
			// The entry is read, changed and written back into the list so the change is stored
			// there.
			data.connect = false;
			Scene_RoomMatch.playerDataList[i] = data;
			// The slot check covers a player who disconnects before ballList holds that player's
			// ball.
			if (i < ballList.Length && ballList[i] != null)
			{
				ballList[i].Disconnect();
			}
			SingletonCustom<ScoreManager>.Instance.GetBoard(i).SetDisConnectData();
		}
	}
}
