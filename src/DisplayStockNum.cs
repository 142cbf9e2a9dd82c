using UnityEngine;

/// <summary>
/// チャレンジの残り球数表示
/// </summary>
public class DisplayStockNum : MonoBehaviour
{
	[SerializeField, Header("残り球数")]
	private NumberSpriteManager stockNumText;

	/// <summary>
	/// 球数設定
	/// </summary>
	/// <param name="_stockNum">総球数</param>
	/// <param name="_hide">表示しない(制限時間制、球数未設定)</param>
	public void SetStockNum(int _stockNum, bool _hide)
	{
		gameObject.SetActive(!_hide);
		UpdateStockNum(_stockNum);
	}

	/// <summary>
	/// 残り球数更新
	/// </summary>
	public void UpdateStockNum(int _stockNum)
	{
		stockNumText.SetNumber(Mathf.Max(_stockNum, 0).ToString(), -1.0f, -1.0f, NumberSpriteManager.FONT_TYPE.MAX);
	}
}
