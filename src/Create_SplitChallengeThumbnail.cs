/*
 * Shows the thumbnail of whichever ChallengeStage is assigned to showThumbnailChallengeStage, plus
 * its pin layout when the stage's clear type is SPLIT. It refreshes only on frames where that
 * assignment has changed. It also asks ScreenShotManager for a full-screen JPEG named after the
 * stage, passing a callback that hides and restores the camera button.
 */
using UnityEngine;
using System;

public class Create_SplitChallengeThumbnail : MonoBehaviour
{
    [SerializeField]
    [Header("サムネ画像")]
    MeshRenderer thumbnail;
    [SerializeField]
    [Header("スプリット表示")]
    RemainingPinsManager splitDisplay;
    [SerializeField]
    [Header("サムネ表示をするチャレンジステージ")]
    ChallengeStage showThumbnailChallengeStage;
    [SerializeField]
    [Header("カメラボタン")]
    tk2dSprite cameraButton;

    /// <summary>
    /// The stage last shown. It starts null, so the first assigned stage triggers a refresh.
    /// </summary>
    ChallengeStage prevChallengeStage;

    void Update()
    {
        if(prevChallengeStage != showThumbnailChallengeStage)
        {
            SetThumbnail(showThumbnailChallengeStage.GetThumbnail());
            prevChallengeStage = showThumbnailChallengeStage;
            SetSplit(showThumbnailChallengeStage.clearType == ChallengeData.ClearType.SPLIT, showThumbnailChallengeStage.isPin);
        }
    }

    void SetSplit(bool _show, bool[] _isPinStand)
    {
        // For clear types other than SPLIT the display is hidden, and pin data is pushed only
        // while it is shown.
        splitDisplay.gameObject.SetActive(_show);
        if (_show)
        {
            splitDisplay.SetPinData(_isPinStand);
        }
    }

    void SetThumbnail(Texture2D _tex)
    {
        thumbnail.GetComponent<Renderer>().material.mainTexture = _tex;
    }

    public void ClickScreenShotBtn()
    {
        if(showThumbnailChallengeStage == null)
        {
            return;
        }
        // The capture spans the whole screen. Unity's "(Clone)" suffix is removed, so an
        // instantiated stage is saved under its plain name.
        SingletonCustom<ScreenShotManager>.Instance.ScreenShot(ScreenShotBeforeAfter, null, 0, 0, Screen.width, Screen.height,
            showThumbnailChallengeStage.name.Replace("(Clone)",""), ScreenShotManager.IMAGE_FORMAT_TYPE.JPEG);
    }

    /// <summary>
    /// Given to ScreenShot as its callback: true hides the camera button and false shows it again.
    /// </summary>
    public void ScreenShotBeforeAfter(bool _before)
    {
        if (_before)
        {
            cameraButton.gameObject.SetActive(false);
        }
        else
        {
            cameraButton.gameObject.SetActive(true);
        }
    }

}
