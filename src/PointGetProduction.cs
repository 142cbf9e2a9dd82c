/*
 * Plays a point-gain banner with the amount and a P suffix. The anchor slides from its resting x
 * to 0, and later on to the mirrored x, while particles play; points and a sound are optionally
 * added. Start caches the text's default width and the anchor's rest position, which Play and
 * ResetProduction rely on.
 */
using UnityEngine;
using TMPro;

public class PointGetProduction : SingletonCustom<PointGetProduction>
{
	[SerializeField, Header("ポイントアンカー")]
	Transform pointAnchor;
	[SerializeField, Header("獲得ポイント")]
	TextMeshPro getPoint;
	[SerializeField, Header("テキストアンカー")]
	Transform textAnchor;
	Renderer textRenderer;
	[SerializeField, Header("獲得エフェクト")]
	ParticleSystem getEffect;

	[SerializeField, Header("アニメーション時間")]
	float ANI_TIME = 1.0f;

	float wSizeDef;
	Vector3 posDef;
    System.Action finishCallBack;

	void Start()
	{
		textRenderer = getPoint.GetComponent<Renderer>();
		// The default width is measured once, so Play can shift the text by half the change in
		// width; a width going from 100 to 140 gives x = 20.
		wSizeDef = textRenderer.bounds.size.x;
		posDef = pointAnchor.localPosition;
	}

	/// <summary>
	/// ポイント獲得演出再生
	/// </summary>
	/// <param name="_getPoint">獲得ポイント</param>
	/// <param name="_addPoint">獲得ポイント加算するのか</param>
	/// <param name="_action">アニメーション終了後コールバック</param>
	/// <param name="_posY">位置Y調整</param>
	/// <param name="_isPlaySe">SE再生するのか</param>
	public void Play(int _getPoint, bool _addPoint = false, System.Action _action = null, float _posY = 0f, bool _isPlaySe = true)
	{
		getPoint.text = _getPoint.ToString() + "P";
		textAnchor.SetLocalPositionX((textRenderer.bounds.size.x - wSizeDef) * 0.5f);
		ResetProduction();
		pointAnchor.SetLocalPositionY(posDef.y + _posY);
		// The callback fires when the slide-in ends; the slide-out starts after twice ANI_TIME.
		iTween.MoveTo(pointAnchor.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.TIME, ANI_TIME, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack, iTween.PARAM_LIST.CALL_END_METHOD, "CallBackAnim", iTween.PARAM_LIST.CALL_END_METHOD_TARGET, gameObject));
		iTween.MoveTo(pointAnchor.gameObject, iTween.Hash(iTween.PARAM_LIST.X, -posDef.x, iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.TIME, ANI_TIME, iTween.PARAM_LIST.DELAY, ANI_TIME * 2.0f));
		getEffect.Play();
		if (_addPoint) { GameSaveData.AddHavePoint(_getPoint, true); }
		if (_isPlaySe) { SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.POINT_GET, false); }
		finishCallBack = _action;
	}

	void CallBackAnim()
	{
		if (finishCallBack != null) { finishCallBack(); }
	}

	public void ResetProduction()
	{
        // Stopping tweens first cancels any pending slide-out and callback from an earlier Play.
        iTween.Stop(pointAnchor.gameObject);
		pointAnchor.SetLocalPositionX(posDef.x);
        getEffect.Stop();
        getEffect.Clear();
	}

	void AniFinish()
	{
		Debug.Log("ポイント獲得演出");
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			// The integer Range excludes 3000, so test amounts run from 10 to 2999, and nothing is
			// added to the save.
			Play(Random.Range(10, 3000), false, AniFinish);
		}
	}
}
