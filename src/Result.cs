/*
 * Result screen with one layout root per game mode. Init hides every root and resets the point
 * button sprite. Show stops the music, activates the root matching the selected mode and
 * dispatches to that mode's setup. Update polls about once per second. A successful video ad
 * grants 100 points and resumes the stage music when sound is on.
 */
using UnityEngine;

public class Result : MonoBehaviourExtension 
{
	//モード別レイアウト
	[SerializeField, Header("モード別レイアウトルート")]
	private GameObject[] arrayRoot;

	//一人用
	[SerializeField, Header("一人用到達エリア（今回）ルート")]
	private Transform rootSingleCurrentAreaNum;
	[SerializeField, Header("一人用到達エリア（今回）スプライトルート")]
	private Transform rootSingleCurrentSpriteRoot;
	[SerializeField, Header("一人用到達エリア（今回）スプライト配列")]
	private tk2dSprite[] arraySingleCurrentSpAreaNum;
	

	[SerializeField, Header("一人用到達エリア（最高）ルート")]
	private Transform rootSingleRecordAreaNum;
	[SerializeField, Header("一人用到達エリア（最高）スプライト配列")]
	private tk2dSprite[] arraySingleRecordSpAreaNum;

	
	[SerializeField, Header("一人用獲得ポイント")]
	private TextMesh textGetPoint;

	[SerializeField, Header("結果発表タイトル")]
	private GameObject captionTitle;
	[SerializeField, Header("到達エリアキャプション")]
	private GameObject captionCurrentArea;
	[SerializeField, Header("背景画像カラークラス")]
	private SpriteColorSetter[] arrayBackSpColorSetter;
	
	[SerializeField, Header("記録更新マーク")]
	private tk2dSprite spNewRecordMark;

	//記録更新時エフェクトルート
	[SerializeField, Header("記録更新時エフェクトルート")]
	private GameObject objRecordEffectRoot;

	[SerializeField, Header("アニメーションさせるボタン")]
	private GameObject[] arrayAnimButton;

	//対戦用
	[SerializeField, Header("対戦用プレイヤー勝敗画像")]
	private tk2dSprite[] arrayPlayerResultSp;
	[SerializeField, Header("アニメーションさせるボタン")]
	private GameObject[] arrayAnimButtonMulti;

	//通信対戦
	[SerializeField, Header("勝敗表示画像")]
	private tk2dSprite[] arrayNetworkResultSp;

	[SerializeField, Header("キャラ表示位置用アンカー")]
	private GameObject charAnchor;

	[SerializeField, Header("ポイントゲットボタン")]
	private tk2dSprite pointGetButton;

	/// <summary>
	/// Accumulates frame time for the one-second poll in Update.
	/// </summary>
	float intervalTime = 0f;

	//左右の為の座標
	readonly float[] ARRAY_CURRENT_TEXT_POS_X = new []{0f, -40f, -95f};
	readonly float[] ARRAY_RECORD_TEXT_POS_X = new []{0f, -26f, -52f};

	/// <summary>
	/// Returns true as soon as any mode root is active. Returns false when none is active or the
	/// array is empty.
	/// </summary>
	public bool IsShow()
	{
		for(int i = 0; i < this.arrayRoot.Length; ++i)
		{
			if(this.arrayRoot[i].activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	public void Show()
	{
		SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);

		GameSaveData.MainGameMode eSelect = GameSaveData.GetSelectGameMode();

		// The mode enum value indexes arrayRoot directly, so the roots must follow the enum's
		// order. A mode value with no case below only gets its root shown.
		this.arrayRoot[(int)eSelect].SetActive(true);

		switch(eSelect)
		{
			case GameSaveData.MainGameMode.SINGLE:
				SetSingleResult();
				break;
			case GameSaveData.MainGameMode.MULTI:
				SetMultiResult();
				break;
			case GameSaveData.MainGameMode.NETWORK:
				SetNetworkResult();
				break;
		}
	}

	// Initialize
	public void Init()
	{
		for(int i = 0; i < this.arrayRoot.Length; ++i)
		{
			this.arrayRoot[i].SetActive(false);
		}
		
		this.pointGetButton.SetSprite("pointget_2");
	}

	void Update()
	{
		intervalTime += Time.deltaTime;

		// Runs the check once 1 second has built up, for example after 60 frames at 60 fps. The
		// timer then restarts at zero, so any overshoot such as 1.02 is dropped.
		if(intervalTime >= 1f)
		{
			CheckCanPlayVideoAds();
			intervalTime = 0f;
		}
	}

	private void CheckCanPlayVideoAds()
	{
	}

	private void SetSingleResult()
	{
		
	}
	
	private void SetMultiResult()
	{
	}
	
	private void SetNetworkResult()
	{
		
	}

	/// <summary>
	/// ポイントをもらうボタン.
	/// </summary>
	public void ClickPoingGet()
	{
		// Ignores clicks while a scene fade is running.
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg())
		{
			return;
		}
		
		SingletonCustom<PointGetManager>.Instance.OpenDialog();			
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	private void PlayVideoAd()
	{
		// CompleteVideoAd receives the outcome of the ad.
		AdManager.Instance.PlayVideoAds(CompleteVideoAd, false);
	}

	private void CompleteVideoAd(bool _success)
	{
		// Only a successful view grants the 100 points and plays the point production. The music
		// resume below happens either way.
		if(_success)
		{
			//ポイント付与
			GameSaveData.AddHavePoint(100, true);
			SingletonCustom<PointGetProduction>.Instance.Play(100, false, null, 0f, true);
		}
		
		//BGM再開
		if(SingletonCustom<AudioManager>.Instance.IsSound())
		{
			// Resumes the selected stage's track, the same one Scene_MainGame starts.
			SingletonCustom<AudioManager>.Instance.BgmPlay(SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetBgm());
		}
	}
}
