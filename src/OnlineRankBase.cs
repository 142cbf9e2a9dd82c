/*
 * Fills one ranking row: the frame takes rankColor[0] for the player's own row and rankColor[1]
 * for everyone else.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランキングの1行。順位と名前を出し、自分の行は色を変える
/// </summary>
public class OnlineRankBase : MonoBehaviour
{
	[SerializeField]
	private Image imageFrame;

	[SerializeField]
	private Text rankText;
	[SerializeField]
	private Text nameText;

	[SerializeField, Header("枠の色(0:自分 1:他の人)")]
	private Color[] rankColor = new Color[]
	{
		new Color( 1.0f, 0.9f, 0.3f ),
		Color.white,
	};

	/// <summary>
	/// ind は行の番号(0から)、rank は表示する順位(1から)
	/// </summary>
	public void SetData( int ind, int rank, string userName, bool isPlayer )
	{
		// A rank of 3 shows as 3位.
		rankText.text = rank + "位";
		nameText.text = userName;
		imageFrame.color = isPlayer ? rankColor[0] : rankColor[1];
	}
}
