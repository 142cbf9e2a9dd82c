/*
 * Holds fixed game data: enums for throw types, CPU strength and tactics, ball rarity and looks.
 * It also holds a generated table of ball stats, player colours and numeric limits. The ball data
 * is built once by a static initializer and read through GetBallData by number.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームの固定データ
/// </summary>
public class GameDataParams
{
	//	投げ方
	public enum ThrowType
	{
		LEFT_B,		//	左大カーブ
		LEFT_S,		//	左小カーブ
		STRAIGHT,	//	ストレート
		RIGHT_S,	//	右小カーブ
		RIGHT_B,	//	右大カーブ
		MAX
	}

	//	CPUの強さ
	public enum AiStrength
	{
		NOOB,
		WEAK,
		COMMON,
		STRONG,
		VERY_STRONG,
	}

	//	CPUの戦術
	public enum AiTacticsType
	{
		BALANCE,
		OFFENSIVE,
		PRUDENCE,
		TECHNIC,
	}

	//	レア度
	public enum Rarity
	{
		NORMAL,
		RARE,
		SUPER_RARE,
	}

	//	転がる時のエフェクト(EffectNameListの番号)
	public enum RollEffectType
	{
		NONE,
	}

	//	ボールの形(BallListManager.meshListの番号)
	public enum BallType
	{
		NORMAL,
	}

	//	机の種類
	public enum DeskType
	{
		NORMAL,
	}

	//	ボールの軌跡の色
	public enum BallTrailColorType
	{
		NORMAL,
	}

	//	ボールデータ
	public class BallData
	{
		public int pound;							//	重さ(ポンド)
		public BallType ballType;					//	形
		public float mainScale = 1.0f;				//	大きさ
		public RollEffectType effectType;			//	転がる時のエフェクト
		public Vector3 eulerAngles;					//	表示の向き
		public int[] throwTypeParam;				//	投げ方ごとの性能(0:使えない 1～5)
		public Vector3 buttonSize = Vector3.one;	//	ボタン上の大きさ
		public Vector3 buttonOffset;				//	ボタン上の位置
		public Vector3 selectScale = Vector3.one;	//	選択画面の大きさ
		public Vector3 selectOffset;				//	選択画面の位置
		public Rarity rarity;						//	レア度

		public int[] GetThrowTypeParam()
		{
			return throwTypeParam;
		}
	}

	//	ボールの数
	private const int BALL_NUM = 57;
	/// <summary>
	/// Filled on first use of the class. GetBallData indexes it directly, so ball numbers must be 0
	/// to 56.
	/// </summary>
	private static readonly BallData[] BALL_DATA = CreateBallData();

	//	0～3は最初から使える、以降はガチャ(レア度は番号順に上がる)
	private static BallData[] CreateBallData()
	{
		BallData[] list = new BallData[BALL_NUM];
		for( int i = 0; i < BALL_NUM; ++i )
		{
			// Numbers 0-29 are NORMAL, 30-46 are RARE and 47-56 are SUPER_RARE. The rarity value
			// is added to every throw rating.
			Rarity rarity = i < 30 ? Rarity.NORMAL : ( i < 47 ? Rarity.RARE : Rarity.SUPER_RARE );
			int bonus = (int)rarity;
			list[i] = new BallData();
			// Weight cycles through 8 to 16 pounds: ball 0 weighs 8, and ball 35 weighs 16.
			list[i].pound = 8 + i % 9;
			list[i].rarity = rarity;
			// For example, ball 0 gives {1,3,2,4,0}, so its right big curve is unusable. Ball 50
			// (bonus 2) gives {5,3,4,4,4}, with every value capped at 5.
			list[i].throwTypeParam = new int[]
			{
				Mathf.Min( 5, ( i + 1 ) % 4 + bonus ),
				Mathf.Min( 5, ( i + 2 ) % 4 + 1 + bonus ),
				Mathf.Min( 5, 2 + i % 2 + bonus ),
				Mathf.Min( 5, ( i + 3 ) % 4 + 1 + bonus ),
				Mathf.Min( 5, i % 4 + bonus ),
			};
		}
		return list;
	}

	public static int GetBallNum()
	{
		return BALL_NUM;
	}

	public static BallData GetBallData( int _no )
	{
		return BALL_DATA[_no];
	}

	//	転がる時のエフェクト名(Resources/Effect/BallEffect/)
	public static readonly string[] EffectNameList = { "" };

	//	プレイヤーの色(最後はCPU)
	public static readonly Color[] PlayerColor =
	{
		new Color( 0.9f, 0.2f, 0.2f ),
		new Color( 0.2f, 0.4f, 0.9f ),
		new Color( 0.2f, 0.75f, 0.3f ),
		new Color( 0.95f, 0.75f, 0.1f ),
		new Color( 0.5f, 0.5f, 0.5f ),
	};

	//	BGMの音量
	public const float BGM_VOLUME = 0.5f;

	//	フレーム数の設定値
	private static readonly int[] PLAY_FRAME_NUM = { 3, 5, 10 };

	public static int GetPlayFrameNum( int _index )
	{
		// Index 0, 1 or 2 gives 3, 5 or 10 frames.
		return PLAY_FRAME_NUM[_index];
	}

	//	ホール数(ゴルフの名残)
	public const int MAX_HOLE_NUM = 18;

	//	所持ポイントの上限
	public const int MAX_HAVE_POINT = 99999;

	//	動画広告で貰えるポイント
	public const int VIDEO_AD_POINT = 100;

	//	レイヤー名からレイヤーマスク
	public static int ConvertLayerMask( string _layerName )
	{
		// For example, a layer at index 8 gives mask 256.
		return 1 << LayerMask.NameToLayer( _layerName );
	}

	//	ガチャ以外で開放するボール(番号, 必要数)と説明
	public static readonly Dictionary<int, int> BALL_UNLOCK_NEED_NUM = new Dictionary<int, int>();
	public static readonly Dictionary<int, string> BALL_UNLOCK_DESC = new Dictionary<int, string>();

	//	レーン開放戦のCPUの強さ(ステージ番号順)
	public static readonly AiStrength[] stageOpneBattleAiStrength =
	{
		AiStrength.NOOB, AiStrength.WEAK, AiStrength.WEAK, AiStrength.COMMON, AiStrength.COMMON, AiStrength.COMMON,
		AiStrength.STRONG, AiStrength.STRONG, AiStrength.STRONG, AiStrength.VERY_STRONG, AiStrength.VERY_STRONG,
	};
}
