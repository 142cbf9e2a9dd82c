/// <summary>
/// ガチャで出る物の表示データ(ボール番号順)
/// </summary>
public class GachaSetting
{
	/// <summary>
	/// 結果ダイアログに出す名前と説明
	/// </summary>
	public class SETTING
	{
		public string name;
		public string comment;

		public SETTING(string name, string comment)
		{
			this.name = name;
			this.comment = comment;
		}
	}

	//	レア度の表示名(GameDataParams.Rarityの順)
	private static readonly string[] RARITY_NAME = { "ノーマル", "レア", "スーパーレア" };

	/// <summary>
	/// ボール1つに1件(添字 = ボール番号)
	/// </summary>
	public static SETTING[] EraserTable = CreateTable();

	/// <summary>
	/// Builds one entry per ball in number order, with display numbers starting at 1. For example,
	/// ball 35 is RARE and weighs 16 pounds, giving the name ボール36 and the comment レア 16ポンド.
	/// RARITY_NAME must follow the order of the Rarity enum.
	/// </summary>
	private static SETTING[] CreateTable()
	{
		SETTING[] table = new SETTING[GameDataParams.GetBallNum()];
		for (int i = 0; i < table.Length; i++)
		{
			GameDataParams.BallData data = GameDataParams.GetBallData(i);
			table[i] = new SETTING("ボール" + (i + 1), RARITY_NAME[(int)data.rarity] + " " + data.pound + "ポンド");
		}
		return table;
	}
}
