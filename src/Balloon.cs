/*
 * Shows a timed speech balloon for one player. Show picks a random line for the given Scene,
 * widens the sliced sprite to fit it, and passes the index to BalloonMove, which pops the balloon
 * in, holds it, then shrinks and hides it through nested WaitAfterExec timers. The three
 * serialized arrays are read in parallel by the same index, and Init collapses every balloon.
 */
using UnityEngine;
using System;

public class Balloon : MonoBehaviourExtension
{
	[SerializeField , Header("吹き出しルートオブジェクト")]
	private Transform [] arrayRootBalloon;
	[SerializeField , Header("吹き出し画像")]
	private tk2dSlicedSprite [] arraySpBalloon;
	[SerializeField , Header("吹き出しテキスト")]
	private TextMesh [] arrayText;

	public enum Scene
	{
		POINT_GET = 0,			// ポイント主得点成功時
		POINT_LOSS ,			// ポイント主得点失敗時
		MISS_RECEIVE ,			// ミス貰ったとき
		WIN ,					// 勝利のよぜりふ
		LOSE					// 敗北時のよぜりふ
	};

	public enum Type
	{
		FRONT_PLAYER = 0 ,		// 手前側のやつ
		BACK_PLAYER_SINGLE ,	// シングルプレイ時
		BACK_PLAYER_MULTI		// マルチプレイ時
	};

	private readonly float TEXT_BASE_SIZE = 72f;
	private readonly float TEXT_OFFSET = 38f;

	public void Init()
	{
		for ( int i = 0 ; i < this.arrayRootBalloon.Length ; i ++ ) {
			iTween.Stop (this.arrayRootBalloon [i].gameObject);
			this.arrayRootBalloon [i].SetLocalScale (0f, 0f, 1f);
		}
	}

	public void Show( int _focus_player , Scene _scene )
	{
		// Stays empty for an unmatched scene, which leaves a balloon of the base width 72.
		string text = string.Empty;
		switch (_scene) {
			case Scene.POINT_GET:
				text = BalloonTextData.PointGet [UnityEngine.Random.Range (0, BalloonTextData.PointGet.Length)];
				break;
			case Scene.POINT_LOSS:
				text = BalloonTextData.PointLoss [UnityEngine.Random.Range (0, BalloonTextData.PointLoss.Length)];
				break;
			case Scene.WIN:
				text = BalloonTextData.Win [UnityEngine.Random.Range (0, BalloonTextData.Win.Length)];
				break;
			case Scene.LOSE:
				text = BalloonTextData.Lose [UnityEngine.Random.Range (0, BalloonTextData.Lose.Length)];
				break;
			case Scene.MISS_RECEIVE:
				text = BalloonTextData.MissReceive [UnityEngine.Random.Range (0, BalloonTextData.MissReceive.Length)];
				break;
			default:
				break;
		}

		// マルチプレイならマルチ用の後ろのやつを表示
		if ( _focus_player == 1 && GameSaveData.GetSelectGameMode () == GameSaveData.MainGameMode.MULTI ) {
			// In multiplayer, index 1 becomes index 2, so each array needs at least three entries.
			_focus_player = 2;
		}

		// Zeroing the scale before activation keeps the balloon from showing at full size for a
		// frame.
		this.arrayRootBalloon [_focus_player].SetLocalScale (0f, 0f, 1f);
		this.arrayRootBalloon [_focus_player].gameObject.SetActive (true);
		// Width grows with character count: a four-character line gives 72 + 38 × 4 = 224, and the
		// height is kept.
		this.arraySpBalloon [_focus_player].dimensions = new Vector2 (TEXT_BASE_SIZE + TEXT_OFFSET * text.Length, this.arraySpBalloon [_focus_player].dimensions.y);
		this.arrayText [_focus_player].text = text;

		BalloonMove (_focus_player);
	}


	void BalloonMove( int _idx )
	{
		this.arrayRootBalloon [_idx].SetLocalScale (0f, 0f, 1f);

		// After a random delay of 0 to 0.1 s, the balloon scales up over 0.5 s. Both inner timers
		// count from that point, so shrinking runs from 1.4 s to about 1.5 s, and at 1.51 s the
		// balloon is reset and deactivated.
		this.WaitAfterExec( UnityEngine.Random.Range(0f,0.1f) , () => {
			iTween.ScaleTo( this.arrayRootBalloon [_idx].gameObject, iTween.Hash(
				iTween.PARAM_LIST.X, 1f,
				iTween.PARAM_LIST.Y, 1f,
				iTween.PARAM_LIST.TIME, 0.5f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack) );

			this.WaitAfterExec( 1.4f , () => {
				iTween.ScaleTo( this.arrayRootBalloon [_idx].gameObject, iTween.Hash(
					iTween.PARAM_LIST.X, 0f,
					iTween.PARAM_LIST.Y, 0f,
					iTween.PARAM_LIST.TIME, 0.1f,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInQuart) );
			});

			this.WaitAfterExec( 1.51f , () => {
				iTween.Stop( this.arrayRootBalloon [_idx].gameObject );
				this.arrayRootBalloon [_idx].SetLocalScale (0f, 0f, 1f);
				this.arrayRootBalloon [_idx].gameObject.SetActive (false);
			});
		});
	}
}
