/*
 * Holds inspector references for a two-player score board: point digit sprites and the front and
 * back players' set images.
 */
using UnityEngine;

public class ScoreBoardMulti : MonoBehaviourExtension 
{	
	[SerializeField, Header("ポイント")]
	private ScoreSprite[] arrayPointSprite;
	
	[SerializeField, Header("手前プレイヤーセット画像")]
	private tk2dSprite[] arrayFrontPlaterSetSprite;
	[SerializeField, Header("奥プレイヤーセット画像")]
	private tk2dSprite[] arrayBackPlayerSetSprite;
		
	public void ShowSetEffect(int _racket_no)
	{		
	}

	public void Refresh()
	{		
	}
}
