/*
 * Holds the scene references for a racket-and-ball challenge: the ball, racket array, desk
 * colliders, effect root and text meshes. It hands them out through properties and getters. Its
 * own logic is limited to adjusting limitTime and placing a title beside a text field in
 * SetCustomText.
 */
using UnityEngine;

/// <summary>
/// プレイヤーマネージャー
/// </summary>
public class ChallengePlayerManager : SingletonCustom<ChallengePlayerManager> {
	// ボール
	[SerializeField]
	[Header("ボール")]
	private ChallengeBall ball;
	
	// プレイヤー１
	public ChallengeRacket[] arrayRacket;
	/// <summary>
	/// This index 0 matches the default argument of GetRacket.
	/// </summary>
	private readonly int MAIN_PLAYER_RACKET_NO = 0;

	// 視点
	public Camera cameraTarget;

	// サーブをレシーブできなかった回数
	private int serveMissCnt;			// カウント
	private int stockNum;           // 総ストック数

	// サーブ準備
	private float limitTime;		// プレイ時間
	 
	// サーブを打つまでのインターバルs
	private float ballSetInterval;
	private bool isBallSet;

	// ストック数表示
	[SerializeField]
	[Header("ストック数表示")]
	private DisplayStockNum displayStockNum;

	[SerializeField]
	[Header("エフェクト生成ルート")]
	private Transform rootEffect;

	// テキスト群
	[SerializeField]
	[Header("残り時間文字")]
	private TextMesh limitTimeText;
	[SerializeField]
	[Header("残り時間")]
	private TextMesh limitTimeValueText;
	[SerializeField]
	[Header("ラリー文字")]
	private TextMesh rallyText;
	[SerializeField]
	[Header("ラリー回数")]
	private TextMesh rallynumText;
    // ピン帯系チャレンジ用
    [SerializeField]
    [Header("汎用文字タイトル")]
    private TextMesh customTitleText;
    [SerializeField]
    [Header("汎用文字")]
	private TextMesh customText;

	// 机
	[SerializeField]
	[Header("机")]
	private BoxCollider[] deskColliderList;
	private readonly int DESK_GRAFFITI_MAX = 18;

	// ボール投入インターバル
	private float BALL_SET_INTERVAL = 0.5f;

	// デフォルト
	private readonly Vector3 POS_DEFAULT = new Vector3(0.0f, 8.2f, -3.7f);

	// 現在サーブを打つプレイヤー
	public int ServeRacketNo { get; set; }

	// エフェクト生成ルート
	public Transform RootEffect { get { return rootEffect; } }

	// 机の当たり判定(全部を返すと全体のサイズが分かる)
	public BoxCollider[] DeskColliderList { get { return deskColliderList; } }
	// 机の座標
	public Vector3 WorldPosDesk { get { return deskColliderList[0].transform.position; } }

	// 初期化
	public void Init() {
	}

	// サーブ最初の配置
	public void SetServeStandby(bool _retry = false) {
	}

	// レシーブ成功
	public void OnReceive(int _racket_no) {
	}

	// 更新
	public void Update() {
	}
	
	//////////
	// prop //
	//////////

	// ボール用全般取得
	public ChallengeBall GetBall() {
		return ball;
	}

	// 残り時間
	public float GetLimitTime() {
		return limitTime;
	}
	// 残り時間をセットで減算
	public void AddLimitTime(float _addTime) {
		// A negative argument subtracts; for example, limitTime 30 with -5 gives 25, and nothing
		// keeps it from going below zero.
		limitTime += _addTime;
	}

	// 汎用文字
	public void SetCustomText(string _title, string _text, string _maxText) {
		// 最大文字を決めて、その座標から左揃えにする
		customText.text = _maxText;

		customTitleText.text = _title;
		// customText first holds _maxText so its renderer width is that of the widest text, and
		// the title is placed left of it by that width plus 15 units; for example, x = 100 and
		// width 40 put the title at x = 45. The real text is set only afterward.
		customTitleText.transform.SetPositionX(customText.transform.position.x - customText.GetComponent<Renderer>().bounds.size.x - 15.0f);

		customText.text = _text;
	}
	// 汎用文字のセットのみ
	public void SetCustomText(string _text) {
		customText.text = _text;
	}

	// ストック数
	public int GetStockNum() {
		return stockNum;
	}

	// ラケット
	public ChallengeRacket GetRacket(int _player = 0) {
		// The index is not checked, so _player must lie within arrayRacket.
		return arrayRacket[_player];
	}
}
