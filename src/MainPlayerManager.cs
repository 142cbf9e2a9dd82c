/*
 * Tracks whose turn it is and which throw they are on. MainGameManager calls NextBall for another
 * throw by the same member and NextMember to pass play on, and it uses the wrap that NextMember
 * reports to start a new frame.
 */
using UnityEngine;

/// <summary>
/// プレイヤー(メンバー)の管理: 人数、順番、誰の何投目か
/// </summary>
public class MainPlayerManager : SingletonCustom<MainPlayerManager>
{
	private int memberNum;
	private int nowMemberNo;
	private int nowThrowNo;
	/// <summary>
	/// Maps throw order to player number; Init fills it in order, e.g. 3 members give {0, 1, 2}.
	/// </summary>
	private int[] memberOlder = new int[0];

	/// <summary>
	/// メンバー数
	/// </summary>
	public int MemberNum { get { return memberNum; } }

	/// <summary>
	/// 今投げるメンバー
	/// </summary>
	public int NowMemberNo { get { return nowMemberNo; } }

	/// <summary>
	/// フレーム内の何投目か(チャレンジでは通算の投球数)
	/// </summary>
	public int NowThrowNo { get { return nowThrowNo; } }

	/// <summary>
	/// 投げる順番 → プレイヤー番号
	/// </summary>
	public int[] MemberOlder { get { return memberOlder; } }

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		nowMemberNo = 0;
		nowThrowNo = 0;

		// チャレンジとガチャは一人で投げる
		if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.CHALLENGE)
			|| GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.GACHA))
		{
			memberNum = 1;
		}
		else
		{
			memberNum = GameSaveData.GetMemberNum();
		}

		memberOlder = new int[memberNum];
		for (int i = 0; i < memberNum; i++)
		{
			memberOlder[i] = i;
		}
	}

	/// <summary>
	/// 投球待ちの更新(タッチ操作)
	/// </summary>
	public void UpdateMethod()
	{
		SingletonCustom<BallThrowUI>.Instance.UpdateMethod();
	}

	/// <summary>
	/// この端末の人が操作するメンバーか
	/// </summary>
	public bool IsPlayer(int _no)
	{
		// Modes other than SINGLE, NETWORK and REAL_TIME treat every member as handled on this
		// device.
		switch (GameSaveData.GetSelectGameMode())
		{
		case GameSaveData.MainGameMode.SINGLE:
		case GameSaveData.MainGameMode.NETWORK:
			// 1人目以外はCPU(ネット対戦はライバルのAI)
			return _no == 0;
		case GameSaveData.MainGameMode.REAL_TIME:
			return _no == Scene_RoomMatch.GetPlayerIndex();
		}
		return true;
	}

	/// <summary>
	/// 次のメンバーへ
	/// </summary>
	/// <returns>一巡して最初のメンバーに戻ったらtrue</returns>
	public bool NextMember()
	{
		// The throw count restarts at 0 for the new member; with one member every call wraps and
		// returns true.
		nowThrowNo = 0;
		nowMemberNo++;
		if (nowMemberNo >= memberNum)
		{
			nowMemberNo = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 同じメンバーの次の投球へ
	/// </summary>
	public void NextBall()
	{
		// There is no upper bound here; MainGameManager decides when the frame ends.
		nowThrowNo++;
	}
}
