/*
 * Runs the one-on-one online matching screen: it connects to Photon, joins or creates a two-player
 * room, and switches to the real-time game scene when both sides are ready. If no opponent arrives
 * within CPU_CHANGE_TIME seconds of being in a room, it falls back to a CPU match. The matching
 * handlers, Update and the _Ready coroutine share state through messageState, roomMatchState,
 * matchingFlg, readyFlg and cancelFlg. Static fields carry the player slot, player names and the
 * SINGLE_PLAY flag. The screen also shows the stored win/lose/draw record and the point balance,
 * and offers points for watching a video ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using TMPro;

public class Scene_RandomMatch : Photon.PunBehaviour
{



    /// <summary>
    /// Values index messageList in Update, so NONE through CPU map in order to its five strings.
    /// </summary>
    public enum MESSAGE
    {
        NONE,
        MATCHING,
        FOUND,
        NOT_FOUND,
        CPU,
        HORIZONTAL,
    }
    /// <summary>
    /// Drives which text Update shows and gates the timeout and cancel paths.
    /// </summary>
    MESSAGE messageState;

    private static string PREF_1ON1_WIN = "PREF_1ON1_WIN";
    private static string PREF_1ON1_LOSE = "PREF_1ON1_LOSE";
    private static string PREF_1ON1_DRAW = "PREF_1ON1_DRAW";

    /// <summary>
    /// Minimum point balance Matching requires before it resets the screen to the match button.
    /// </summary>
    public static int PLAY_POINT_1ON1 = 0;

    [SerializeField]
    TextMeshPro recordText = null;

    // 共通変数
	private const string PHOTON_GAME_VERSION = "v1.0"; //対戦するための識別子
	private const string ROOM_NAME = "HEAD_SOCCER"; //ルーム名
    /// <summary>
    /// Seconds a room waits for a second player before Update switches to a CPU match.
    /// </summary>
    public static float CPU_CHANGE_TIME = 15.0f;

    /// <summary>
    /// Update of the screen does not read these keys; Ready writes 1 to both before loading the
    /// game scene.
    /// </summary>
    public const string DEFINE_BATTLE_HEAD = "DEFINE_BATTLE_HEAD";
    public const string DEFINE_BATTLE_RESULT_HEAD = "DEFINE_BATTLE_RESULT_HEAD";

    [SerializeField]
    TextMeshPro message;

    [SerializeField]
    TextMeshPro messageCpu;

    public static bool SINGLE_PLAY = true;
    public static string PLAYER1_NAME = "CPU區サッカーAI區0";
    public static string PLAYER2_NAME = "CPU區サッカーAI區0";

    public enum RoomMatchState
    {
        NONE,
        MATCHING,
        ROOM,
        MAX,
    }
    /// <summary>
    /// NONE means idle; Cancel sets MATCHING when a connect starts; OnJoinedRoom sets ROOM. Return
    /// and reward buttons only act while this is NONE.
    /// </summary>
    RoomMatchState roomMatchState;

    /// <summary>
    /// True from ConnectServer until a failure or EndMatching; while true and MATCHING, Update
    /// counts matchingTime down.
    /// </summary>
    bool matchingFlg;
    float matchingTime;

    /// <summary>
    /// Set once _Ready commits to starting a game; after that, return and cancel input is ignored.
    /// </summary>
    bool readyFlg;





    /// <summary>
    /// Seconds since the dots animation last advanced, and the current dot count from 0 to 3.
    /// </summary>
    float messageAnimeInterval;
    int messageAnimeIndex;
    string[] messageList = new string[]{
            "Press Start",
            "Matching...",
            "Opponent was found",
            "Opponent was not found",
            "Fight the CPU",
        };

	string DefaultName = "CPU區サッカーAI區0";
	string playerName = string.Empty;

    /// <summary>
    /// Set by OnJoinedLobby; the cancel button does nothing until the lobby is reached.
    /// </summary>
    bool joinLobbyFlg;
    bool cancelFlg;

    /// <summary>
    /// Debounce timer for connect and cancel clicks, counted down in Update and clamped at zero.
    /// </summary>
    float connectInterval;


    AdManager.CompleteVideoAdCallBack completeVideoAd;

    System.Action updateHavePoint;

    float getPointBtnUpdateTime;

    [SerializeField]
    [Header("所持ポイントテキスト")]
    NumberSpriteManager textHavePoint = null;    // スコアの表示用

    [SerializeField]
    [Header("ポイント獲得ボタン")]
    tk2dSprite getPointBt = null;    

    /// <summary>
    /// Accumulates frame time so the point display refreshes about once per second rather than
    /// every frame.
    /// </summary>
    float intervalTime;

    private const string DEFAULT_CHARACTER_SET = "0123456789";
    private const string DEFAULT_ROOM_ID = "000000";

    public enum RESULT
    {
        WIN,
        LOSE,
        DRAW,
    }

    public enum PLAYER_NUM
    {
        NONE = -1,
        PLAYER_1,
        PLAYER_2,
    }

    /// <summary>
    /// Slot of the local player, NONE until a room is joined; PLAYER_1 is the master client.
    /// </summary>
    public static PLAYER_NUM playerNum = PLAYER_NUM.NONE;

    [SerializeField]
    [Header("○マッチング画面 ----------")]
    GameObject matchBtn = null;
    [SerializeField]
    GameObject cancelBtn = null;

    public static int GetPlayerIndex()
	{
		return (int)Scene_RandomMatch.playerNum;
	}	

    /// <summary>
    /// Maps 0 to 1 and any other value, including NONE, to 0.
    /// </summary>
    public static int GetRivalIndex()
	{
        if ((int)Scene_RandomMatch.playerNum == 0)
        {
            return 1;
        }
        return 0;
	}	

    /// <summary>
    /// Starts menu BGM only if it is not already playing, so re-entering the screen does not
    /// restart it. It registers this screen's close callback before the other setup, because
    /// IsActive depends on it. It then resets the slot and both names to DefaultName and refreshes
    /// the record text.
    /// </summary>
    void OnEnable()
    {
        if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MENU))
        {
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MENU, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f);
        }

        OpenLayer();

        if(AdManager.Instance != null)
        {
            AdManager.Instance.ShowFullScreen(0);
        }

        InitMatching();

        playerNum = PLAYER_NUM.NONE;

        PLAYER1_NAME = DefaultName;
        PLAYER2_NAME = DefaultName;

        UpdateRecord();
    }

    /// <summary>
    /// Close callback for this layer; it tears down matching and leaves only when idle, not
    /// mid-room and not already committed to a game.
    /// </summary>
    void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        if(!IsActive())
        {
            return;
        }
        if(readyFlg)
        {
            return;
        }
        if (roomMatchState != RoomMatchState.NONE)
        {
            return;
        }
        EndMatching();
        ReturnScene();
    }

    /// <summary>
    /// Repeats the same three guards as its callers, then calls EndMatching again before loading
    /// the mode-select scene.
    /// </summary>
    void ReturnScene()
    {
        if (!IsActive())
        {
            return;
        }
        if (readyFlg)
        {
            return;
        }
        if (roomMatchState != RoomMatchState.NONE)
        {
            return;
        }
        EndMatching();
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MULTI_MODE_SELECT, LoadingManager.FADE_TYPE.OUT);
    }

    void OpenLayer()
    {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(this.LayerEnd);
    }

    /// <summary>
    /// Delegate equality compares target and method, so this is true only while this instance's
    /// LayerEnd is the current close callback, i.e. no other layer is open on top.
    /// </summary>
    bool IsActive()
    {
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose(this.LayerEnd);
    }

    /// <summary>
    /// Missing keys read as 0, so a fresh install shows a zero record.
    /// </summary>
    void UpdateRecord()
    {

        int win = PlayerPrefs.GetInt(PREF_1ON1_WIN, 0);
        int lose = PlayerPrefs.GetInt(PREF_1ON1_LOSE, 0);
        int draw = PlayerPrefs.GetInt(PREF_1ON1_DRAW, 0);
        recordText.text =
            win + "勝" + lose + "負\n"
            +draw + "引き分け";
    }

    public void ClickReturnBtn()
    {
        if (!IsActive())
        {
            return;
        }
        if (readyFlg)
        {
            return;
        }
        if (roomMatchState != RoomMatchState.NONE)
        {
            return;
        }
        // The disconnect here runs before ReturnScene, which disconnects again inside EndMatching.
        PhotonNetwork.Disconnect();
        matchingFlg = false;

        ReturnScene();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);
    }

    public void ClickRewardBtn()
    {
        if (!IsActive())
        {
            return;
        }
        if (readyFlg)
        {
            return;
        }
        if (roomMatchState != RoomMatchState.NONE)
        {
            return;
        }

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);

    }

    /// <summary>
    /// Puts the screen back to the idle match-button state at enable.
    /// </summary>
    void InitMatching()
    {
        Matching();
    }

    /// <summary>
    /// Resets to idle and disconnects. readyFlg is cleared last so a later click can start a new
    /// search.
    /// </summary>
    void EndMatching()
    {
        Matching();
        PhotonNetwork.Disconnect();
        matchingFlg = false;

        messageState = MESSAGE.NONE;

        readyFlg = false;

    }

    /// <summary>
    /// Clears the lobby, ready and cancel flags from any earlier attempt, swaps in the cancel
    /// button, and starts a one-second debounce before connecting.
    /// </summary>
    public void ClickMatchingBtn()
    {
        if (!IsActive())
        {
            return;
        }

        if (connectInterval > 0.0f)
        {
            return;
        }

        joinLobbyFlg = false;
        readyFlg = false;
        cancelFlg = false;

        Cancel();
        connectInterval = 1.0f;
        ConnectServer();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);

    }

    /// <summary>
    /// Cancel is refused before the lobby is reached, during the debounce, once an opponent is
    /// FOUND, or once the game is committed. The two-second interval keeps a quick re-click from
    /// reconnecting at once.
    /// </summary>
    public void ClickMatchingCancelBtn()
    {
        if (!IsActive())
        {
            return;
        }
        if (readyFlg)
        {
            return;
        }
        if (!joinLobbyFlg)
        {
            return;
        }

        if (connectInterval > 0.0f)
        {
            return;
        }

        if (messageState == MESSAGE.FOUND)
        {
            return;
        }


        cancelFlg = true;
        connectInterval = 2.0f;
        EndMatching();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);

    }

    // デバッグの時。とりあえず
    public void ClickDebugSolo()
    {
        if (!IsActive())
        {
            return;
        }

        if (connectInterval > 0.0f)
        {
            return;
        }

        matchingTime = 3.0f;
        joinLobbyFlg = false;
        readyFlg = false;
        cancelFlg = false;

        Cancel();
        connectInterval = 1.0f;
        ConnectServer();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);

    }

    /// <summary>
    /// With too few points it opens a dialog and leaves roomMatchState and the buttons as they
    /// were.
    /// </summary>
    void Matching()
    {

        if(GameSaveData.GetHavePoint() < PLAY_POINT_1ON1)
        {
            SingletonCustom<DM>.Instance.OpenDialog(
                  DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません"
                );
            return;
        }

        roomMatchState = RoomMatchState.NONE;
        matchBtn.SetActive(true);
        cancelBtn.SetActive(false);
    }

    /// <summary>
    /// Marks a search as in progress and swaps the match button for the cancel button.
    /// </summary>
    void Cancel()
    {
        roomMatchState = RoomMatchState.MATCHING;
        matchBtn.SetActive(false);
        cancelBtn.SetActive(true);
    }

    /// <summary>
    /// Shows the current balance right away instead of waiting for the first one-second refresh in
    /// Update.
    /// </summary>
    void Start()
    {
        // 今のポイント取得
        textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);

        getPointBt.SetSprite("tex_point_get_0");
    }

    void Update()
    {

        if(connectInterval > 0.0f)
        {
            connectInterval -= Time.deltaTime;
        }
        else
        {
            connectInterval = 0.0f;
        }

        // The timeout fires only after a room is joined. If the timer runs out while still
        // connecting, the fallback happens on the first frame in ROOM. Closing and hiding the room
        // stops anyone else joining before _Ready starts the CPU game.
        if (matchingFlg && messageState == MESSAGE.MATCHING)
        {
            matchingTime -= Time.deltaTime;
            if (matchingTime <= 0.0f && roomMatchState == RoomMatchState.ROOM)
            {
                PhotonNetwork.room.IsOpen = false;
                PhotonNetwork.room.IsVisible = false;
                SINGLE_PLAY = true;
                messageState = MESSAGE.NOT_FOUND;
                StartCoroutine(_Ready());
            }
        }

        // The base text comes from messageList. MATCHING replaces it with the dot animation below.
        string strMessage = messageList[(int)messageState];


        //マッチング中
        if (messageState == MESSAGE.MATCHING)
        {
            // The dot count cycles 0, 1, 2, 3, 0 and advances each time messageAnimeInterval
            // passes 0.5 seconds. A full cycle therefore takes about two seconds.
            switch (messageAnimeIndex)
            {
                case 0: strMessage = "Matching";break;
                case 1: strMessage = "Matching.";break;
                case 2: strMessage = "Matching..";break;
                case 3: strMessage = "Matching...";break;
            }

            if(messageAnimeInterval < 0.5f)
            {
                messageAnimeInterval += Time.deltaTime;
            }
            else
            {
                messageAnimeInterval = 0.0f;
                messageAnimeIndex++;
                if (messageAnimeIndex > 3)
                {
                    messageAnimeIndex = 0;
                }
            }

            // Matching text goes to messageCpu and all other states to message, so exactly one of
            // the two objects is active each frame.
            if (!messageCpu.gameObject.GetActive())
            {
                messageCpu.gameObject.SetActive(true);
            }

            if (message.gameObject.GetActive())
            {
                message.gameObject.SetActive(false);
            }

            messageCpu.text = strMessage;
        }
        else
        {
            if (messageCpu.gameObject.GetActive())
            {
                messageCpu.gameObject.SetActive(false);
            }

            if (!message.gameObject.GetActive())
            {
                message.gameObject.SetActive(true);
            }
            message.text = strMessage;
        }

        // ポイント更新
        intervalTime += UnityEngine.Time.deltaTime;
        // With 60 frames per second, this runs about every 60th frame.
        if (intervalTime >= 1.0f)
        {
            textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);

            // 動画リワードの表示切替
            CheckCanPlayVideoAds();

            // インターバル更新
            intervalTime = 0.0f;
        }
    }

	/// <summary>
	/// Connecting with the shared version string keeps matchmaking to clients using the same value.
	/// The lobby and room steps follow through the Photon callbacks below.
	/// </summary>
	void ConnectServer()
	{
		//PhotonServerSettingsに登録したAppIDを使ってPhotonに接続してくれる
		PhotonNetwork.ConnectUsingSettings(PHOTON_GAME_VERSION);
        PhotonNetwork.sendRate = 60;
        PhotonNetwork.sendRateOnSerialize = 60;

        // Each new search starts as an online match with a fresh CPU_CHANGE_TIME countdown.
        SINGLE_PLAY = false;

        matchingTime = CPU_CHANGE_TIME;
        matchingFlg = true;
        messageState = MESSAGE.MATCHING;


		// The name is "test" plus a number from 0 to 999. Ready copies it into this player's slot;
		// the other side reads it as NickName.
		playerName = "test" + UnityEngine.Random.Range(0,1000);
		PhotonNetwork.playerName = playerName;

	}

	//Lobbyに入った時呼ばれる
    public override void OnJoinedLobby()
    {
        joinLobbyFlg = true;
		Debug.Log("サーバーに接続完了！");
    }

    //ロビーにルーム情報が来た時
    public override void OnReceivedRoomListUpdate()
    {
        string joinRoomName = string.Empty;
        int cnt = 0;

        foreach (RoomInfo room in PhotonNetwork.GetRoomList())
        {
            //部屋が開いてないなら
            if (!room.IsOpen)
            {
                continue;
            }

            //部屋が見えなくなってるなら
            if (!room.IsVisible)
            {
                continue;
            }

            //空きがないなら
            if (room.PlayerCount == 2)
            {
                continue;
            }

            joinRoomName = room.Name;

            cnt++;
        }

        //部屋がない時
        if (cnt == 0)
        {
            var roomOptions = new RoomOptions();
            roomOptions.MaxPlayers = 2;

            PhotonNetwork.CreateRoom(ROOM_NAME + PhotonNetwork.time, roomOptions, TypedLobby.Default);
        }
        //あった時は
        else
        {
            PhotonNetwork.JoinRoom(joinRoomName);
        }

    }

    //なんかミスった時
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("DisconnectCause cause");
        Matching();
        matchingFlg = false;
        messageState = MESSAGE.NONE;
    }

    //ルームを作った時
    public override void OnCreatedRoom()
    {
		Debug.Log("部屋の作成に成功！");
    }

    /// <summary>
    /// Photon passes a code and message array; index 1 holds the text that is logged.
    /// </summary>
    public override void OnPhotonCreateRoomFailed(object[] codeMessage)
    {
        Debug.Log("部屋の作成に失敗！");
        Debug.Log(codeMessage[1].ToString());
        Matching();
        PhotonNetwork.Disconnect();
        matchingFlg = false;
        messageState = MESSAGE.NONE;
    }

    //ルームに入った時
    public override void OnJoinedRoom()
    {
        roomMatchState = RoomMatchState.ROOM;

        Debug.Log("入室に成功！");
        if (PhotonNetwork.isMasterClient)
        {
            playerNum = PLAYER_NUM.PLAYER_1;
        }
        else
        {
            playerNum = PLAYER_NUM.PLAYER_2;
        }

        if (PhotonNetwork.room.PlayerCount >= 2)
        {
            messageState = MESSAGE.FOUND;
        }

    }

    //入室に失敗した時
    public override void OnPhotonJoinRoomFailed(object[] codeMessage)
    {
        Debug.Log("入室に失敗！");
        Debug.Log(codeMessage[1].ToString());
        Matching();
        PhotonNetwork.Disconnect();
        matchingFlg = false;
        messageState = MESSAGE.NONE;

        SingletonCustom<DM>.Instance.OpenDialog(
              DM.PARAM_LIST.DIALOG_TEXT, "入室に失敗しました！"
            );

    }

	/// <summary>
	/// Runs on clients already in the room, so the waiting master closes the room and starts _Ready
	/// as soon as the second player arrives.
	/// </summary>
	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
        Debug.Log("部屋の人数に変化が・・・:現在" + PhotonNetwork.room.PlayerCount + "人");

        if (PhotonNetwork.room.PlayerCount >= 2)
        {
            Debug.Log("揃ったよ！");
            PhotonNetwork.room.IsOpen = false;
            PhotonNetwork.room.IsVisible = false;
            StartCoroutine(_Ready());
            messageState = MESSAGE.FOUND;
        }
	}

    /// <summary>
    /// Each cancelFlg check only delays by one frame and does not stop the coroutine. A timeout
    /// result of NOT_FOUND becomes CPU before readyFlg is set. If a cancel or failure reset
    /// messageState to NONE meanwhile, no Ready RPC is sent.
    /// </summary>
    IEnumerator _Ready()
    {
        if (cancelFlg)
        {
            yield return null;
        }
        if (cancelFlg)
        {
            yield return null;
        }

        if (messageState == MESSAGE.NOT_FOUND)
        {
            messageState = MESSAGE.CPU;
            if (cancelFlg)
            {
                yield return null;
            }
        }

        if (cancelFlg)
        {
            yield return null;
        }

        readyFlg = true;

        if (messageState != MESSAGE.NONE)
        {
            // PhotonTargets.All includes the sender, so in a CPU match the local client still runs
            // Ready through the room it is alone in.
            photonView.RPC("Ready", PhotonTargets.All);
        }
    }


    [PunRPC]
    public void Ready()
    {
        Debug.Log("揃った通知がきました！ゲーム画面へ移動します");

        if (PhotonNetwork.isMasterClient)
        {
            playerNum = PLAYER_NUM.PLAYER_1;
        }
        else
        {
            playerNum = PLAYER_NUM.PLAYER_2;
        }

        if (playerNum == PLAYER_NUM.PLAYER_1)
        {
            PLAYER1_NAME = playerName;
            if (!SINGLE_PLAY)
            {
                PLAYER2_NAME = PhotonNetwork.otherPlayers[0].NickName;
            }
        }
        else
        {
            if (!SINGLE_PLAY)
            {
                PLAYER1_NAME = PhotonNetwork.otherPlayers[0].NickName;
            }
            PLAYER2_NAME = playerName;
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

        PlayerPrefs.SetInt(DEFINE_BATTLE_HEAD,1);
        PlayerPrefs.SetInt(DEFINE_BATTLE_RESULT_HEAD, 1);
        PlayerPrefs.Save();

        // ゲームモード
        GameSaveData.SetMemberNum(2, true);
        GameSaveData.SetPlayerNum((int)Scene_RandomMatch.playerNum, true);
        GameSaveData.SetPlayFrameNum(0);
        GameSaveData.SetSelectGameMode(GameSaveData.MainGameMode.REAL_TIME, true);

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.REAL_TIME_GAME,LoadingManager.FADE_TYPE.OUT);
    }







    // ルームＩＤの作成
    static string GenerateId()
    {
        int dataSize = 6;
        var builder = new System.Text.StringBuilder(dataSize);
        for (int i = 0; i < dataSize; i++)
        {
            int index = UnityEngine.Random.Range(0, DEFAULT_CHARACTER_SET.Length);
            char ch = DEFAULT_CHARACTER_SET[index];

            builder.Append(ch);
        }

        return DEFAULT_ROOM_ID;
    }







    /// <summary>
    /// Adds one to the stored counter for the given outcome, so a WIN with 4 stored becomes 5. It
    /// does not call PlayerPrefs.Save or refresh recordText; UpdateRecord shows the new value on
    /// the next OnEnable.
    /// </summary>
    public static void Result(RESULT _result)
    {
        int num = 0;

        switch (_result)
        {
            case RESULT.WIN:
                {
                    num = PlayerPrefs.GetInt(PREF_1ON1_WIN, 0);
                    num++;
                    PlayerPrefs.SetInt(PREF_1ON1_WIN, num);
                }
                break;

            case RESULT.LOSE:
                {
                    num = PlayerPrefs.GetInt(PREF_1ON1_LOSE, 0);
                    num++;
                    PlayerPrefs.SetInt(PREF_1ON1_LOSE, num);
                }
                break;
            case RESULT.DRAW:
                {
                    num = PlayerPrefs.GetInt(PREF_1ON1_DRAW, 0);
                    num++;
                    PlayerPrefs.SetInt(PREF_1ON1_DRAW, num);
                }
                break;
        }
    }

    private bool IsBtnActive()
    {
        return this.IsActive();
    }

    private void CheckCanPlayVideoAds()
    {

    }

    public void ClickDebugPoint()
    {
        // Adds 1000 points at once; Update shows the new balance on its next one-second refresh.
        GameSaveData.AddHavePoint(1000, true);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);
    }

    // ポイント取得ボタン
    public void ClickPlayMove()
    {
        // SE再生が押したタイミングと同じじゃないと、再生できないのでここに入れました。
        // 他のボタンと再生タイミング同じです。
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);

        // 動画リワード発行状態か調べる
        if (AdManager.Instance.IsCanPlayVideoAds(false))
        {
            // The dialog's callback is PlayVideoAd, so confirming starts the ad and
            // CompleteVideoAd receives its outcome.
            SingletonCustom<DM>.Instance.OpenDialog(
                  DM.PARAM_LIST.DIALOG_TEXT, "動画を見て" + GameDataParams.VIDEO_AD_POINT + "Pを" + System.Environment.NewLine + "獲得しますか？"
                , DM.PARAM_LIST.SHOW_BACK_FADE, true
                , DM.PARAM_LIST.DIALOG_SIZE_H, 380.0f
                , DM.PARAM_LIST.DIALOG_SIZE_W, 600.0f
                , DM.PARAM_LIST.CALL_BACK, DM.List(PlayVideoAd, null)
                );
        }
    }

    /// <summary>
    /// The dialog's callback is ClickPoingGet, so confirming opens the point-get dialog.
    /// </summary>
    public void PlayPointNone()
    {
        SingletonCustom<DM>.Instance.OpenDialog(
                    DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません" + System.Environment.NewLine + "無料でポイントを" + System.Environment.NewLine + "獲得しますか？"
                , DM.PARAM_LIST.SHOW_BACK_FADE, true
                , DM.PARAM_LIST.DIALOG_SIZE_H, 420.0f
                , DM.PARAM_LIST.DIALOG_SIZE_W, 600.0f
                , DM.PARAM_LIST.CALL_BACK, DM.List(ClickPoingGet, null)
              );
    }

    /// <summary>
    /// Plays the point animation only on success, then restarts GACHA BGM if sound is enabled,
    /// whether or not it succeeded.
    /// </summary>
    private void OpenPointGetDialog(bool _success)
    {
        // 成功したなら、演出表示
        if (_success == true)
        {
            SingletonCustom<PointGetProduction>.Instance.Play(GameDataParams.VIDEO_AD_POINT, true, null);
        }

        // サウンドが再生されていなかったら、再生
        if (SingletonCustom<AudioManager>.Instance.IsSound() == true)
        {
            SingletonCustom<AudioManager>.Instance.BgmPlay(
                AudioManager.BGM_INDEX.GACHA, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f
            );
        }
    }

    public void ClickPoingGet()
    {
        // ダイアログ表示
        SingletonCustom<PointGetManager>.Instance.OpenDialog();

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0.0f, 1.0f, 1.0f, 0.0f);
    }

    void PlayVideoAd()
    {
        AdManager.Instance.PlayVideoAds(CompleteVideoAd, false);
    }

    /// <summary>
    /// On success it adds VIDEO_AD_POINT and refreshes the balance at once rather than waiting for
    /// Update's one-second refresh. GACHA BGM is restarted after the ad, success or not, when sound
    /// is on.
    /// </summary>
    void CompleteVideoAd(bool _success)
    {
        if (_success == true)
        {
            // 動画リワード
            GameSaveData.AddHavePoint(GameDataParams.VIDEO_AD_POINT, true);
            textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);

            SingletonCustom<PointGetProduction>.Instance.Play(GameDataParams.VIDEO_AD_POINT, false, null);
        }

        // サウンドが再生されていなかったら、再生
        if (SingletonCustom<AudioManager>.Instance.IsSound() == true)
        {
            SingletonCustom<AudioManager>.Instance.BgmPlay(
                AudioManager.BGM_INDEX.GACHA, true, 0.0f, GameDataParams.BGM_VOLUME, 1.0f, 0.0f
            );
        }
    }

}
