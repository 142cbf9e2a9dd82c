/*
 * Runs the online battle scene as a set of screens: Start opens profile registration or the main
 * screen depending on the sign-up flag, and the profile screen edits myData locally until
 * ClickProfileDecide saves it to the server or ClickProfileReturn restores the server copy. Update
 * shows the access dialog whenever NiftyNetwork reports network access, and the network callbacks
 * here hide it again. Once OnlineMain reports a rival found and no access dialog is up, the battle
 * production starts after FASE1_WAIT_TIME, and ToBattle writes the game mode and ball choices
 * before loading the game.
 */
using UnityEngine;

/// <summary>
/// 通信対戦シーン(Scene_OnlineBattle)。プロフィール登録・メイン(対戦相手探し)・ボール選択・
/// ランキングの画面を切り替え、通信中は通信中ダイアログを出す。
/// </summary>
public class Scene_Online : MonoBehaviour
{
	/// <summary>
	/// 表示中の画面。MAINが最初の値なので、シーンを開いて最初のOnlineMain.Showはログインする
	/// </summary>
	public enum STATE_TYPE
	{
		MAIN,
		SELECT,
		PROFILE,
		RANKING,
	}

	/// <summary>
	/// プロフィールで切り替える項目(ClickProfileNext/Prevの番号)
	/// </summary>
	public enum PROFILE_ITEM
	{
		GENDER,
		AGE,
		SUBJECT,
		CLUB,
		ADDRESS,
		TACTICS,
		ACHIEVE_LINK,
	}

	public STATE_TYPE StateType;
	/// <summary>
	/// Set from StateType by ToRanking and ToProfile just before they switch screens.
	/// </summary>
	public STATE_TYPE StateTypeBefore;

	[Header("自分のデータ")]
	public OnlineUserData myData;
	[Header("対戦相手のデータ")]
	public OnlineUserData rivalData;

	[Header("通信中ダイアログ")]
	public OnlineAccessDialog accessDialog;
	[Header("通信失敗ダイアログ")]
	public OnlineAccessFailedDialog accessFailedDialog;
	[Header("ヘルプダイアログ")]
	public OnlineHelpDialog helpDialog;
	[Header("ポイント使用ダイアログ")]
	public OnlinePointDialog pointDialog;
	[Header("対戦結果ダイアログ")]
	public OnlineBattleDialog battleDialog;

	[SerializeField, Header("メイン")]
	private OnlineMain onlineMain;
	[SerializeField, Header("ボール選択")]
	private OnlineSelect onlineSelect;
	[SerializeField, Header("称号選択")]
	private OnlineAchieveList achieveList;

	[SerializeField, Header("プロフィール画面")]
	private GameObject profileFrame;
	[SerializeField, Header("プロフィールのカード")]
	private OnlineUser profileUser;
	[SerializeField, Header("名前入力")]
	private InputFieldCustom nameInput;

	[SerializeField, Header("ランキング画面")]
	private GameObject rankingFrame;
	[SerializeField, Header("ランキング")]
	private OnlineSetRanking ranking;

	//	ランキングの人数
	private const int RANKING_NUM = 30;
	//	年齢の上限
	private const int AGE_MAX = 99;
	//	対戦相手が出てから対戦演出までの時間(地図が相手の住所に止まるまで)
	private const float FASE1_WAIT_TIME = 1.0f;

	//	対戦演出を始めたか
	private bool isPlayFase1;

	void OnEnable()
	{
		OpenLayer();
	}

	void Start()
	{
		ToStart();
	}

	void Update()
	{
		//	通信中は通信中ダイアログを出す(閉じるのは通信の結果を受けた側)
		if( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() && !accessDialog.IsShow() )
		{
			// The IsShow check keeps Show from being called every frame while access lasts.
			accessDialog.Show();
		}

		//	対戦相手が見つかったら対戦演出へ
		if( !isPlayFase1 && onlineMain.IsEndFindRival() && !accessDialog.IsShow() )
		{
			// Set before scheduling, so later frames do not queue PlayFase1 again.
			isPlayFase1 = true;
			// Invoke finds the method by name, so renaming PlayFase1 would stop it being called
			// without any compile error.
			Invoke( "PlayFase1", FASE1_WAIT_TIME );
		}
	}

	private void PlayFase1()
	{
		onlineMain.PlayFase1();
	}

