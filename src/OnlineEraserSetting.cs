/// <summary>
/// 通信対戦で選べるボールの表(ボール番号順)。OnlineSelectはこの数を超える枠を出さない
/// </summary>
public static class OnlineEraserSetting
{
	/// <summary>
	/// Built once at class load: entry i holds i, with as many entries as GetBallNum returns.
	/// </summary>
	public static readonly int[] EraserTable = CreateTable();

	private static int[] CreateTable()
	{
		int[] table = new int[GameDataParams.GetBallNum()];
		for( int i = 0; i < table.Length; i++ )
		{
			table[i] = i;
		}
		return table;
	}
}
