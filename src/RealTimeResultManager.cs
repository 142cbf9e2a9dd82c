/*
 * Runs the online result screen after a match: it ranks players by total score, switches between a
 * ranking panel and a score board panel, and collects rematch votes over Photon. Open registers
 * LayerEnd as the current layer close callback; IsActive checks for it, and every button handler
 * needs it. Retry sends a buffered Rematch or Cancel RPC to all clients, and the first vote or
 * cancel starts a 30 second countdown in Update. When the countdown ends with every room player
 * voting, or a disconnect leaves only voters, the Rematch coroutine trims the player list and
 * reloads the game scene. Otherwise End leaves and disconnects.
 */
using UnityEngine;
using System.Collections;
using Photon;
using System.Collections.Generic;

public class RealTimeResultManager : Photon.PunBehaviour {

	[SerializeField, Header("共通ボタンアンカー")]private GameObject commonbtnAnchor;

	[SerializeField, Header("シェアボタンアンカー")]private Transform shareBtnAnchor;

	[SerializeField, Header("結果発表タイトル")]private Transform captionTitle;

	// 背景
	[SerializeField, Header("背景")]private tk2dSlicedController[] dataBack;
	// データアンカー[0]:ランキング[1]スコア
	[SerializeField, Header("情報アンカー")]private GameObject[] dataAnchor;
	// データ生成アンカー[0]:ランキング[1]スコア
	[SerializeField, Header("情報生成アンカー")]private Transform[] dataCreateAnchor;
	// ランク情報
	private RealTimeResultPlayerRank[] rankData;
	// 情報変更ボタン[0]ランキング[1]スコア
	[SerializeField, Header("表示情報変更ボタン")]private Transform[] changeShowDataBtn;
	// ボタンオフセット[0]ランキング[1]スコア
	private float[] changeShowDataBtnOffset = {79.5f,79.5f};
	// ボタン連続クリック間隔
	private float btnClickInterval = 0.5f;
	// スコアボード
	private ResultScoreBoardFull scoreBoardFull;
	
	// ランク生成オフセット
	private float rankCreateOffset = 158f;

	// 結果発表タイトルオフセット
	private float captionTitleOffset = 8.8933f;

	// スコアオフセット
	private const float scoreOffset = 146f;

	// データ生成済みかどうか[0]ランキング[1]スコア
	private bool[] isShowDataCreate = new bool[2];

	// 残り時間
	[SerializeField, Header("残り時間")]private NumberSpriteManager remainingTime;

	// カウントダウンスタート
	private bool timeStartFlg;

	// 時間切れ
	private bool timeUpFlg;

	// 制限時間
	private float time = 30f;

	// タイトルボタン押した
	private bool titleFlg;

	// リマッチボタンが押された
	private bool rematchFlg;

	// 順位付け用リスト
	private List<RankData> rankDataList = new List<RankData>();

	/// <summary>
	/// Ranks are zero-based, so the top player has rank 0, and tied scores share the rank of the
	/// first player in the tie.
	/// </summary>
	public struct RankData{
		// コンストラクタ(順位、playerNo、スコア)
		public RankData(int _rank, int _playerNo, int _score) {
			rank = _rank;
			playerNo = _playerNo;
			score = _score;
		}
		public int rank;
		public int playerNo;
		public int score;
	}
	void OnDisable()
	{
		CancelInvoke();
	}

	/// <summary>
	/// レイヤー終了
	/// </summary>
	private void LayerEnd(SceneManager.LayerCloseType _closeType) {

		ReturnScene();
	}

