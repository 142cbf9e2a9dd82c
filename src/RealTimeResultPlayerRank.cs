/*
 * Shows one player's row on the result ranking: rank sprite, crown, player info, score, and exit
 * and rematch markers. Init sets the row up once from its rank and player data. Exit, Rematch and
 * Cancel keep the two public flags in step with the visible markers, and PlayerNo lets the manager
 * find the row by player.
 */
using UnityEngine;

public class RealTimeResultPlayerRank : MonoBehaviour {

	// 順位
	[SerializeField, Header("順位")]private tk2dSpriteController rank;

	// 王冠
	[SerializeField, Header("王冠")]private GameObject crown;

	// プレイヤー情報
	[SerializeField, Header("プレイヤー情報")]private UserDataFrame UserDataFrame;

	// スコア
	[SerializeField, Header("スコア")]private NumberSpriteManager score;

	// 退出表示
	[SerializeField, Header("退出表示")]private tk2dSlicedSprite exitObj;

	// 再戦表示
	[SerializeField, Header("再戦表示")]private GameObject rematchObj;

	// プレイヤー番号
	private int playerNo;

	// 退出判定
	public bool endFlg;

	// リマッチ判定
	public bool rematchFlg;

	// ユーザー名 高さ
	private float heightHalf = 52.5f;

	public int PlayerNo{
		get { return playerNo;}
	}

	public void Init(int _rank, int _playerNo, string _achieve, string _name, int _ballNo, int _score) {
		playerNo = _playerNo;
		// Replaces every "0" in the sprite name with the rank, so rank 2 turns each 0 into 2,
		// while rank 0 leaves the name unchanged.
		rank.TextureName = rank.TextureName.Replace ("0", "" + _rank);
		UserDataFrame.SetData (_achieve, _name, _ballNo);
        UserDataFrame.SetPlayerColor(_playerNo);
		exitObj.color += ColorPalet.gray;
		// Only the top rank gets the crown and keeps full size; other ranks are scaled to 0.7 and
		// use a smaller score scale (0.46 rather than 0.53).
		if (_rank != 0) {
			rank.SetScale (0.7f);
		} else {
			crown.SetActive (true);
		}
		// Shifts the rank sprite left by half its width, which is read after any scaling.
		rank.transform.AddLocalPositionX (-rank.Size.x * 0.5f);
		score.SetNumber (_score.ToString(), _rank == 0 ? 0.53f : 0.46f, -1f, NumberSpriteManager.FONT_TYPE.MAX);
	}

	public float GetHeightHalf(int _rank = 0)
	{
		if (_rank == 0) {
			return heightHalf;
		} else {
			// Rows other than the top one report 0.825 of 52.5, about 43.3.
			return heightHalf * 0.825f;
		}
	}

	/// <summary>
	/// 退出
	/// </summary>
	public void Exit() {
		// Leaving clears any rematch state and shows the exit marker in place of the rematch
		// marker.
		endFlg = true;
		rematchFlg = false;
		exitObj.gameObject.SetActive (true);
		rematchObj.SetActive (false);
	}
	/// <summary>
	/// 再戦
	/// </summary>
	public void Rematch() {
		rematchFlg = true;
		endFlg = false;
		rematchObj.SetActive (true);
	}
	/// <summary>
	/// 再戦解除
	/// </summary>
	public void Cancel() {
		rematchFlg = false;
		endFlg = false;
		rematchObj.SetActive (false);
	}
}
