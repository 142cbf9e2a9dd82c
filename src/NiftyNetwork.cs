/*
 * Keeps the player's online profile and battle record as columns on an NCMBUser, along with a
 * chosen rival and a ranking list. Each public Call method sets accessFlg, runs a chain of async
 * NCMB calls (logging in first where LogIn is used), and stores the result in myData, rivalData or
 * dailyUser. Every chain ends in Finish, which clears accessFlg before passing SUCCESS or FAILED
 * to the callback. The account name and a generated password are kept in PlayerPrefs, and the
 * update date of each save feeds the server-based clock in GetClock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NCMB;

//========================================================================//
//!
//!@brief   通信対戦のサーバー(NCMB)とのやりとり
//!
//!	ユーザー(NCMBUser)の行にプロフィールと戦績を持つ。列の名前はUserDataの
//!	メンバーと同じで、userNameはNCMBUserのユーザー名、userIdはobjectId。
//!	シーンをまたいで対戦相手を持つので、シーンの外の常駐オブジェクトに置く。
//!
//========================================================================//
public class NiftyNetwork : SingletonCustom<NiftyNetwork>
{
	//	通信の結果
	public enum RESULT
	{
		SUCCESS,
		FAILED,
	}

	//	対戦結果(値はPlayerPrefs「DEFINE_BATTLE_RESULT」と同じ)
	public enum BATTLE_RESULT
	{
		/// <summary>
		/// These values index BATTLE_COLUMN, so their order must match it.
		/// </summary>
		WIN = 0,
		LOSE = 1,
		DRAW = 2,
	}

	/// <summary>
	/// 通信の結果
	/// </summary>
	public class ReturnData
	{
		public RESULT result;

		public ReturnData( RESULT _result )
		{
			result = _result;
		}
	}

	/// <summary>
	/// サーバーのユーザーのデータ
	/// </summary>
	public class UserData
	{
		public string userId = string.Empty;
		public string userName = string.Empty;
		public int gender;
		public int age;
		public int subject;
		public int club;
		public int address;
		public int kindPen;
		public int color;
		public int battleWin;
		public int battleLose;
		public int battleDraw;
		public int tactics;
		public int achieve1;
		public int achieve2;
		public int achieveLink;
	}

	//	戦績の列(BATTLE_RESULT順)
	private static readonly string[] BATTLE_COLUMN = { "battleWin", "battleLose", "battleDraw" };

	//	この端末のアカウント
	private const string PREF_LOGIN_NAME = "PREF_NCMB_USER_NAME";
	private const string PREF_LOGIN_PASSWORD = "PREF_NCMB_PASSWORD";

	//	プロフィール登録済み(Scene_MultiModeSelect、Scene_Onlineが見る)
	public const string DEFINE_SIGN_UP = "DEFINE_SIGN_UP";

	[Header("通信中にネイティブ広告を出すか")]
	public bool popNaiveAd;

	//	自分のデータ
	public UserData myData = new UserData();
	//	対戦相手のデータ
	public UserData rivalData = new UserData();
	//	ランキング(勝ち数の多い順)
	public UserData[] dailyUser = new UserData[0];

	//	通信中
	private bool accessFlg;

	//	最後に受け取ったサーバーの時刻(UTC)と、その時の起動からの時間
	private DateTime serverTime;
	/// <summary>
	/// realtimeSinceStartup at the moment serverTime was stored; isServerTime stays false until a
	/// save first returns an update date.
	/// </summary>
	private float serverTimeStamp;
	private bool isServerTime;

	//========================================================================//
	//	通信中か
	//========================================================================//
	public bool GetAccessFlg()
	{
		return accessFlg;
	}

	//========================================================================//
	//	サーバーの時刻(最後の保存の更新日時から進めたもの、まだなければ端末の時刻)
	//========================================================================//
	public DateTime GetClock()
	{
		if( !isServerTime )
		{
			// Until a save has reported a time, the device clock is used.
			return DateTime.Now;
		}
		// Adds the real time passed since the save. Example: a save seen at 100 s of realtime and
		// read at 160 s gives the saved update time plus 60 seconds, in local time.
		return serverTime.ToLocalTime().AddSeconds( Time.realtimeSinceStartup - serverTimeStamp );
	}

	//========================================================================//
	//	ログイン中のユーザーのID
	//========================================================================//
	public string GetUserId()
	{
		// Empty when nobody is logged in, as in CallFindRival's exclusion.
		if( NCMBUser.CurrentUser == null || NCMBUser.CurrentUser.ObjectId == null )
		{
			return string.Empty;
		}
		return NCMBUser.CurrentUser.ObjectId;
	}

	//========================================================================//
	//
	//!@brief ログインして自分のデータを取得する
	//
	//========================================================================//
	public void CallLogin( Action<ReturnData> _callBack )
	{
		accessFlg = true;
		LogIn( _callBack, () =>
		{
			NCMBUser user = NCMBUser.CurrentUser;
			// The fetch pulls the latest columns before the save and the read into myData.
			user.FetchAsync( ( NCMBException _fetchError ) =>
			{
				if( _fetchError != null )
				{
					Failed( _callBack, _fetchError );
					return;
				}
				//	変更のない保存でサーバーの時刻(更新日時)を受け取る
				user.SaveAsync( ( NCMBException _saveError ) =>
				{
					if( _saveError != null )
					{
						Failed( _callBack, _saveError );
						return;
					}
					SetServerTime( user );
					myData = ToUserData( user );
					Finish( _callBack, RESULT.SUCCESS );
				} );
			} );
		} );
	}

	//========================================================================//
	//
	//!@brief プロフィールを保存する(アカウントがなければ登録する)
	//
	//========================================================================//
	public void CallSaveProfile( UserData _data, Action<ReturnData> _callBack )
	{
		accessFlg = true;
		// A new account is made only when no user is logged in and no account name is saved;
		// otherwise the saved account is logged in and updated.
		if( NCMBUser.CurrentUser == null && !PlayerPrefs.HasKey( PREF_LOGIN_NAME ) )
		{
			SignUp( _data, _callBack );
			return;
		}

		LogIn( _callBack, () =>
		{
			NCMBUser user = NCMBUser.CurrentUser;
			// Only profile columns are written; the battle columns keep their server values.
			SetProfile( user, _data );
			user.SaveAsync( ( NCMBException _error ) =>
			{
				if( _error != null )
				{
					Failed( _callBack, _error );
					return;
				}
				// The name is saved again because SetProfile may have changed it.
				PlayerPrefs.SetString( PREF_LOGIN_NAME, user.UserName );
				SetSignUp();
				SetServerTime( user );
				myData = ToUserData( user );
				Finish( _callBack, RESULT.SUCCESS );
			} );
		} );
	}

	//	新しいアカウントを作る(パスワードはこの端末だけが持つ)
	private void SignUp( UserData _data, Action<ReturnData> _callBack )
	{
		NCMBUser user = new NCMBUser();
		SetProfile( user, _data );
		// New accounts start with all three battle columns at 0.
		for( int i = 0; i < BATTLE_COLUMN.Length; i++ )
		{
			user[BATTLE_COLUMN[i]] = 0;
		}
		// The password is a random GUID in "N" format (32 hex digits with no hyphens); PlayerPrefs
		// keeps it for LogIn.
		string password = Guid.NewGuid().ToString( "N" );
		user.Password = password;
		user.SignUpAsync( ( NCMBException _error ) =>
		{
			if( _error != null )
			{
				Failed( _callBack, _error );
				return;
			}
			PlayerPrefs.SetString( PREF_LOGIN_NAME, user.UserName );
			PlayerPrefs.SetString( PREF_LOGIN_PASSWORD, password );
			SetSignUp();
			SetServerTime( user );
			myData = ToUserData( user );
			Finish( _callBack, RESULT.SUCCESS );
		} );
	}

	//========================================================================//
	//
	//!@brief 対戦結果を自分の戦績に足して、自分のデータを取り直す
	//
	//========================================================================//
	public void CallBattleResult( BATTLE_RESULT _result, Action<ReturnData> _callBack )
	{
		accessFlg = true;
		LogIn( _callBack, () =>
		{
			NCMBUser user = NCMBUser.CurrentUser;
			// Increment marks the result's column to be raised by one when the save runs.
			user.Increment( BATTLE_COLUMN[(int)_result] );
			user.SaveAsync( ( NCMBException _saveError ) =>
			{
				if( _saveError != null )
				{
					Failed( _callBack, _saveError );
					return;
				}
				SetServerTime( user );
				// The fetch follows the save so that myData holds the totals the server now has.
				user.FetchAsync( ( NCMBException _fetchError ) =>
				{
					if( _fetchError != null )
					{
						Failed( _callBack, _fetchError );
						return;
					}
					myData = ToUserData( user );
					Finish( _callBack, RESULT.SUCCESS );
				} );
			} );
		} );
	}

	//========================================================================//
	//
	//!@brief 自分以外のユーザーから対戦相手をランダムに選ぶ(いなければ失敗)
	//
	//========================================================================//
	public void CallFindRival( Action<ReturnData> _callBack )
	{
		accessFlg = true;
		NCMBQuery<NCMBUser> query = NCMBUser.GetQuery();
		// Only other users are counted and picked from.
		query.WhereNotEqualTo( "objectId", GetUserId() );
		query.CountAsync( ( int _count, NCMBException _countError ) =>
		{
			if( _countError != null )
			{
				Failed( _callBack, _countError );
				return;
			}
			if( _count == 0 )
			{
				Finish( _callBack, RESULT.FAILED );
				return;
			}
			// Random.Range with ints excludes the top, so Skip runs from 0 to _count - 1 and any
			// other user can be picked. Example: 5 others give a Skip of 0 to 4.
			query.Skip = UnityEngine.Random.Range( 0, _count );
			query.Limit = 1;
			query.FindAsync( ( List<NCMBUser> _list, NCMBException _findError ) =>
			{
				if( _findError != null )
				{
					Failed( _callBack, _findError );
					return;
				}
				// An empty result, e.g. when users are removed between the count and the find, is
				// reported as FAILED.
				if( _list.Count == 0 )
				{
					Finish( _callBack, RESULT.FAILED );
					return;
				}
				rivalData = ToUserData( _list[0] );
				Finish( _callBack, RESULT.SUCCESS );
			} );
		} );
	}

	//========================================================================//
	//
	//!@brief ランキングを取得する(勝ち数の多い順に_num人まで、dailyUserに入る)
	//
	//========================================================================//
	public void CallDailyRanking( int _num, Action<ReturnData> _callBack )
	{
		accessFlg = true;
		NCMBQuery<NCMBUser> query = NCMBUser.GetQuery();
		query.OrderByDescending( BATTLE_COLUMN[(int)BATTLE_RESULT.WIN] );
		query.Limit = _num;
		query.FindAsync( ( List<NCMBUser> _list, NCMBException _error ) =>
		{
			if( _error != null )
			{
				Failed( _callBack, _error );
				return;
			}
			// dailyUser gets as many entries as the server returns, which can be fewer than _num.
			dailyUser = new UserData[_list.Count];
			for( int i = 0; i < _list.Count; i++ )
			{
				dailyUser[i] = ToUserData( _list[i] );
			}
			Finish( _callBack, RESULT.SUCCESS );
		} );
	}

	//	ログインしていなければ、この端末のアカウントでログインしてから次へ
	private void LogIn( Action<ReturnData> _callBack, Action _next )
	{
		// With a user already logged in, _next runs at once without a network call.
		if( NCMBUser.CurrentUser != null )
		{
			_next();
			return;
		}

		// The credentials come from PlayerPrefs; a login error ends the chain through Failed.
		NCMBUser.LogInAsync( PlayerPrefs.GetString( PREF_LOGIN_NAME, string.Empty ), PlayerPrefs.GetString( PREF_LOGIN_PASSWORD, string.Empty ), ( NCMBException _error ) =>
		{
			if( _error != null )
			{
				Failed( _callBack, _error );
				return;
			}
			_next();
		} );
	}

	//	通信終了(次の通信を呼べるように、フラグを戻してから結果を渡す)
	private void Finish( Action<ReturnData> _callBack, RESULT _result )
	{
		accessFlg = false;
		// A null callback is allowed; only the flag is reset then.
		if( _callBack != null )
		{
			_callBack( new ReturnData( _result ) );
		}
	}

	private void Failed( Action<ReturnData> _callBack, NCMBException _error )
	{
		// Errors reach the caller only as FAILED.
		Finish( _callBack, RESULT.FAILED );
	}

	private void SetSignUp()
	{
		// Marks the profile as registered and writes PlayerPrefs to disk at once.
		PlayerPrefs.SetInt( DEFINE_SIGN_UP, 1 );
		PlayerPrefs.Save();
	}

	private void SetServerTime( NCMBObject _obj )
	{
		// Without an update date the previous server time is kept.
		if( !_obj.UpdateDate.HasValue )
		{
			return;
		}
		serverTime = _obj.UpdateDate.Value;
		serverTimeStamp = Time.realtimeSinceStartup;
		isServerTime = true;
	}

	//	プロフィールの列を設定(戦績は変えない)
	private static void SetProfile( NCMBUser _user, UserData _data )
	{
		// Setting UserName here changes the account name on the next save.
		_user.UserName = _data.userName;
		_user["gender"] = _data.gender;
		_user["age"] = _data.age;
		_user["subject"] = _data.subject;
		_user["club"] = _data.club;
		_user["address"] = _data.address;
		_user["kindPen"] = _data.kindPen;
		_user["color"] = _data.color;
		_user["tactics"] = _data.tactics;
		_user["achieve1"] = _data.achieve1;
		_user["achieve2"] = _data.achieve2;
		_user["achieveLink"] = _data.achieveLink;
	}

	private static UserData ToUserData( NCMBUser _user )
	{
		UserData data = new UserData();
		// A null id or name becomes an empty string, matching UserData's defaults.
		data.userId = _user.ObjectId ?? string.Empty;
		data.userName = _user.UserName ?? string.Empty;
		data.gender = GetInt( _user, "gender" );
		data.age = GetInt( _user, "age" );
		data.subject = GetInt( _user, "subject" );
		data.club = GetInt( _user, "club" );
		data.address = GetInt( _user, "address" );
		data.kindPen = GetInt( _user, "kindPen" );
		data.color = GetInt( _user, "color" );
		data.battleWin = GetInt( _user, BATTLE_COLUMN[(int)BATTLE_RESULT.WIN] );
		data.battleLose = GetInt( _user, BATTLE_COLUMN[(int)BATTLE_RESULT.LOSE] );
		data.battleDraw = GetInt( _user, BATTLE_COLUMN[(int)BATTLE_RESULT.DRAW] );
		data.tactics = GetInt( _user, "tactics" );
		data.achieve1 = GetInt( _user, "achieve1" );
		data.achieve2 = GetInt( _user, "achieve2" );
		data.achieveLink = GetInt( _user, "achieveLink" );
		return data;
	}

	//	数の列(なければ0)
	private static int GetInt( NCMBObject _obj, string _key )
	{
		// Missing or null columns read as 0; other values go through Convert.ToInt32, so a boxed
		// long or double from the server becomes an int.
		if( !_obj.ContainsKey( _key ) || _obj[_key] == null )
		{
			return 0;
		}
		return Convert.ToInt32( _obj[_key] );
	}
}