	private void LayerEnd( SceneManager.LayerCloseType _closeType )
	{
		ReturnScene();
	}

	// レイヤーが表示された時に毎回呼ぶこと
	private void OpenLayer()
	{
		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
	}

	// レイヤーが表示されているか
	private bool IsActive()
	{
		return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == LayerEnd;
	}

	//	戻るキー: 通信中と対戦相手探しの最中以外はタイトルへ
	private void ReturnScene()
	{
		if( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		// On the main screen, back is ignored while OnlineMain is in any state but NONE, such as
		// the FIND_RIVAL set by the point dialog.
		if( StateType == STATE_TYPE.MAIN && onlineMain.StateType != OnlineMain.STATE_TYPE.NONE )
		{
			return;
		}
		ToTitle();
	}

	/// <summary>
	/// 始める。プロフィール未登録なら登録画面、登録済みならメイン(ログインする)
	/// </summary>
	public void ToStart()
	{
		if( PlayerPrefs.GetInt( NiftyNetwork.DEFINE_SIGN_UP, 0 ) == 0 )
		{
			// A sign-up flag of 0 means not registered yet, so the profile screen opens first.
			ToProfile( 0f );
		}
		else
		{
			ToMain();
		}
	}

	public void ToTitle()
	{
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT );
	}

