/*
 * Displays one lane button. SetData fills the thumbnail and name from StageListManager for real
 * lanes and leaves the random button's sprites as set in the scene. The lock state lives only in
 * lockObj's active flag, which SetLock writes and IsLock reads.
 */
using UnityEngine;

public class StageSelectButton : MonoBehaviour {

	[SerializeField]
	[Header("サムネ")]
	private SpriteRenderer thumbnailSprite;			//	サムネ
	[SerializeField]
	[Header("名前")]
	private SpriteRenderer nameSprite;				//	名前
	[SerializeField]
	[Header("ロック表示")]
	private GameObject lockObj;				//	ロック表示
	
	//========================================================================//
	//	データセット
	//		_no	番号
	//========================================================================//
	public void SetData( int _no )
	{
		//	ランダムボタンだったら処理しない
		if( _no >= SingletonCustom<StageListManager>.Instance.GetStageNum() )
		{
			// An index at or above the stage count is the random button, which has no stage data
			// to read.
			return;
		}

		thumbnailSprite.sprite = SingletonCustom<StageListManager>.Instance.GetStageData( _no ).GetThumbnail();
		nameSprite.sprite = SingletonCustom<StageListManager>.Instance.GetStageData( _no ).GetName();
	}

	//========================================================================//
	//	ロック設定
	//		_lock	ロックフラグ
	//========================================================================//
	public void SetLock( bool _lock )
	{
		lockObj.SetActive( _lock );
	}

	//========================================================================//
	//	ロック取得
	//========================================================================//
	public bool IsLock()
	{
		// activeSelf ignores parents, so a button with its lock object switched on still reads as
		// locked while a parent is inactive.
		return lockObj.activeSelf;
	}
}
