/*
 * Holds one stage's settings on its prefab, filled in the inspector. The getters only return them:
 * BGM, name text, thumbnail, name sprite, the CPU ball number for the lane-open match, three
 * optional materials (null when unset) and the assist mark colour, which defaults to white.
 */
using UnityEngine;

/// <summary>
/// ステージ(レーン)のデータ: ステージのプレハブに付く
/// </summary>
public class StageData : MonoBehaviour
{
	[SerializeField, Header("BGM")]
	private AudioManager.BGM_INDEX bgm;
	[SerializeField, Header("名前")]
	private string nameText;
	[SerializeField, Header("サムネイル画像")]
	private Sprite thumbnail;
	[SerializeField, Header("名前画像")]
	private Sprite nameSprite;
	[SerializeField, Header("開放戦のCPUのボール番号")]
	private int laneOpenBallCpuBallNo;
	[SerializeField, Header("机のマテリアル(なしならそのまま)")]
	private Material deskMaterial;
	[SerializeField, Header("レーンのマテリアル(なしならそのまま)")]
	private Material laneMaterial;
	[SerializeField, Header("ピンのマテリアル(なしならそのまま)")]
	private Material pinMaterial;
	[SerializeField, Header("アシストマークの色")]
	private Color assistMarkColor = Color.white;

	public AudioManager.BGM_INDEX GetBgm()
	{
		return bgm;
	}

	public string GetNameText()
	{
		return nameText;
	}

	public int GetLaneOpenBallCpuBallNo()
	{
		return laneOpenBallCpuBallNo;
	}

	public Sprite GetThumbnail()
	{
		return thumbnail;
	}

	/// <summary>
	/// Returns the name sprite; the name string comes from GetNameText.
	/// </summary>
	public Sprite GetName()
	{
		return nameSprite;
	}

	public Material GetDeskMaterial()
	{
		return deskMaterial;
	}

	public Material GetLaneMaterial()
	{
		return laneMaterial;
	}

	public Material GetPinMaterial()
	{
		return pinMaterial;
	}

	public Color GetAssistMarkColor()
	{
		return assistMarkColor;
	}
}