	/// <summary>
	/// 対戦へ。自分(0番)と対戦相手のAI(1番)の二人で、自分のボールと相手のボールを使う
	/// </summary>
	public void ToBattle()
	{
		int myBall = myData.kindPen;
		// e.g. with 8 balls, a kindPen of 8 or more becomes ball 0.
		if( GameDataParams.GetBallNum() <= myBall )
		{
			myBall = 0;
		}
		// 相手のボールがこのバージョンにない時は0番(OnlineMainの表示と同じ)
		int rivalBall = rivalData.kindPen;
		if( GameDataParams.GetBallNum() <= rivalBall )
		{
			rivalBall = 0;
		}

		// The setters get false and one PlayerPrefs.Save follows, after the mode, two members, one
		// human player and both balls in slots 0 and 1 are set.
		GameSaveData.SetSelectGameMode( GameSaveData.MainGameMode.NETWORK, false );
		GameSaveData.SetMemberNum( 2, false );
		GameSaveData.SetPlayerNum( 1, false );
		GameSaveData.SetSelectBallNo( myBall, 0, false );
		GameSaveData.SetSelectBallNo( rivalBall, 1, false );
		PlayerPrefs.Save();

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SceneType.MAIN_GAME, LoadingManager.FADE_TYPE.OUT );
	}

	/// <summary>
	/// ランキングへ。取得できたら表示、できなければメインへ戻る
	/// </summary>
	public void ToRanking( float _time )
	{
		onlineMain.Hide( _time );
		StateTypeBefore = StateType;
		StateType = STATE_TYPE.RANKING;

		// Requests the top RANKING_NUM (30) daily entries; the access dialog is up until the
		// callback hides it.
		SingletonCustom<NiftyNetwork>.Instance.CallDailyRanking( RANKING_NUM, ( NiftyNetwork.ReturnData _data ) =>
		{
			accessDialog.Hide();
			if( _data.result == NiftyNetwork.RESULT.FAILED )
			{
				//	メインを隠す予約を取り消して戻る
				onlineMain.CancelInvoke( "HideInvoke" );
				accessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
				ToMain();
				return;
			}
			// 行の数は取得できた人数(表示を始める前に入れる)
			ranking.max = SingletonCustom<NiftyNetwork>.Instance.dailyUser.Length;
			ranking.SetData( SingletonCustom<NiftyNetwork>.Instance.dailyUser );
			rankingFrame.SetActive( true );
			//	二度目からは出来ている行を新しいリストで埋め直す(初回は InfiniteScroll.Start が埋める)
			int row = 0;
			foreach( RectTransform item in ranking.GetComponent<InfiniteScroll>().m_itemList )
			{
				// Each existing row object is refilled with the entry at its position, starting
				// from 0.
				ranking.OnUpdateItem( row++, item.gameObject );
			}
		} );
	}

	public void ClickRankingReturn()
	{
		if( !IsActive() )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		rankingFrame.SetActive( false );
		ToMain();
	}

	/// <summary>
	/// プロフィールへ(メイン・ボール選択・称号選択からも戻ってくる)
	/// </summary>
	public void ToProfile( float _time = 0.5f )
	{
		// Each screen is hidden only if active, so ToProfile works from main, from ball select or
		// at start.
		if( onlineMain.IsActive() )
		{
			onlineMain.Hide( _time );
		}
		if( onlineSelect.IsActive() )
		{
			onlineSelect.Hide( _time );
		}
		StateTypeBefore = StateType;
		StateType = STATE_TYPE.PROFILE;

		// 選べる称号を開放(住所・教科・部活の称号は登録してから)
		onlineMain.CheckAchieve( true );

		profileFrame.SetActive( true );
		// The name field is optional; without it the name in myData is kept as is.
		if( nameInput != null )
		{
			nameInput.Text = myData.name;
		}
		SetProfileUser();
	}

	//	入力中の名前をデータへ(ボール選択・称号選択から戻っても消えないように)
	private void ReadName()
	{
		if( nameInput != null )
		{
			// Called before every profile action that redraws or leaves the screen, so typed text
			// reaches myData first.
			myData.name = nameInput.Text;
		}
	}

	//	メインへ
	private void ToMain()
	{
		profileFrame.SetActive( false );
		onlineMain.Show();
	}

	//	プロフィールのカードを更新
	private void SetProfileUser()
	{
		profileUser.SetAchieve( myData.achieve1, myData.achieve2, myData.achieveLink );
		profileUser.SetName( myData.name );
		profileUser.SetGender( myData.gender );
		profileUser.SetAge( myData.age );
		profileUser.SetSubject( myData.subject );
		profileUser.SetClub( myData.club );
		profileUser.SetAddrress( myData.address );
		profileUser.SetBattle( myData.win, myData.lose, myData.draw );
		profileUser.SetClubPen( myData.kindPen, myData.penColor );
		profileUser.SetTactics( myData.tactics );
		// Commit must come last; the Set calls alone change nothing on screen.
		profileUser.Commit();
	}

	/// <summary>
	/// プロフィールの項目を次の値へ
	/// </summary>
	public void ClickProfileNext( int _item )
	{
		ChangeProfile( (PROFILE_ITEM)_item, 1 );
	}

	/// <summary>
	/// プロフィールの項目を前の値へ
	/// </summary>
	public void ClickProfilePrev( int _item )
	{
		ChangeProfile( (PROFILE_ITEM)_item, -1 );
	}

	private void ChangeProfile( PROFILE_ITEM _item, int _add )
	{
		// Ignored unless the profile screen is current, even when this layer is active.
		if( !IsActive() || StateType != STATE_TYPE.PROFILE )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// Read first because SetProfileUser below redraws the card, name included, from myData.
		ReadName();
		switch( _item )
		{
		case PROFILE_ITEM.GENDER:		myData.gender = Loop( myData.gender + _add, OnlineUserData.GenderList.Length );				break;
		case PROFILE_ITEM.AGE:			myData.age = Loop( myData.age + _add, AGE_MAX + 1 );										break;
		case PROFILE_ITEM.SUBJECT:		myData.subject = Loop( myData.subject + _add, OnlineUserData.SubjectList.Length );			break;
		case PROFILE_ITEM.CLUB:			myData.club = Loop( myData.club + _add, OnlineUserData.ClubList.Length );					break;
		case PROFILE_ITEM.ADDRESS:		myData.address = Loop( myData.address + _add, OnlineUserData.AddressList.Length );			break;
		case PROFILE_ITEM.TACTICS:		myData.tactics = Loop( myData.tactics + _add, OnlineUserData.TacticsList.Length );			break;
		case PROFILE_ITEM.ACHIEVE_LINK:	myData.achieveLink = Loop( myData.achieveLink + _add, OnlineUserData.AchiveLinkList.Length );	break;
		}
		SetProfileUser();
	}

	//	0からnum-1で一周する
	private int Loop( int _value, int _num )
	{
		// Adding _num after % handles negatives: with 3 genders, -1 gives (-1 + 3) % 3 = 2 and 3
		// gives 0; ages use 100 as the count, so 99 + 1 wraps to 0.
		return ( _value % _num + _num ) % _num;
	}

	/// <summary>
	/// ボール選択へ
	/// </summary>
	public void ClickProfilePen()
	{
		if( !IsActive() || SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		ReadName();
		// The profile frame is hidden before OnlineSelect shows; ToProfile brings it back.
		profileFrame.SetActive( false );
		onlineSelect.Show();
	}

	/// <summary>
	/// 称号選択へ(前半)
	/// </summary>
	public void ClickProfileAchieve1()
	{
		ShowAchieveList( OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE1 );
	}

	/// <summary>
	/// 称号選択へ(後半)
	/// </summary>
	public void ClickProfileAchieve2()
	{
		ShowAchieveList( OnlineAchieveList.ACHIEVE_TYPE.ACHIEVE2 );
	}

	private void ShowAchieveList( OnlineAchieveList.ACHIEVE_TYPE _type )
	{
		if( !IsActive() || SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		ReadName();
		achieveList.onlineProfileUser = myData;
		achieveList.Show( _type );
	}

	/// <summary>
	/// プロフィールを決定してサーバーに保存(初めてなら登録)、メインへ
	/// </summary>
	public void ClickProfileDecide()
	{
		if( !IsActive() || SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		ReadName();
		// Checked after ReadName, so an empty field stops the save even if myData held a name
		// before.
		if( string.IsNullOrEmpty( myData.name ) )
		{
			SingletonCustom<DM>.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "名前を入力してください",
				DM.PARAM_LIST.SHOW_BACK_FADE, true );
			return;
		}

		// Field names differ on the server side: name goes to userName and penColor to color.
		NiftyNetwork.UserData data = new NiftyNetwork.UserData();
		data.userName = myData.name;
		data.gender = myData.gender;
		data.age = myData.age;
		data.subject = myData.subject;
		data.club = myData.club;
		data.address = myData.address;
		data.kindPen = myData.kindPen;
		data.color = myData.penColor;
		data.tactics = myData.tactics;
		data.achieve1 = myData.achieve1;
		data.achieve2 = myData.achieve2;
		data.achieveLink = myData.achieveLink;

		SingletonCustom<NiftyNetwork>.Instance.CallSaveProfile( data, ( NiftyNetwork.ReturnData _data ) =>
		{
			accessDialog.Hide();
			if( _data.result == NiftyNetwork.RESULT.FAILED )
			{
				accessFailedDialog.Show( OnlineAccessFailedDialog.FAILED_TYPE.NONE );
				return;
			}
			//	ルームマッチで使う名前・称号・ボール(ログインと同じ)
			PlayerPrefs.SetString( OnlineMain.PREF_MY_NAME, myData.name );
			// Stores the combined title text in the same order OnlineUser shows it: first title,
			// link word, second title.
			PlayerPrefs.SetString( OnlineMain.PREF_MY_ACHIEVE, OnlineUserData.AchiveList[myData.achieve1, 0] + OnlineUserData.AchiveLinkList[myData.achieveLink] + OnlineUserData.AchiveList[myData.achieve2, 0] );
			PlayerPrefs.SetInt( OnlineMain.PREF_MY_PEN, myData.kindPen );
			// ToMain runs only on success; after a failure the profile stays open with the edits.
			ToMain();
		} );
	}

	/// <summary>
	/// プロフィールをやめる。登録済みならサーバーのデータに戻してメインへ、未登録ならタイトルへ
	/// </summary>
	public void ClickProfileReturn()
	{
		if( !IsActive() || SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		// Not registered: leaving goes to the title, since there is no server copy to restore.
		if( PlayerPrefs.GetInt( NiftyNetwork.DEFINE_SIGN_UP, 0 ) == 0 )
		{
			ToTitle();
			return;
		}

		// Registered: the server copy is written back over myData, dropping unsaved edits, then
		// the main screen opens.
		NiftyNetwork.UserData data = SingletonCustom<NiftyNetwork>.Instance.myData;
		myData.name = data.userName;
		myData.gender = data.gender;
		myData.age = data.age;
		myData.subject = data.subject;
		myData.club = data.club;
		myData.address = data.address;
		myData.kindPen = data.kindPen;
		myData.penColor = data.color;
		myData.tactics = data.tactics;
		myData.achieve1 = data.achieve1;
		myData.achieve2 = data.achieve2;
		myData.achieveLink = data.achieveLink;
		ToMain();
	}
}
