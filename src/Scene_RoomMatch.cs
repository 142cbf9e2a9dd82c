/*
 * Runs the online room-match menu: players pick create or join, the creator sets the player count
 * and frame count, and both sides then meet in a Photon room and start the game together. Button
 * handlers switch between four pages by showing and hiding their root objects and by setting
 * pageState. A connect request later lands in OnJoinedLobby, which reads pageState to decide
 * whether to create a room with a random six-digit ID or to join the typed ID. accessFlg is raised
 * while a request is pending or the room is full, and it blocks most buttons. Photon callbacks
 * rebuild the shared player list, and the master client uses RPCs to send settings and start the
 * match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;

/// <summary>
/// Inheriting PunBehaviour supplies the Photon callback overrides below and the photonView used to
/// send the RoomInfo and Ready RPCs.
/// </summary>
public class Scene_RoomMatch : Photon.PunBehaviour
{
    // ボタンタイプ
    public enum ButtonType
    {
        FRAME_NUM,
        PLAYER_NUM
    }


    // プレイヤー最大数
    public static int PlayerMax = 2;

    // プレイヤーリスト
    public static List<PLAYER_DATA> playerDataList = new List<PLAYER_DATA>();
    /// <summary>
    /// One entry per room member, rebuilt by UpdatePlayerNum from the member's nickname; at build
    /// time connect is true and disqualification and rematch are false.
    /// </summary>
    public struct PLAYER_DATA
    {
        public int     id;
        public string  name;
        public string  achieve;
        public int     ball;
        public bool    connect;
        public bool    disqualification; // 失格者
        public bool    rematch;          // リマッチリクエスト状態
    }


    // プレイヤー番号
    public enum PLAYER_NUM
    {
        NONE = -1,
        PLAYER_1,
        PLAYER_2,
        PLAYER_3,
        PLAYER_4
    }
    /// <summary>
    /// Stays NONE until UpdatePlayerNum finds the local player; the value is that player's index in
    /// the list sorted by actor ID, so the lowest ID becomes PLAYER_1.
    /// </summary>
    public static PLAYER_NUM playerNum = PLAYER_NUM.NONE;


    // デバッグ
    [SerializeField] private bool DebugFlg;
    /// <summary>
    /// Static copy of the inspector flag, made in OnEnable, so that the static GenerateId can read
    /// it.
    /// </summary>
    private static bool DEBUG_FLG = false;

    // 多重アクセスチェック
    private bool accessFlg;

    #region// ページフラグ関連
    /// <summary>
    /// ページ
    /// </summary>
    public enum PAGE_STATE
    {
        SELECT = 0, // セレクト画面
        CREATE,     // クリエイト画面
        JOIN,       // ジョイン画面
        MODE,       // モード設定
        MAX,
    }

    // ページ状態
    private PAGE_STATE pageState;
    #endregion


    #region// 
    // 選択項目
    [SerializeField]
    [Header("○セレクト画面 ----------")]
    private GameObject SelectObject;

    // クリエイト項目
    [SerializeField]
    [Header("○クリエイト画面 ----------")]
    private GameObject CreateObject;
    [SerializeField]
    [Header("ルームID")]
    private TextMeshPro roomId;
    [SerializeField]
    [Header("プレイヤーリスト")]
    private PlayerList_RoomMatch playerList;
    [SerializeField]
    [Header("フレーム数")]
    private TextMesh frameText;
    [SerializeField]
    [Header("プレイヤー数")]
    private TextMesh playerText;

    // 参加項目
    [SerializeField]
    [Header("○ジョイン画面 ----------")]
    private GameObject JoinObject;

    // 入力したID
    [SerializeField]
    [Header("ID入力用")]
    private InputFieldCustom idInput;

    // モード項目
    [SerializeField]
    [Header("○モード画面 ----------")]
    private GameObject ModeObject;

    // ボタンプレイヤー人数関連
    [SerializeField]
    [Header("プレイヤー人数ボタン")]
    private Transform[] playerNumBtn;

    // ボタンプレイヤー人数選択フレーム
    [SerializeField]
    [Header("プレイヤー人数ボタン選択フレーム")]
    private Transform playerNumSeleFrame;

    // ボタンフレーム数関連
    [SerializeField]
    [Header("フレーム数ボタン")]
    private Transform[] frameNumBtn;

    // ボタンフレーム数選択フレーム
    [SerializeField]
    [Header("フレーム数ボタン選択フレーム")]
    private Transform frameNumSeleFrame;
    #endregion

    // フォトンサーバーのバージョン
    private string PHOTON_GAME_VERSION = "v1.0";

    // 表示上のデフォルトのID
    private string DEFAULT_ID = "000000";

    // プレイヤー名
    private string playerName = string.Empty;

    // クリエイトしたルームのID
    private string createdId = string.Empty;

    // 対戦開始フレーム数リスト
    private int[] frameList = new int[] { 3, 5, 10 };

    // プレイヤー番号取得
    public static int GetPlayerIndex()
    {
        // Returns -1 while playerNum is still NONE.
        return (int)playerNum;
    }

    void OnEnable()
    {
        // Copied first, before any path can reach GenerateId.
        DEBUG_FLG = DebugFlg;

        // BGM再生
        if( SingletonCustom<AudioManager>.Instance.IsBgmPlaying( AudioManager.BGM_INDEX.MENU ) == false )
        {
            // Stops every BGM and starts the menu track, but only when the menu track is not
            // already playing, so the music carries on across menu scenes.
            SingletonCustom<AudioManager>.Instance.BgmStop( AudioManager.BGM_INDEX.MAX_NUM, true );
            SingletonCustom<AudioManager>.Instance.BgmPlay( AudioManager.BGM_INDEX.MENU, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f );
        }

        // Registers LayerEnd as the current close callback; IsActive, and so every button handler,
        // depends on this registration.
        OpenLayer();

        // Shows the bottom banner on entering the scene.
        AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );

        // 選択項目
        InitSelect();
        // クリエイト項目
        CreateObject.SetActive( false );
        // 参加項目 
        JoinObject.SetActive( false );

        // 多重アクセスチェック初期化
        accessFlg = false;

        // プレイヤー番号初期化
        Scene_RoomMatch.playerNum = PLAYER_NUM.NONE;

        // 強制切断
        PhotonNetwork.Disconnect();

        // フォトン初期化
        ResetPhoton();
    }


    // レイヤーを終了させる時に呼ばれます
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        // Called when the scene manager closes this layer; it is ignored if another layer is on
        // top or a network request is still pending.
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }
        ReturnScene();
    }


    private void ReturnScene()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }
        // Both the back action and the title button lead to the multiplayer mode select scene.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MULTI_MODE_SELECT, LoadingManager.FADE_TYPE.OUT, false, 0.0f);
    }

    private void OpenLayer()
    {
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
    }
    
    // アクティブ判定
    private bool IsActive()
    {
        // C# delegate equality compares target and method, so this is true only while this
        // instance's LayerEnd is the current close callback; for example, while a dialog layer is
        // on top it returns false and the buttons do nothing.
        return (SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose(LayerEnd));
    }

    // タイトル
    public void ClickTitleBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // Disconnects first so no room or connection outlives the scene; ReturnScene then repeats
        // the same guards.
        PhotonNetwork.Disconnect();
        ReturnScene();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    #region// セレクト画面の処理
    // 初期化
    void InitSelect()
    {
        // ページ状態
        pageState = PAGE_STATE.SELECT;
        // Only the select root is shown here; the caller hides the page it leaves.
        SelectObject.SetActive( true );
    }

    // 終了
    void EndSelect()
    {
        SelectObject.SetActive( false );
    }

    // クリエイト画面への移動
    public void ClickSelectCreateBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // The create button opens the mode page first; the room itself is created only after
        // ClickModeSet.
        EndSelect();
        InitMode();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // ジョイン画面への移動
    public void ClickSelectJoinBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // Joining shows the ID input page; connecting waits until ClickJoinBtn.
        EndSelect();
        InitJoin();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // ソロデバック
    public void ClickDebugSolo()
    {
    }
    #endregion

    #region// ルーム作成画面の処理
    /// <summary>
    /// ルーム作成画面初期化
    /// </summary>
    void InitCreate()
    {
        // ページ状態
        pageState = PAGE_STATE.CREATE;
        // pageState must be CREATE before ConnectServer, because OnJoinedLobby reads it to choose
        // CreateRoom.
        CreateObject.SetActive( true );

        // ルームIDをランダムで発行
        createdId = GenerateId();
        // The same ID is used as the room name in OnJoinedLobby, so this displayed text is what
        // other players type to join.
        roomId.text = createdId;

        // The saved value is an index into frameList: 0 shows 3, 1 shows 5, 2 shows 10 frames.
        frameText.text = "フレーム数：" + frameList[GameSaveData.GetPlayFrameNum()];
        // The count shown comes from playerDataList as it is now, which UpdatePlayerNum replaces
        // once the room is joined; ConnectServer runs after this.
        playerText.text = "参加人数：" + playerDataList.Count + "/" + GameSaveData.GetMemberNum();

        // 接続開始
        ConnectServer();
    }

    // ジョインからルーム作成画面初期化
    void InitCreate_Join()
    {
        // ページ状態
        pageState = PAGE_STATE.CREATE;
        // Reached from OnJoinedRoom after a successful join, so the connection already exists and
        // no new ID or connect call is made.
        CreateObject.SetActive( true );

        // 入室したルームのIDを表示
        roomId.text = PhotonNetwork.room.Name;

        // Shows the settings held locally; the master's RoomInfo RPC later overwrites them with
        // the room's values.
        frameText.text = "フレーム数：" + frameList[GameSaveData.GetPlayFrameNum()];
        playerText.text = "参加人数：" + playerDataList.Count + "/" + GameSaveData.GetMemberNum();
    }


    /// <summary>
    /// ルーム作成画面終了
    /// </summary>
    void EndCreate()
    {
        CreateObject.SetActive( false );
        // Disconnecting leaves the room, so the other members get a disconnect callback.
        PhotonNetwork.Disconnect();
    }
    
    // モード設定画面に戻る
    public void ClickReturnBtn_Create()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // ゲームマスター
        if( PhotonNetwork.isMasterClient == true )
        {
            // The room's master, normally its creator, goes back to the mode page and the others
            // go back to select; the role is read before EndCreate disconnects.
            InitMode();
        }
        else
        {
            InitSelect();
        }
        EndCreate();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }
    #endregion

    #region// ルーム参加画面の処理
    /// <summary>
    /// ルーム参加画面初期化
    /// </summary>
    void InitJoin()
    {
        // ページ状態
        pageState = PAGE_STATE.JOIN;
        JoinObject.SetActive( true );
        // Resets the input to the default ID each time the page opens.
        idInput.Text = DEFAULT_ID;
        // Hooks the input's start event to the empty OnInputStart handler.
        idInput.OnInputStart = OnInputStart;
    }

    // ルーム参加画面終了
    void EndJoin()
    {
        JoinObject.SetActive( false );
        // Leaving the join page also drops any pending connection.
        PhotonNetwork.Disconnect();
    }

    // ルーム作成画面に遷移
    void EndJoinToCreate()
    {
        // Unlike EndJoin, this does not disconnect, because the room just joined must be kept.
        JoinObject.SetActive( false );
    }
    
    // 入力開始
    public void OnInputStart()
    {
        
    }

    // 加入
    public void ClickJoinBtn()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // The join request happens later, in OnJoinedLobby, using idInput.Text while pageState is
        // still JOIN; the waiting dialog opened next is closed in OnJoinedRoom or
        // OnPhotonJoinRoomFailed.
        ConnectServer();
        SingletonCustom<DM>.Instance.OpenDialog(new object[2]
        {
            DM.PARAM_LIST.DIALOG_TEXT,
            "入室しています..."
        });

        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }
    
    // 戻る
    public void ClickReturnBtn_Join()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // The select page is shown before EndJoin hides this one and disconnects.
        InitSelect();
        EndJoin();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }
    #endregion


    #region// モード設定画面の処理
    /// <summary>
    /// モード設定画面初期化
    /// </summary>
    void InitMode()
    {
        // ページ状態
        pageState = PAGE_STATE.MODE;
        // SettingData moves each selection frame onto the button that matches the saved setting.
        ModeObject.SetActive( true );

        // 該当セルの画面にフレーム作成
        SettingData( (int)ButtonType.PLAYER_NUM );
        SettingData( (int)ButtonType.FRAME_NUM );
    }

    /// <summary>
    /// モード設定画面終了
    /// </summary>
    void EndMode()
    {
        ModeObject.SetActive( false );
    }

    // プレイヤー人数 クリックイベント
    public void ClickPlayerNum(int _no)
    {
        if (IsActive() == false)
        {
            return;
        }

        // Saves the chosen count and mirrors it in PlayerMax; unlike most handlers, this one does
        // not check accessFlg.
        GameSaveData.SetMemberNum( _no, true );
        PlayerMax = _no;

        SettingData( (int)ButtonType.PLAYER_NUM );

        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // フレーム数 クリックイベント
    public void ClickFrameNum(int _no)
    {
        if (IsActive() == false)
        {
            return;
        }

        // _no is stored as a frameList index, not as a frame count.
        GameSaveData.SetPlayFrameNum( _no );

        SettingData( (int)ButtonType.FRAME_NUM );

        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // 選択枠の移動
    private void SettingData(int _type)
    {
        // 参加可能人数が取れていない場合
        if (GameSaveData.GetMemberNum() <= 1)
        {
            // Forces a minimum of 2 so the button index below, count minus 2, is never negative.
            GameSaveData.SetMemberNum( 2, true );
        }

        switch (_type)
        {
            // 対戦人数ボタン
            case (int)ButtonType.PLAYER_NUM:
                // Count 2 selects button 0 and count 3 selects button 1; the frame is reparented
                // and reset to the button's local origin and unit scale.
                playerNumSeleFrame.parent = playerNumBtn[GameSaveData.GetMemberNum() - 2];
                playerNumSeleFrame.SetLocalPosition(0f, 0f, 0f);
                playerNumSeleFrame.SetLocalScale(1f, 1f, 1f);
                break;


            // フレーム数ボタン
            case (int)ButtonType.FRAME_NUM:
                // The frame index is used directly, so index 2 selects the third button, the one
                // for 10 frames.
                frameNumSeleFrame.parent = frameNumBtn[GameSaveData.GetPlayFrameNum()];
                frameNumSeleFrame.SetLocalPosition(0f, 0f, 0f);
                frameNumSeleFrame.SetLocalScale(1f, 1f, 1f);
                break;
        }
    }

    // モード設定完了
    public void ClickModeSet()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // 参加可能人数が取れていない場合
        if (GameSaveData.GetMemberNum() <= 1)
        {
            // Makes sure the count is at least 2 before InitCreate uses it and OnJoinedLobby turns
            // it into MaxPlayers.
            GameSaveData.SetMemberNum(2, true);
        }
        EndMode();
        // InitCreate generates the room ID and starts the connection.
        InitCreate();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // モード設定画面に戻る
    public void ClickReturnBtn_Mode()
    {
        if (IsActive() == false)
        {
            return;
        }
        if (accessFlg == true)
        {
            return;
        }

        // Cancelling goes back to select, not to the create page.
        InitSelect();
        EndMode();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }
    #endregion


    // プレイヤーの情報を 参加順 にリストに登録する処理
    private void UpdatePlayerNum()
    {
        // PlayerプロパティのID(自身)のリスト作成（参加順にリストを作成する処理）
        List<int> intPlayerList = new List<int>();
        // Collects every member's actor ID so the list can be put in ascending ID order.
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            intPlayerList.Add(PhotonNetwork.playerList[i].ID);
        }
        intPlayerList.Sort();

        // 使用するプレイヤーリストを用意
        List<PhotonPlayer> newPhotonPlayerList = new List<PhotonPlayer>();
        // A new list is assigned on each call, so entries never build up across joins and leaves.
        playerDataList = new List<PLAYER_DATA>();

        // プレイヤー名は未取得の ここでは取得できない プレイヤー名等を含むフォトンのプレイヤーリスト(playerList)をコピー
        newPhotonPlayerList.AddRange(PhotonNetwork.playerList);

        // リストにいるプレイヤーの順番と、playerListのプレイヤー順を一致する処理
        for (int i = 0; i < intPlayerList.Count; i++)
        {
            // プレイヤー参加順が一致するか繰り返す
            for (int j = 0; j < newPhotonPlayerList.Count; j++)
            {
                // 参加順と一致する場合
                if (intPlayerList[i] == newPhotonPlayerList[j].ID)
                {
                    // Moves the player whose ID is the i-th smallest into slot i; for IDs [3,1,2],
                    // i=0 swaps slots 0 and 1 to get [1,3,2], and i=1 swaps slots 1 and 2 to get
                    // [1,2,3].
                    PhotonPlayer player = newPhotonPlayerList[i];     // 探索対象
                    newPhotonPlayerList[i] = newPhotonPlayerList[j];  // 入れ替え
                    newPhotonPlayerList[j] = player;                  // 入れ替え
                }
            }
        }

        // 取得したプレイヤーリストを参照し、自分のナンバーがどれであるかチェック
        for (int i = 0; i < newPhotonPlayerList.Count; i++)
        {
            if (newPhotonPlayerList[i].ID == PhotonNetwork.player.ID)
            {
                // The local player's slot in the sorted list becomes its player number; slot 0
                // maps to PLAYER_1.
                Scene_RoomMatch.playerNum = (PLAYER_NUM)i;

                // 勝敗表示に必要なデータを保管しておく
                Debug.Log("あなたのプレイヤー番号は... " + Scene_RoomMatch.playerNum);
            }

            // 参加中プレイヤー数を更新
            PLAYER_DATA pd = new PLAYER_DATA();
            pd.id = newPhotonPlayerList[i].ID;

            // PhotonPlayerが以下のソートをしてしまうのでソート済みのIDを入れない
            string[] playerData = newPhotonPlayerList[i].NickName.Split('區');
            // The nickname holds three fields joined by the separator ConnectServer uses; for
            // example, "Taro區初心者區3" gives name Taro, achievement 初心者 and ball 3.
            pd.name = playerData[0];

            // Missing fields fall back to an empty achievement and, below, to ball 0 when the
            // third part is absent or not an integer.
            pd.achieve = playerData.Length > 1 ? playerData[1] : string.Empty;
            int ball;
            if (playerData.Length < 3 || int.TryParse(playerData[2], out ball) == false)
            {
                ball = 0;
            }
            pd.ball = ball;
            pd.connect = true;
            pd.disqualification = false;
            pd.rematch = false;
            playerDataList.Add(pd);
        }

        frameText.text = "フレーム数：" + frameList[GameSaveData.GetPlayFrameNum()];
        playerText.text = "参加人数：" + playerDataList.Count + "/" + GameSaveData.GetMemberNum();

        // 部屋がいっぱいになったかチェック
        if (PhotonNetwork.room.MaxPlayers == PhotonNetwork.room.playerCount)
        {
            // A full room keeps accessFlg raised, which locks the back, title and share buttons
            // until the match starts.
            accessFlg = true;
        }

        // テスト（ゲーム開始時にセットする情報を先に設定しておく）
        playerList.AccessStart();
    }

    // 非同期処理
    private void ConnectServer()
    {
        // Raised until a callback (created, joined, or a failure) clears it, so repeated taps
        // cannot start a second request.
        accessFlg = true;

        // Connecting with this version string leads to OnJoinedLobby, where the create or join
        // request is made.
        PhotonNetwork.ConnectUsingSettings(PHOTON_GAME_VERSION);
        PhotonNetwork.sendRate = 60;
        PhotonNetwork.sendRateOnSerialize = 60;
        PhotonNetwork.BackgroundTimeout = 60;
        // Keeps a leaving player's network objects in the room instead of removing them.
        PhotonNetwork.autoCleanUpPlayerObjects = false; // プレイヤーアイテム情報を保持する

        // 個人情報設定 ここでは PC 依存の情報を設定
        // プレイヤー名（初期値）
        string player_name     = PlayerPrefs.GetString("PREF_MY_NAME", string.Empty);
        // 実績         （初期値）
        string player_achieve  = PlayerPrefs.GetString("PREF_MY_ACHIEVE", string.Empty);
        // 必殺ボール   （初期値）
        int player_pen  = PlayerPrefs.GetInt("PREF_MY_PEN", 0);

        // プレイヤー名が取得できていない場合
        if (player_name == string.Empty)
        {
            // A player with no saved name gets the default name with a random suffix from 0 to 99.
            player_name = "ななし" + Random.Range(0, 100);
        }
        // 実績が取得できていない場合
        if( player_achieve == string.Empty )
        {
            player_achieve = "初心者";
        }

        // Packs name, achievement and ball value into one nickname, which UpdatePlayerNum splits
        // again on every client.
        playerName = player_name + "區" + player_achieve + "區" + player_pen;

        PhotonNetwork.playerName = playerName;
    }

    #region// Photon側で通知が来るメソッド一覧
    /// <summary>
    /// サーバーに接続し、ロビーに入れたら通知
    /// </summary>
    public override void OnJoinedLobby()
    {
        // サーバーへの接続が完了
        Debug.Log("サーバーに接続完了！");

        // クリエイト時
        if (pageState == PAGE_STATE.CREATE)
        {
            // 最大ルーム人数をセット
            PlayerMax = GameSaveData.GetMemberNum();

            // ルームオプション
            RoomOptions roomOption = new RoomOptions();
            // The saved member count, at least 2 after ClickModeSet, becomes the room capacity
            // that later closes the room to further joins.
            roomOption.MaxPlayers = (byte)PlayerMax;

            // ロビーに部屋を作る
            PhotonNetwork.CreateRoom(createdId, roomOption, TypedLobby.Default);
        }

        // ジョイン時
        if (pageState == PAGE_STATE.JOIN)
        {
            string joinId = idInput.Text;

            // idを取得できていない場合
            if (joinId == string.Empty)
            {
                // An empty input falls back to joining the default ID.
                joinId = "000000";
            }

            // ロビーの部屋情報を渡して参加する
            PhotonNetwork.JoinRoom(joinId);
        }

        // ※注意※
        // 一つのクライアントを立ち上げた時に、OnCreatedRoomとOnJoinedRoomかonPhotonJoinRoomFailedが
        // 呼ばれる。（同じクライアント内で作って入るなどはできない）
    }

    /// <summary>
    /// なんらかの理由で接続に失敗したら通知
    /// </summary>
    /// <param name="cause"></param>
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        // 接続失敗
        Debug.Log("DisconnectCause cause");

        // 多重アクセスチェック初期化
        accessFlg = false;
    }

    /// <summary>
    /// 部屋を作ることに成功したら通知
    /// </summary>
    public override void OnCreatedRoom()
    {
        // 部屋の作成成功（最初に作られるプレイヤーが自動でMasterClient）
        Debug.Log("部屋の作成に成功！");
        
        // 多重アクセスチェック初期化
        accessFlg = false;
    }

    /// <summary>
    /// 部屋を作ることに失敗したら通知
    /// </summary>
    /// <param name="codeMessage"></param>
    public override void OnPhotonCreateRoomFailed(object[] codeMessage)
    {
        // 部屋の生成に失敗（原因不明…）
        Debug.Log("部屋の作成に失敗！");
        // The second element of the code/message pair is logged.
        Debug.Log(codeMessage[1].ToString());

        // 多重アクセスチェック初期化
        accessFlg = false;

        // 部屋の生成に失敗（原因不明…）
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// 部屋に入れたら通知
    /// </summary>
    public override void OnJoinedRoom()
    {
        // ジョイン画面から入室時にクリエイトページを開く
        if (pageState == PAGE_STATE.JOIN)
        {
            // ルーム作成初期化
            InitCreate_Join();
            EndJoinToCreate();
        }

        // 多重アクセスチェック初期化
        accessFlg = false;

        // 部屋に入室成功（最初に部屋を作った人以外は立て続けにいくつか呼ばれる。自分の入った以外の部屋でも呼ばれるので注意）
        Debug.Log("入室に成功！");

        // ダイアログが開かれていたら待機ダイアログを閉じる
        if (SingletonCustom<DM>.Instance.IsOpen())
        {
            // Closes the waiting dialog that ClickJoinBtn opened.
            SingletonCustom<DM>.Instance.DialogClose(SceneManager.LayerCloseType.NORMAL);
        }
        UpdatePlayerNum();
    }

    /// <summary>
    /// 部屋に入ることに失敗したら通知
    /// </summary>
    /// <param name="codeMessage"></param>
    public override void OnPhotonJoinRoomFailed(object[] codeMessage)
    {
        // 多重アクセスチェック初期化
        accessFlg = false;

        Debug.Log("入室に失敗！");
        Debug.Log(codeMessage[1].ToString());
        // Disconnects so the next join attempt starts again from ConnectServer.
        PhotonNetwork.Disconnect();

        // 失敗した理由を出してみる
        string message = "IDが間違っています！";

        // 失敗した理由が違った場合
        if (codeMessage[0].ToString() == "32765")
        {
            // Any other code keeps the wrong-ID message; only a first element whose text equals
            // this code shows the full-room message.
            message = "満室で入れません！";
        }

        // ダイアログが開かれていたら待機ダイアログを閉じる
        if (SingletonCustom<DM>.Instance.IsOpen())
        {
            SingletonCustom<DM>.Instance.DialogClose(SceneManager.LayerCloseType.NORMAL);
        }

        // エラーダイアログ表示
        SingletonCustom<DM>.Instance.OpenDialog(new object[2]
        {
            DM.PARAM_LIST.DIALOG_TEXT,
            message
        });
    }

    /// <summary>
    /// 同じ部屋に入っているプレイヤーに通知
    /// 新しいプレイヤーがJOINしたら通知
    /// </summary>
    /// <param name="newPlayer"></param>
    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        // Every client rebuilds its list and plays the join sound, then the master sends its frame
        // and member settings to the others with RoomInfo.
        UpdatePlayerNum();
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SE_OBJ_CONTACT_LIGHT, false, 0f, 1f, 1f, 0f );

        // 部屋がいっぱいになったかチェック
        if (PhotonNetwork.room.MaxPlayers == PhotonNetwork.room.playerCount)
        {
            // The same full-room lock is set again here for the clients already in the room.
            accessFlg = true;
        }

        // ゲームマスターはいっぱいになったタイミングで、ゲームを開始する仕掛けを作る
        if (PhotonNetwork.isMasterClient == true)
        {
            // 参加者が増えたことを通知
            Debug.Log("部屋の人数に変化が・・・:現在" + PhotonNetwork.room.PlayerCount + "人");

            // 新規参加時に情報を受け取る
            photonView.RPC("RoomInfo", PhotonTargets.Others, GameSaveData.GetPlayFrameNum(), GameSaveData.GetMemberNum() );

            // 人数が揃ったら
            if (PhotonNetwork.room.PlayerCount >= PlayerMax)
            {
                // 揃ったことを通知
                Debug.Log("揃ったよ！");

                // 対戦ステージをランダムで決定
                int stageNum = Random.Range(0, SingletonCustom<StageListManager>.Instance.GetStageNum());
                // The stage is drawn from 0 up to, but not including, the stage count; sending it
                // to All makes every client, including the master, run Ready with the same stage.
                photonView.RPC("Ready", PhotonTargets.All, stageNum);
            }
        }
    }

    /// <summary>
    /// 同じ部屋に入っているプレイヤーに通知
    /// ほかのプレイヤーが退出したら通知
    /// </summary>
    /// <param name="oldPlayer"></param>
    public override void OnPhotonPlayerDisconnected(PhotonPlayer oldPlayer)
    {
        UpdatePlayerNum();
    }

    /// <summary>
    /// ルーム情報を取得して更新する
    /// </summary>
    [PunRPC]
    public void RoomInfo(int _frame, int _member)
    {
        // Values outside frameList are dropped, so a bad index never reaches the text or the saved
        // setting.
        if (_frame < 0 || _frame >= frameList.Length)
        {
            return;
        }
        // The member count must be at least 2 and have a matching button, so that SettingData can
        // later index playerNumBtn with count minus 2.
        if (_member < 2 || _member - 2 >= playerNumBtn.Length)
        {
            return;
        }

        // Applies the master's settings on the receiving client.
        GameSaveData.SetPlayFrameNum(_frame);
        GameSaveData.SetMemberNum( _member, true );
        PlayerMax = _member;

        frameText.text = "フレーム数：" + frameList[GameSaveData.GetPlayFrameNum()];
        playerText.text = "参加人数：" + playerDataList.Count + "/" + GameSaveData.GetMemberNum();

        // Rebuilds the list so the count text reflects the room after the new settings.
        UpdatePlayerNum();
    }

    /// <summary>
    /// 対戦準備が整ったことを通知
    /// </summary>
    [PunRPC]
    public void Ready(int _stageNum)
    {
        Debug.Log("揃った通知がきました！ゲーム画面へ移動します");
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SE_PIANO_SHI, false, 0f, 1f, 1f, 0f );

        // 部屋の参加状態を変化（誰も来なくなる）
        PhotonNetwork.room.IsOpen = false;
        // Closing and hiding the room stops anyone else from finding or joining it once the match
        // starts.
        PhotonNetwork.room.IsVisible = false;

        // 対戦ステージ
        GameSaveData.SetSelectStageNo( _stageNum, true );

        // ネットワーク対戦の人数を保存
        GameSaveData.SetMemberNum( PhotonNetwork.room.PlayerCount, true );
        // The saved member count becomes the number actually in the room, and PlayerMax follows
        // it.
        PlayerMax = GameSaveData.GetMemberNum();

        // プレイヤー番号をゲームシーンに受け継ぐ
        GameSaveData.SetPlayerNum((int)Scene_RoomMatch.playerNum, true);

        // ネットワーク対戦に入るのは リアルタイム（通常） 固定
        GameSaveData.SetSelectGameMode( GameSaveData.MainGameMode.REAL_TIME, true );

        // 開始
        StartCoroutine("StartGame");
    }

    /// <summary>
    /// Waits, shows the start dialog, waits again, then loads the real-time game scene; Ready
    /// starts it by name on each client.
    /// </summary>
    IEnumerator StartGame()
    {
        // 他のプレイヤーがゲーム開始処理をするのを待つ
        yield return new WaitForSeconds(2.0f);

        // ゲーム開始ダイアログ
        SingletonCustom<DM>.Instance.OpenDialog(new object[2]
            {
                DM.PARAM_LIST.DIALOG_TEXT,
                "ゲームを開始します..."
            }
        );

        // 念のための待機
        yield return new WaitForSeconds(2.0f);

        // Shows the bottom banner again before the scene change.
        AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
        // ゲーム中に切り替え

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.REAL_TIME_GAME, LoadingManager.FADE_TYPE.OUT, false, 0.0f);
    }
    #endregion

    // ツイッター
    public void ClickTwitter()
    {
        if( IsActive() == false )
        {
            return;
        }
        if( accessFlg == true )
        {
            return;
        }

        // Shares the current room name; like the LINE button, it does nothing while accessFlg is
        // raised.
        PostShare.ToTwitter("対戦相手募集中！ルームID「" + PhotonNetwork.room.Name + "」", string.Empty );
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // ライン
    public void ClickLINE()
    {
        if( IsActive() == false )
        {
            return;
        }
        if( accessFlg == true )
        {
            return;
        }

        PostShare.ToLINE("対戦相手募集中！ルームID「" + PhotonNetwork.room.Name + "」" );
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1f, 1f, 0f );
    }

    // IDを作る処理
    static string GenerateId()
    {
        // Builds six characters, each picked uniformly from the ten digits, so an ID such as
        // "048213" can start with a zero and must stay a string.
        int length = 6;
        StringBuilder sb = new StringBuilder(length);

        const string easyToReadDigits = "0123456789";

        for (int i = 0; i < length; ++i)
        {
            int index = Random.Range(0, easyToReadDigits.Length);
            char digit = easyToReadDigits[index];
            sb.Append(digit);
        }
        // With the debug flag on, every created room gets the same fixed ID, so testers can join
        // it without reading the screen.
        if (DEBUG_FLG == true)
        {
            return "000000";
        }
        return sb.ToString();
    }

    // フォトンネットワークを全体を初期化する処理（タイトルに戻る場合に再帰しない不具合防止処理）
    private void ResetPhoton()
    {
        // 残したいオブジェクトをDestroyしない
        BallScript[] BallList = FindObjectsOfType(typeof(BallScript)) as BallScript[];
        // Destroys every ball object still found in the scene when the menu opens.
        foreach (BallScript b in BallList)
        {
            Destroy(b.gameObject);
        }
        // Pins are cleared the same way, so no game objects from an earlier match remain.
        BowlingPinScript[] PinList = FindObjectsOfType(typeof(BowlingPinScript)) as BowlingPinScript[];
        foreach (BowlingPinScript p in PinList)
        {
            Destroy(p.gameObject);
        }
    }
}
