/*
 * Fills one slot of the selection page. SetRacket records a ball id, replaces the slot's model
 * with a fresh one and shows a mark for how many extra colours that ball has unlocked;
 * OnlineSelect reads the id back through index or GetIndex.
 */
using UnityEngine;

public class OnlineSelectList : MonoBehaviour
{
	public int index;
	GameObject selectRacketObj;
	[SerializeField]
	BallListManager racketListManager;

	[SerializeField]
	GameObject colorIcon;
	
	public void SetRacket( int _index )
	{
		index = _index;

		// Ids at or past the ball count are still stored, but they leave the old model and icon in
		// place.
		if ( GameDataParams.GetBallNum() <= _index )
			return;

		CreateSelectRacket( index );

		int num = GameSaveData.GetUnlockRacketOtherColorNum( _index );
		if ( num >= 1 )
		{
			if ( num == 1 )
			{
				colorIcon.GetComponent<tk2dSprite>( ).SetSprite( "other_color_mark" );
			}
			else if ( num == 2 )
			{
				colorIcon.GetComponent<tk2dSprite>( ).SetSprite( "other_color_mark_2" );
			}
			colorIcon.SetActive( true );
		}
		else
		{
			colorIcon.SetActive( false );
		}
	}

	public int GetIndex( )
	{
		return index;
	}

	// 選択したラケットを生成
	private void CreateSelectRacket( int _no )
	{
		// The old model is destroyed first, so a slot never holds more than one.
		if( selectRacketObj != null)
		{
			Destroy( selectRacketObj );
		}

		selectRacketObj = racketListManager.InstantiateObj<GameObject>(_no, this.gameObject.transform.position, Quaternion.identity, null );
		selectRacketObj.transform.parent = this.gameObject.transform;
		selectRacketObj.transform.localScale = GameDataParams.GetBallData( _no ).buttonSize * 0.8f;
		selectRacketObj.transform.localPosition = GameDataParams.GetBallData( _no ).buttonOffset * 0.8f;
		selectRacketObj.transform.SetLocalPositionZ( -50.0f );
		selectRacketObj.transform.eulerAngles = GameDataParams.GetBallData( _no ).eulerAngles;
		selectRacketObj.GetComponent<BallScript>( ).Collider.enabled = false;
	}
}
