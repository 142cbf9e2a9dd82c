/*
 * Fills a list of titles from OnlineUserData.AchiveList, marking the current choice and the new
 * ones, and writes the clicked row number into onlineProfileUser. Closing clears the new marks and
 * returns to the profile screen. The rows are built on the first Show and reused after that.
 */
using UnityEngine;

/// <summary>
/// 称号の選択リスト。AchiveListの行ごとにOnlineAchieveBaseを並べ、押した称号をプロフィールの
/// 前半(achieve1)か後半(achieve2)に入れてプロフィールへ戻る
/// </summary>
public class OnlineAchieveList : MonoBehaviour
{
	public enum ACHIEVE_TYPE
	{
		ACHIEVE1,
		ACHIEVE2,
	}

	[Header("編集中のプロフィール")]
	public OnlineUserData onlineProfileUser;

	[Header("枠の色(0:選択中 1:選択可 2:未開放)")]
	public Color[] ProfileColor = new Color[]
	{
		new Color( 1.0f, 0.9f, 0.3f ),
		Color.white,
		Color.gray,
	};

	[SerializeField]
	private Scene_Online sceneOnline;

	[SerializeField]
	private GameObject Frame;

	[SerializeField, Header("行の元")]
	private OnlineAchieveBase achieveBase;

	[SerializeField, Header("行を並べるアンカー")]
	private Transform listAnchor;

	[SerializeField, Header("行の間隔")]
	private float LIST_SPACE = 80.0f;

	private OnlineAchieveBase[] list;

	private ACHIEVE_TYPE achieveType;

	public void Show( ACHIEVE_TYPE _type )
	{
		achieveType = _type;

		//	最初から選べる称号を開放(初回だけ)
		OnlineUserData.DefaultOpenAchieve();

		// Rows are made on the first Show only, and later calls just refresh them. Row i sits
		// LIST_SPACE * i below the anchor, e.g. row 3 at -240 with the default of 80.
		if( list == null )
		{
			list = new OnlineAchieveBase[OnlineUserData.AchiveList.GetLength( 0 )];
			for( int i = 0; i < list.Length; i++ )
			{
				list[i] = Instantiate( achieveBase, listAnchor );
				list[i].gameObject.SetActive( true );
				list[i].transform.SetLocalPositionY( -LIST_SPACE * i );
			}
			// The template is hidden after cloning so that only the clones show.
			achieveBase.gameObject.SetActive( false );
		}

		int select = GetAchieve();
		for( int i = 0; i < list.Length; i++ )
		{
			// Each row gets the two columns of its AchiveList entry, whether it is the current
			// choice, and whether it is in newAchieveList.
			list[i].SetData( achieveType, i, OnlineUserData.AchiveList[i, 0], OnlineUserData.AchiveList[i, 1], i == select, OnlineUserData.newAchieveList.Contains( i ) );
		}

		Frame.SetActive( true );
	}

	private int GetAchieve()
	{
		return achieveType == ACHIEVE_TYPE.ACHIEVE1 ? onlineProfileUser.achieve1 : onlineProfileUser.achieve2;
	}

	/// <summary>
	/// 称号を押した(未開放の行はOnlineAchieveBaseが止める)
	/// </summary>
	public void ClickList( int _row )
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		if( achieveType == ACHIEVE_TYPE.ACHIEVE1 )
		{
			// The row index itself is stored as the title id.
			onlineProfileUser.achieve1 = _row;
		}
		else
		{
			onlineProfileUser.achieve2 = _row;
		}
		Hide();
	}

	public void ClickReturn()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );

		Hide();
	}

	//	閉じてプロフィールへ。見た称号は新着でなくなる
	private void Hide()
	{
		Frame.SetActive( false );
		// The new marks are cleared on every close, by a pick or by return.
		OnlineUserData.DeleteNewAchieve();
		sceneOnline.ToProfile( 0f );
	}
}
