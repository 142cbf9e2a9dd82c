/*
 * Shows the points the player owns, re-read from save data about once a second, animates the menu
 * panel in and out, and offers ways to earn points. ClickPlayMove and PlayPointNone open dialogs
 * that can lead to a video ad or to PointGetManager's dialog. A finished ad goes to
 * CompleteVideoAd, which adds VIDEO_AD_POINT on success, updates the display and restarts the
 * gacha background music if sound is on. ClickPlayMove and ClickPoingGet do nothing while
 * sceneGacha is not active.
 */
using UnityEngine;
using System.Collections;
using System;

public class GachaMenu : MonoBehaviour
{
	[SerializeField]
	private Scene_Gacha sceneGacha;

	[SerializeField]
	private GameObject active;

	[SerializeField]
	private GameObject frame;

	[SerializeField]
	private GameObject pointObj;

	[SerializeField][Header("所持ポイントテキスト")]
	private NumberSpriteManager textHavePoint;

	[SerializeField]
	private tk2dSprite getPointBt;

	[SerializeField]
	private GameObject instructionText;

	private Vector3 instructionDefPos;

	private float intervalTime;

	public void ShowInstructionText()
	{
		// Tweens the text to fully transparent white over one second.
		iTween.ColorTo(instructionText, iTween.Hash(iTween.PARAM_LIST.COLOR, new Color(1, 1, 1, 0), iTween.PARAM_LIST.TIME, 1f));
	}

	public void HideInstructionText()
	{
	}

	public void InstructionTextMoveComp()
    {
		// iTween.Stop clears every tween on the text, including a running fade, so the loop below
		// runs alone.
		iTween.Stop(instructionText);
		// Ping-pongs the text between its current local Y and -10, one second each way, until
		// stopped.
		iTween.MoveTo(instructionText,
						iTween.Hash(iTween.PARAM_LIST.IS_LOCAL, true, iTween.PARAM_LIST.Y, -10f,
						iTween.PARAM_LIST.TIME, 1f,
						iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong,
						iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutQuad));
	}
	
	// Use this for initialization
	void Start ()
	{
		textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
		getPointBt.SetSprite("tex_point_get_0");
	}

	// Update is called once per frame
	void Update ()
    {
		// On reaching one second the timer is set to zero, dropping any overshoot, so each refresh
		// comes slightly more than a second apart.
		intervalTime += Time.deltaTime;

		if (intervalTime >= 1f)
        {
			textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
			//広告再生チェック
			CheckCanPlayVideoAds();

			intervalTime = 0f;
        }
	}

	private void CheckCanPlayVideoAds()
    {

	}

	public void Show()
	{
		StartCoroutine(_Show());
	}

	private IEnumerator _Show()
    {

		// yield return null only waits one frame; the steps below still run, so calling Show on an
		// open panel replays the intro.
		if (active.activeSelf)
		{
			yield return null;
		}

		active.SetActive(true);
		// The frame is collapsed to Y scale 0 and the points panel pushed to local x 800, so the
		// tweens below grow and slide in from there.
		frame.transform.SetLocalScaleY(0);
		pointObj.transform.SetLocalPositionX(800);

		// The frame starts growing at 0.3 seconds over 0.2 seconds, and the points slide starts
		// 0.1 seconds later, ending about 0.6 seconds after Show.
		yield return new WaitForSeconds(0.3f);

		iTween.ScaleTo(frame, iTween.Hash("y", 1, "time", 0.2f, "islocal", true,
			"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(pointObj, iTween.Hash("x", 0, "time", 0.2f, "islocal", true,
			"easetype", iTween.EaseType.easeOutQuad));

	}

	public void Hide()
	{
		StartCoroutine(_Hide());
	}
	
	private IEnumerator _Hide()
	{
		if(!active.activeSelf)
        {
			yield return null;
        }

		active.SetActive(false);
		// Hiding the menu also starts the instruction text fade.
		ShowInstructionText();

		yield return new WaitForSeconds(0.1f);
	}

	public void ClickDebugPoint()
    {
		// Adds PLAY_POINT points straight to the saved total.
		GameSaveData.AddHavePoint(sceneGacha.PLAY_POINT, true);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	public void ClickPlayMove()
    {
		if(!sceneGacha.IsActive())
        {
			return;
        }

		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);

		// If no video ad can play, the button only plays its sound.
		if (AdManager.Instance.IsCanPlayVideoAds(false))
		{
			DM.Instance.OpenDialog(
				DM.PARAM_LIST.DIALOG_TEXT, "動画を見て" + GameDataParams.VIDEO_AD_POINT + "Pを" + Environment.NewLine + "獲得しますか？",
				DM.PARAM_LIST.SHOW_BACK_FADE, true,
				DM.PARAM_LIST.DIALOG_SIZE_H, 380f,
				DM.PARAM_LIST.DIALOG_SIZE_W, 600f,
				DM.PARAM_LIST.CALL_BACK, DM.List(PlayVideoAd, null));
		}
	}

	public void PlayPointNone()
	{
		//動画広告が再生できないなら終了
		if (!AdManager.Instance.IsCanPlayVideoAds(false))
		{
			// Without an ad there is only a notice, with no callback.
			DM.Instance.OpenDialog(
						DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません",
						DM.PARAM_LIST.SHOW_BACK_FADE, true,
						DM.PARAM_LIST.DIALOG_SIZE_H, 420f,
						DM.PARAM_LIST.DIALOG_SIZE_W, 600f);
			return;
		}

		// When an ad can play, the dialog passes ClickPoingGet as its callback.
		DM.Instance.OpenDialog(
					DM.PARAM_LIST.DIALOG_TEXT, "ポイントが足りません" + Environment.NewLine + "無料でポイントを" + Environment.NewLine + "獲得しますか？",
					DM.PARAM_LIST.SHOW_BACK_FADE, true,
					DM.PARAM_LIST.DIALOG_SIZE_H, 420f,
					DM.PARAM_LIST.DIALOG_SIZE_W, 600f,
					DM.PARAM_LIST.CALL_BACK, DM.List(ClickPoingGet, null));
	}

	private void OpenPointGetDialog(bool _success)
    {
		if (_success)
		{
			PointGetProduction.Instance.Play(GameDataParams.VIDEO_AD_POINT, true);
		}
		if (AudioManager.Instance.IsSound())
		{
			AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.GACHA, true, 0f, GameDataParams.BGM_VOLUME);
		}
	}

	public void ClickPoingGet()
    {
		if(!sceneGacha.IsActive())
        {
			return;
        }

		PointGetManager.Instance.OpenDialog();
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
	}

	private void PlayVideoAd()
	{
		// CompleteVideoAd receives the ad's success flag when playback ends.
		AdManager.Instance.PlayVideoAds(CompleteVideoAd, false);
	}

	private void CompleteVideoAd(bool _success)
	{
		if (_success)
		{
			//ポイントを付与
			GameSaveData.AddHavePoint(GameDataParams.VIDEO_AD_POINT, true);
			// The display is updated at once instead of waiting for the next one-second refresh.
			textHavePoint.SetNumber(GameSaveData.GetHavePoint().ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
			PointGetProduction.Instance.Play(GameDataParams.VIDEO_AD_POINT, false);
		}

		// The music is restarted whether or not the ad succeeded, as long as sound is on.
		if (AudioManager.Instance.IsSound())
		{
			AudioManager.Instance.BgmPlay(AudioManager.BGM_INDEX.GACHA, true, 0f, GameDataParams.BGM_VOLUME);
		}
	}
}