	private void OpenLayer() {
		// レイヤー終了処理代入
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);

	}

	/// <summary>
	/// アクティブ状態か厳正
	/// </summary>
	bool IsActive() {
		// Buttons respond only while the current close callback is LayerEnd, that is, while this
		// result layer is the one Open registered.
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}
	/// <summary>
	/// 開く
	/// </summary>
	public void Open() {
		// Registering the close callback first is what makes IsActive true for the button
		// handlers.
		OpenLayer();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BATTLE_RESULT, false);
		ShowMultiRankData();
		// Music plays at half of GameDataParams.BGM_VOLUME while the results are shown.
		SingletonCustom<AudioManager>.Instance.BgmVolumeChange(GameDataParams.BGM_VOLUME * 0.5f);
	}
	/// <summary>
	/// マルチスコアランキングデータ表示
	/// </summary>
	private void ShowMultiRankData() {
		// The ranking panel is built only once; switching back later just repositions the share
		// button and title and reactivates the panel.
		if (!isShowDataCreate[0]) {
			rankData = new RealTimeResultPlayerRank[SingletonCustom<MainPlayerManager>.Instance.MemberNum];
			// Every entry starts with rank 0. The player number comes from MemberOlder at the same
			// index, and the score comes from GetTotalScore(i).
			for (int i = SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1; i >= 0; --i) {
                rankDataList.Add(new RankData(0, SingletonCustom<MainPlayerManager>.Instance.MemberOlder[i], SingletonCustom<ScoreManager>.Instance.GetTotalScore(i)));
			}

			// スコアでソートをかける
			rankDataList.Sort((RankData a, RankData b) => {
				// Higher scores come first. List.Sort is not stable, so tied players may end up in
				// any order.
				return b.score - a.score;
			});

            // 順位付け
			for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; ++i) {
				// Example: scores 300, 250, 250, 100 get ranks 0, 1, 1, 3; a tie copies the
				// previous rank, and the next distinct score takes its own index, so rank 2 is
				// skipped.
				if (i == 0) {
					rankDataList [i] = new RankData (i, rankDataList [i].playerNo, rankDataList [i].score);
					continue;
				}
				// 1つ前の要素と同じスコアの場合は同じ順位にする
				if (rankDataList [i].score == rankDataList [i - 1].score) {
					rankDataList [i] = new RankData (rankDataList [i - 1].rank, rankDataList [i].playerNo, rankDataList [i].score);
				} else {
					rankDataList [i] = new RankData (i, rankDataList [i].playerNo, rankDataList [i].score);
				}
			}
				
			for (int i = 0; i < rankData.Length; ++i) {
				// Each row is instantiated from the Resources prefab under the ranking anchor and
				// stacked downward rankCreateOffset (158) apart, so row 2 sits at y = -316.
				rankData [i] = (Instantiate(Resources.Load("RealTimeResultPlayerRank"), dataCreateAnchor [0].position, Quaternion.identity, dataCreateAnchor [0]) as GameObject).GetComponent<RealTimeResultPlayerRank>();
				rankData [i].Init (rankDataList [i].rank,rankDataList [i].playerNo, Scene_RoomMatch.playerDataList [rankDataList [i].playerNo].achieve, Scene_RoomMatch.playerDataList [rankDataList [i].playerNo].name, Scene_RoomMatch.playerDataList [rankDataList [i].playerNo].ball, rankDataList[i].score);
				rankData [i].transform.SetLocalPositionY (-(i * rankCreateOffset));
			}

			// 生成アンカー位置
			dataCreateAnchor [0].AddLocalPositionY ((rankData [0].transform.localPosition.y - rankData [rankData.Length - 1].transform.localPosition.y) * 0.5f);

			// 3人以上の場合は背景を広げる
			if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2) {
				// The default background fits two rows, so it grows by the span from the second
				// row to the last; with four players that adds 316.
				dataBack[0].DimensionsY += rankData[1].transform.localPosition.y - rankData[rankData.Length - 1].transform.localPosition.y;
			}

			// CHANGE_BTNの位置
			changeShowDataBtn[0].SetPositionY(dataBack[0].transform.position.y - dataBack[0].DimensionsY * 0.5f + changeShowDataBtnOffset[0]);

			isShowDataCreate [0] = true;
		}

		// シェアボタンをCHANGE_BTNに合わせる
		shareBtnAnchor.SetPositionY(changeShowDataBtn[0].position.y);
		// 背景タイトルをTOPに合わせる
		captionTitle.SetPositionY(dataBack[0].transform.position.y + dataBack[0].DimensionsY * 0.5f - captionTitleOffset);
		dataAnchor [0].SetActive (true);
	}

    /// <summary>
    /// スコアデータ表示(中央の個人データ)
    /// </summary>
    private void ShowScoreData() {
        // データ生成していない場合
        if (!isShowDataCreate[1]) {
            // 10フレームの場合は全体スコアボードを表示
            if (SingletonPhoton<RealTimeGameManager>.Instance.FrameNum == 10) {
                // The full board is loaded under the score anchor and initialised before
                // GetAddSize is read below.
                if (scoreBoardFull == null) {
                    scoreBoardFull = (Instantiate(Resources.Load("UI/Result/ResultScoreBoardFull"), dataCreateAnchor[1].position, Quaternion.identity, dataCreateAnchor[1]) as GameObject).GetComponent<ResultScoreBoardFull>();
                    scoreBoardFull.Init();
                }
                // The full board adds a fixed 90 units of background height, plus GetAddSize when
                // there are more than two members.
                dataBack[1].DimensionsY += 90f;
                if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2) {
                    dataBack[1].DimensionsY += scoreBoardFull.GetAddSize();
                }
            }
            // それ以外は各プレイヤーのスコアボードを並べる
            else {
                Vector3 offset = CalcManager.mVector3Zero;
                // The first board starts half the stack height above the anchor so the boards are
                // centred; with three members they sit at +146, 0 and -146.
                offset.y = scoreOffset * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1) * 0.5f;
                Debug.Log("オフセット = " + offset.y);
                for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; ++i) {
                    // Each player's existing score board is reparented, moved, switched to show
                    // type 0 and scaled to 0.65; no new board is created here.
                    SingletonCustom<ScoreManager>.Instance.SetParent(i, dataCreateAnchor[1]);
                    SingletonCustom<ScoreManager>.Instance.MoveSocreBoard(i, dataCreateAnchor[1].position + offset);
                    SingletonCustom<ScoreManager>.Instance.ChangeShowType(i, 0);
                    offset.y -= scoreOffset;
                    SingletonCustom<ScoreManager>.Instance.SetScal(i, 0.65f);
                }
                if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2) {
                    // Two boards fit the default background, and each extra member adds one
                    // scoreOffset, so four members add 292.
                    dataBack[1].DimensionsY += scoreOffset * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 2);
                }
            }

            // CHANGE_BTNの位置
            changeShowDataBtn[1].SetPositionY(dataBack[1].transform.position.y - dataBack[1].DimensionsY * 0.5f + changeShowDataBtnOffset[1]);

            isShowDataCreate [1] = true;
        }

		// シェアボタンをCHANGE_BTNに合わせる
		shareBtnAnchor.SetPositionY(changeShowDataBtn[1].position.y);
		// 結果発表タイトルバーをTOPに合わせる
		captionTitle.SetPositionY(dataBack[1].transform.position.y + dataBack[1].DimensionsY * 0.5f - captionTitleOffset);

		dataAnchor [1].SetActive (true);
	}

	/// <summary>
	/// 表示データ変更ボタンをクリック
	/// </summary>
	public void ClickChangeShowData() {
		if (!IsActive()) {
			return;
		}

		// Whichever panel is active gets hidden, and the other is shown, built on first use.
		if (dataAnchor [0].activeSelf) {
			dataAnchor [0].SetActive (false);
			ShowScoreData ();
		} else {
			dataAnchor [1].SetActive (false);
			ShowMultiRankData ();
		}
	}

	/// <summary>
	/// 退出
	/// </summary>
	void Exit(int _playerNo) {
		// The matching row is looked up by player number rather than by index, because the rows
		// are ordered by rank.
		if (_playerNo >= rankData.Length) {
			return;
		}
		for (int i = 0; i < rankData.Length; ++i) {
			if (_playerNo == rankData [i].PlayerNo) {
				rankData [i].Exit ();

				// データをコピー
				Scene_RoomMatch.PLAYER_DATA player_Data_Copy = Scene_RoomMatch.playerDataList [_playerNo];

				// 切断
				player_Data_Copy.connect = false;
				// リマッチ
				player_Data_Copy.rematch = false;

				// 上書き
				Scene_RoomMatch.playerDataList [_playerNo] = player_Data_Copy;
				break;
			}
		}
	}

	/// <summary>
	/// リマッチ
	/// </summary>
	/// <param name="_playerNo">プレイヤー番号</param>
    [PunRPC]
	void Rematch(int _playerNo) {
		// Ignores numbers outside the ranking rows or the shared list. Retry sends this RPC
		// AllBufferedViaServer, so every client runs it, the sender included, and later joiners
		// receive it too.
		if (_playerNo < 0 || _playerNo >= rankData.Length || _playerNo >= Scene_RoomMatch.playerDataList.Count) {
			return;
		}

		// データをコピー
		Scene_RoomMatch.PLAYER_DATA player_Data_Copy = Scene_RoomMatch.playerDataList [_playerNo];

		// リマッチ
		player_Data_Copy.rematch = true;

		// 上書き
		Scene_RoomMatch.playerDataList [_playerNo] = player_Data_Copy;

		for (int i = 0; i < rankData.Length; ++i) {
			if (_playerNo == rankData [i].PlayerNo) {
				rankData [i].Rematch ();
				break;
			}
		}
		// カウント開始
		timeStartFlg = true;
	}

	/// <summary>
	/// リマッチ解除
	/// </summary>
	/// <param name="_playerNo">プレイヤー番号</param>
    [PunRPC]
	void Cancel(int _playerNo) {
		// Uses the same bounds check as Rematch. A cancel also starts the countdown if no vote has
		// started it yet.
		if (_playerNo < 0 || _playerNo >= rankData.Length || _playerNo >= Scene_RoomMatch.playerDataList.Count) {
			return;
		}

		// データをコピー
		Scene_RoomMatch.PLAYER_DATA player_Data_Copy = Scene_RoomMatch.playerDataList [_playerNo];

		// リマッチ解除
		player_Data_Copy.rematch = false;

		// 上書き
		Scene_RoomMatch.playerDataList [_playerNo] = player_Data_Copy;

		for (int i = 0; i < rankData.Length; ++i) {
			if (_playerNo == rankData [i].PlayerNo) {
				rankData [i].Cancel ();
				break;
			}
		}
		// カウント開始
		timeStartFlg = true;
	}

	void Update() {
		// btnClickInterval starts at 0.5 and only decreases, so every button that checks it
		// ignores presses during the first half second.
		btnClickInterval -= Time.deltaTime;

		// リマッチの受付時間: 切れたら全員がリマッチなら再戦、そうでなければ終了
		if (timeStartFlg && !timeUpFlg && !titleFlg) {
			// The countdown from 30 stops once time is up or the title button has set titleFlg.
			time -= Time.deltaTime;
			// Shows whole seconds rounded up and clamped at zero, so 2.1 seconds left displays 3.
			remainingTime.SetNumber (Mathf.CeilToInt (Mathf.Max (time, 0f)).ToString (), -1f, -1f, NumberSpriteManager.FONT_TYPE.MAX);
			if (time <= 0f) {
				timeUpFlg = true;
				int rematchCount = 0;
				for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; ++i) {
					if (Scene_RoomMatch.playerDataList [i].rematch) {
						rematchCount++;
					}
				}
				// A rematch needs the count of rematch flags in the shared list to equal the
				// current Photon room size; a single missing vote sends everyone to End.
				if (rematchCount == PhotonNetwork.playerList.Length) {
					StartCoroutine (Rematch ());
				} else {
					rematchFlg = false;
					StartCoroutine (End ());
				}
			}
		}
	}

	IEnumerator Rematch() {
		// Keeps the result screen up for three seconds before the list is rebuilt and the game
		// scene loads.
		yield return new WaitForSeconds (3f);
		// This must run before the flags are cleared below, because it selects players by their
		// rematch flag.
		UpdatePlayerNum ();

		// リマッチフラグを全員降ろす
		for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; ++i) {
			Scene_RoomMatch.PLAYER_DATA player_Data_Copy = Scene_RoomMatch.playerDataList [i];
			player_Data_Copy.rematch = false;
			Scene_RoomMatch.playerDataList [i] = player_Data_Copy;
		}
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.REAL_TIME_GAME, LoadingManager.FADE_TYPE.OUT, false);
		// リセット
		ResetPhoton();
	}

	IEnumerator End() {
		// Update and the disconnect handler start End only while titleFlg is false, so those paths
		// lead to the room match scene.
		if (titleFlg) {
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
		} else {
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false);
		}

		// The scene change and disconnect both happen before the two-second wait, which only holds
		// the coroutine open.
		PhotonNetwork.Disconnect ();
		yield return new WaitForSeconds (2f);
	}

	/// <summary>
	/// プレイヤー人数更新
	/// </summary>
	void UpdatePlayerNum() {
		// Keeps only players flagged for rematch, reorders them to follow the ascending id list,
		// derives this client's new player number from its position, and stores the new count.
		List<Scene_RoomMatch.PLAYER_DATA> rematchPlayers = new List<Scene_RoomMatch.PLAYER_DATA>();
		List<int> rematchIds = new List<int>();
		for (int i = 0; i < Scene_RoomMatch.playerDataList.Count; ++i) {
			if (Scene_RoomMatch.playerDataList [i].rematch) {
				rematchIds.Add (Scene_RoomMatch.playerDataList [i].id);
				rematchPlayers.Add (Scene_RoomMatch.playerDataList [i]);
			}
		}
		// IDでソートかける
		rematchIds.Sort ();

		Debug.Log ("IdListのサイズ:" + rematchIds.Count);
		Scene_RoomMatch.playerDataList = new List<Scene_RoomMatch.PLAYER_DATA> ();
		for (int i = 0; i < rematchIds.Count; ++i) {
			for (int j = 0; j < rematchPlayers.Count; ++j) {
				if (rematchIds [i] == rematchPlayers [j].id) {
					Scene_RoomMatch.PLAYER_DATA PlayerData = rematchPlayers [i];
					rematchPlayers [i] = rematchPlayers [j];
					rematchPlayers [j] = PlayerData;
				}
			}
		}

		// 自分の番号を確認して代入
		for (int i = 0; i < rematchPlayers.Count; ++i) {
			if (rematchPlayers [i].id == PhotonNetwork.player.ID) {
				// Example: rematch ids 3, 5, 8 and this client's id 5 give player number 1.
				Scene_RoomMatch.playerNum = (Scene_RoomMatch.PLAYER_NUM)i;
				Debug.Log ("あなたのプレイヤー番号は... " + Scene_RoomMatch.playerNum);
			}
		}
		Scene_RoomMatch.playerDataList = rematchPlayers;
        GameSaveData.SetMemberNum(Scene_RoomMatch.playerDataList.Count, true);
		// The count is saved and then read back into PlayerMax, so later screens use the reduced
		// member count.
		Scene_RoomMatch.PlayerMax = GameSaveData.GetMemberNum();
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)  {
		if (timeStartFlg) {
			// While voting is under way, and the last player list entry is not the master client,
			// votes and disconnected entries are counted over the remaining players.
			if(!PhotonNetwork.playerList[PhotonNetwork.playerList.Length - 1].IsMasterClient) {
				int disconnectCount = 0;
				int rematchCount = 0;
				for (int i = PhotonNetwork.playerList.Length - 1; i >= 0 ; --i) {
					if (Scene_RoomMatch.playerDataList [i].rematch) {
						rematchCount++;
					} else if(!Scene_RoomMatch.playerDataList[i].connect){
						disconnectCount++;
					}
				}
				if (!timeUpFlg && !titleFlg) {
					// If every remaining player has voted, the rematch starts at once. Otherwise
					// the match ends, unless the disconnected count equals all but one of the
					// remaining players.
					if (PhotonNetwork.playerList.Length == rematchCount) {
						timeUpFlg = true;
						StartCoroutine (Rematch ());
					} else if(disconnectCount != PhotonNetwork.playerList.Length - 1) {
						rematchFlg = false;
						timeUpFlg = true;
						StartCoroutine (End ());
					}
				}
			}
		} else {
			// Before any vote, a departure sends this client back to the room match scene, but
			// only when the last player list entry is the master client.
			if(PhotonNetwork.playerList [PhotonNetwork.playerList.Length - 1].IsMasterClient) {
				SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false);
				ResetPhoton ();
				PhotonNetwork.Disconnect ();
			}
		}
	}

	// タイトルボタンクリック
	public void ClickTitleButton()
	{
		if (!IsActive()) {
			return;
		}
		if (btnClickInterval > 0f) {
			return;
		}
		// 未接続
		if (PhotonNetwork.connectionState == ConnectionState.Disconnected || PhotonNetwork.connectionState == ConnectionState.Disconnecting) {
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
			ResetPhoton ();
			return;
		}
		// Presses in the final two seconds of a running countdown, or after time is up, are
		// ignored; without any vote, time stays at 30.
		if (time <= 2f) {
			return;
		}
		if (timeUpFlg) {
			return;
		}

		// titleFlg freezes the countdown in Update and stops the disconnect handler from starting
		// another transition.
		titleFlg = true;
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
		ResetPhoton ();
		PhotonNetwork.Disconnect ();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	// ロビーボタンクリック
	public void ClickLobbyButton()
	{
		if (!IsActive()) {
			return;
		}
		if (btnClickInterval > 0f) {
			return;
		}
		// 未接続
		if (PhotonNetwork.connectionState == ConnectionState.Disconnected || PhotonNetwork.connectionState == ConnectionState.Disconnecting) {
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false);
			ResetPhoton ();
			return;
		}
		if (time <= 2f) {
			return;
		}
		if (timeUpFlg) {
			return;
		}

		// Unlike the title button, this path leaves titleFlg false.
		titleFlg = false;
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SceneType.ROOM_MATCH, LoadingManager.FADE_TYPE.OUT, false);
		ResetPhoton ();
		PhotonNetwork.Disconnect ();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	// リトライボタンクリック
	public void ClickRetryButton()
	{
		if (!IsActive()) {
			return;
		}
		if (btnClickInterval > 0f) {
			return;
		}

		if (time <= 2f) {
			return;
		}
		if (timeUpFlg) {
			return;
		}

		// Toggles this client's vote. Each client's Rematch or Cancel handler updates the shared
		// list and starts the countdown.
		if (!rematchFlg) {
			photonView.RPC("Rematch", PhotonTargets.AllBufferedViaServer, Scene_RoomMatch.GetPlayerIndex());
			rematchFlg = true;
		} else {
			photonView.RPC("Cancel", PhotonTargets.AllBufferedViaServer, Scene_RoomMatch.GetPlayerIndex());
			rematchFlg = false;
		}
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	void ReturnScene()
	{
	}

	// LINEクリック
	public void ClickLineButton() {
		if (!IsActive()) {
			return;
		}
		if (btnClickInterval > 0f) {
			return;
		}
		// Sharing is blocked once time is up, but unlike Retry it has no two-second cutoff.
		if (timeUpFlg) {
			return;
		}

		// share LINE
		PostShare.ToLINE("対戦相手募集中！ルームID「" + PhotonNetwork.room.Name + "」");
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	// ツイッタークリック
	public void ClickTwitterButton() {
		if (!IsActive()) {
			return;
		}
		if (btnClickInterval > 0f) {
			return;
		}
		if (timeUpFlg) {
			return;
		}

		// share Twitter
		PostShare.ToTwitter("対戦相手募集中！ルームID「" + PhotonNetwork.room.Name + "」", string.Empty);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false);
	}

	public void DelayCallMethod(System.Action _method, float _waitTime ) {
		// Calls _method after _waitTime seconds through a coroutine and skips a null method. The
		// call is lost if this game object is deactivated or destroyed first.
		StartCoroutine(_DelayCallMethod(_method, _waitTime));
	}

	IEnumerator _DelayCallMethod(System.Action _method, float _waitTime)
	{
		yield return new WaitForSeconds (_waitTime);

		if (_method != null) {
			_method ();
		}
	}

	/// <summary>
	/// リセット処理（ゲームオブジェクトの破棄）
	/// </summary>
	void ResetPhoton() {
		// Destroys every ball and pin object that FindObjectsOfType returns, which covers active
		// objects only.
		BallScript[] _ballscript = (FindObjectsOfType (typeof(BallScript))) as BallScript[];

		foreach (var item in _ballscript) {
			Destroy (item.gameObject);
		}

		BowlingPinScript[] pins = (FindObjectsOfType (typeof(BowlingPinScript))) as BowlingPinScript[];

		foreach (var item in pins) {
			Destroy (item.gameObject);
		}
    }
}
