/*
 * Profile card: the Set methods only store values in fields, and nothing reaches the screen until
 * Commit, which turns each index into text from the OnlineUserData lists and builds the chosen
 * ball model under ballAnchor. Scene_Online fills every field and then calls Commit whenever the
 * player edits the profile.
 */
using UnityEngine;

/// <summary>
/// 通信対戦のプロフィールカード(自分・対戦相手)。Set系で値を入れ、Commitで表示に反映する
/// </summary>
public class OnlineUser : MonoBehaviour
{
	[Header("枠")]
	public GameObject frame;

	[SerializeField, Header("称号")]
	private TextMesh achieveText;
	[SerializeField, Header("名前")]
	private TextMesh nameText;
	[SerializeField, Header("性別")]
	private TextMesh genderText;
	[SerializeField, Header("年齢")]
	private TextMesh ageText;
	[SerializeField, Header("得意教科")]
	private TextMesh subjectText;
	[SerializeField, Header("部活")]
	private TextMesh clubText;
	[SerializeField, Header("住所")]
	private TextMesh addressText;
	[SerializeField, Header("作戦")]
	private TextMesh tacticsText;
	[SerializeField, Header("戦績")]
	private TextMesh battleText;

	[SerializeField, Header("ボールアンカー")]
	private Transform ballAnchor;
	[SerializeField, Header("ボールリスト")]
	private BallListManager ballListManager;

	private int achieve1;
	private int achieve2;
	private int achieveLink;
	private string userName = string.Empty;
	private int gender;
	private int age;
	private int subject;
	private int club;
	private int address;
	private int tactics;
	private int win;
	private int lose;
	private int draw;
	private int ballNo;

	//	表示中のボール
	private GameObject ballObj;
	/// <summary>
	/// -1 matches no ball number, so the first Commit with a valid ballNo always builds a model.
	/// </summary>
	private int showBallNo = -1;

	public void SetBallAnchorLocalPosX( float _x )
	{
		ballAnchor.SetLocalPositionX( _x );
	}

	public void SetAchieve( int _achieve1, int _achieve2, int _link )
	{
		achieve1 = _achieve1;
		achieve2 = _achieve2;
		achieveLink = _link;
	}

	public void SetName( string _name )
	{
		userName = _name;
	}

	public void SetGender( int _gender )
	{
		gender = _gender;
	}

	public void SetAge( int _age )
	{
		age = _age;
	}

	public void SetSubject( int _subject )
	{
		subject = _subject;
	}

	public void SetClub( int _club )
	{
		club = _club;
	}

	public void SetAddrress( int _address )
	{
		address = _address;
	}

	public void SetTactics( int _tactics )
	{
		tactics = _tactics;
	}

	public void SetBattle( int _win, int _lose, int _draw )
	{
		win = _win;
		lose = _lose;
		draw = _draw;
	}

	/// <summary>
	/// ボール(色はボールにないので番号だけ使う)
	/// </summary>
	public void SetClubPen( int _ballNo, int _color )
	{
		ballNo = _ballNo;
	}

	/// <summary>
	/// 入れた値を表示する。表にない番号(他の端末のデータ)は空欄
	/// </summary>
	public void Commit()
	{
		// The achievement line is first title, link word and second title joined; any index
		// outside its list adds nothing.
		achieveText.text = GetAchieve( achieve1 ) + GetText( OnlineUserData.AchiveLinkList, achieveLink ) + GetAchieve( achieve2 );
		nameText.text = userName;
		genderText.text = GetText( OnlineUserData.GenderList, gender );
		// Age is shown as stored with 歳 appended, e.g. 17 gives 17歳.
		ageText.text = age + "歳";
		subjectText.text = GetText( OnlineUserData.SubjectList, subject );
		clubText.text = GetText( OnlineUserData.ClubList, club );
		addressText.text = GetText( OnlineUserData.AddressList, address );
		tacticsText.text = GetText( OnlineUserData.TacticsList, tactics );
		battleText.text = win + "勝 " + lose + "敗 " + draw + "分";

		CreateBall();
	}

	private string GetText( string[] _list, int _index )
	{
		// Both ends are checked, so -1 or a value past the list yields an empty string rather than
		// throwing.
		return ( 0 <= _index && _index < _list.Length ) ? _list[_index] : string.Empty;
	}

	private string GetAchieve( int _index )
	{
		// AchiveList is two-dimensional; GetLength(0) counts its rows and column 0 holds the text
		// shown.
		return ( 0 <= _index && _index < OnlineUserData.AchiveList.GetLength( 0 ) ) ? OnlineUserData.AchiveList[_index, 0] : string.Empty;
	}

	//	ボールの模型を作る(OnlineSelectListと同じ置き方)
	private void CreateBall()
	{
		// Skips rebuilding when the same ball is already shown, and leaves the previous model in
		// place when ballNo is outside the ball table.
		if( ballNo == showBallNo || ballNo < 0 || GameDataParams.GetBallNum() <= ballNo )
		{
			return;
		}
		if( ballObj != null )
		{
			Destroy( ballObj );
		}
		// Recorded before creating, so the next Commit with the same number returns early.
		showBallNo = ballNo;

		ballObj = ballListManager.InstantiateObj<GameObject>( ballNo, ballAnchor.position, Quaternion.identity, null );
		// Parented after creation so the localScale and localPosition taken from the ball data are
		// relative to the anchor.
		ballObj.transform.parent = ballAnchor;
		ballObj.transform.localScale = GameDataParams.GetBallData( ballNo ).buttonSize;
		ballObj.transform.localPosition = GameDataParams.GetBallData( ballNo ).buttonOffset;
		ballObj.transform.eulerAngles = GameDataParams.GetBallData( ballNo ).eulerAngles;
		ballObj.GetComponent<BallScript>().Collider.enabled = false;
	}
}
