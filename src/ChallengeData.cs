/// <summary>
/// チャレンジモードの定数
/// </summary>
public class ChallengeData
{
	//	プレイの制限
	public enum PlayType
	{
		LIMIT_STOCK,	//	球数制
		LIMIT_TIME,		//	制限時間制
	}

	//	クリア条件
	public enum ClearType
	{
		TARGET_DROP,	//	ターゲットを落とす
		TARGET_FALL,	//	ターゲットを倒す
		CONTACT_CHECK,	//	指定の場所に当てる
		SPLIT,			//	スプリットを取る
	}

	//	1エリアのステージ数
	public const int STAGE_ONESET_NUM = 10;

	//	次のエリアの開放に必要なクリア数
	public const int STAGE_UNLOCK_NEED = 7;
}
