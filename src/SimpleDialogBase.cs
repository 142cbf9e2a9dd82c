/*
 * Opens and closes a dialog with an iTween scale pop and an optional background fade, and can
 * register with the SceneManager layer stack so that a layer close request is routed through
 * ClickReturnButton. Open and Close set isDialogAnimation, and the iTween end callbacks
 * OpenComplete and CloseComplete clear it again. IsBtnActive combines the layer, open and
 * animation checks. Whether the dialog counts as open depends only on the dialog object's active
 * state, so it becomes true at the start of Open and false only at the end of CloseComplete.
 */
using UnityEngine;

/// <summary>
/// シンプルダイアログ
/// </summary>
public class SimpleDialogBase : MonoBehaviour {
  [SerializeField]
  [Header("開閉時間")]
  private float OPEN_TIME = 0.5f;

  [SerializeField]
  [Header("背景フェードAlpha値")]
  private float FADE_ALPHA = 0.5f;


  [SerializeField]
  [Header("背景")]
  private tk2dSpriteController backGround;
  [SerializeField]
  [Header("ダイアログ")]
  private GameObject dialog;

  // 背景を透明からフェードするためのカラー
  private Color colorTemp;

  // アニメーション中のフラグ
  private bool isDialogAnimation;

  // レイヤー管理に登録するか
  private bool addLayer;

  /// <summary>
  /// オープン完了時のコールバック
  /// </summary>
  public System.Action OnOpenComplete;

  /// <summary>
  /// クローズ完了時のコールバック
  /// </summary>
  public System.Action OnCloseComplete;

  /// <summary>
  /// 終了処理
  /// </summary>
  /// <param name="_closeType"></param>
  private void LayerEnd( SceneManager.LayerCloseType _closeType ) {
    // Layer close requests go through the same guards as the return button, so a request made
    // mid-animation or while another layer is on top is ignored.
    ClickReturnButton();
  }

  /// <summary>
  /// レイヤー管理に登録する
  /// </summary>
  private void OpenLayer() {
    SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( LayerEnd );
  }

  /// <summary>
  /// 現在のレイヤーはこのレイヤーか
  /// </summary>
  /// <returns></returns>
  public bool IsActive() {
    // Delegates built from the same method on the same instance compare equal, so this is true
    // only when this dialog's LayerEnd is the current layer's callback.
    return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == new SceneManager.LayerClose( LayerEnd );
  }

  /// <summary>
  /// ボタンを押下可能か
  /// </summary>
  /// <returns></returns>
  public bool IsBtnActive() {
    return IsActive() && IsOpen() && !isDialogAnimation;
  }

  /// <summary>
  /// ダイアログを開く
  /// </summary>
  public void Open( bool _addLayer = true ) {
    // The dialog stays active until CloseComplete, so calling Open during a close animation does
    // nothing.
    if ( IsOpen() ) {
      return;
    }

    // Stored so that CloseComplete notifies the SceneManager only if this open registered a layer.
    addLayer = _addLayer;
    if ( addLayer ) {
      OpenLayer();
    }
    isDialogAnimation = true;

    // 背景のアニメーション
    if ( backGround != null ) {
      iTween.Stop( backGround.gameObject );
      colorTemp = backGround.SpriteColor;
      // The target keeps the sprite's RGB with alpha FADE_ALPHA, and the sprite is set to alpha 0
      // first so the fade starts from transparent.
      colorTemp.a = FADE_ALPHA;
      backGround.ColorA = 0;
      backGround.gameObject.SetActive( true );

      iTween.ColorTo( backGround.gameObject , iTween.Hash(
        iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true ,
        iTween.PARAM_LIST.COLOR , colorTemp ,
        iTween.PARAM_LIST.TIME , OPEN_TIME * 0.5f
      ) );
    }

    // ズーム系
    iTween.Stop( dialog );
    // Starts from zero scale; easeOutBack briefly overshoots 1 before settling.
    dialog.transform.SetLocalScale( 0f , 0f , 1f );
    dialog.SetActive( true );
    // The end callback is invoked by name on this gameObject, so OpenComplete must keep that name
    // and stay on this object.
    iTween.ScaleTo( dialog , iTween.Hash(
      iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true ,
      iTween.PARAM_LIST.X , 1f ,
      iTween.PARAM_LIST.Y , 1f ,
      iTween.PARAM_LIST.TIME , OPEN_TIME ,
      iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeOutBack ,
      iTween.PARAM_LIST.CALL_END_METHOD_TARGET , gameObject ,
      iTween.PARAM_LIST.CALL_END_METHOD , "OpenComplete"
    ) );
  }

  /// <summary>
  /// オープン完了時のコールバック
  /// </summary>
  public void OpenComplete() {
    isDialogAnimation = false;
    if ( OnOpenComplete != null ) {
      OnOpenComplete();
    }
  }

  /// <summary>
  /// 戻る押下時のコールバック
  /// </summary>
  public void ClickReturnButton() {
    // A dialog opened with _addLayer false is not the current layer, so it cannot be closed here
    // and needs a direct call to Close.
    if ( !IsActive() ) {
      return;
    }

    // 開閉中は何もしない
    if ( !IsOpen() || isDialogAnimation ) {
      return;
    }

    Close();
  }

  /// <summary>
  /// 終了処理
  /// </summary>
  public void Close(){
    // Close has no guards of its own; the open and animation checks live in ClickReturnButton.
    isDialogAnimation = true;

    // 背景のアニメーション
    if ( backGround != null ) {
      iTween.Stop( backGround.gameObject );
      colorTemp = backGround.SpriteColor;
      // The background fades to fully transparent over the whole OPEN_TIME, matching the shrink.
      colorTemp.a = 0;

      iTween.ColorTo( backGround.gameObject , iTween.Hash(
        iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true ,
        iTween.PARAM_LIST.COLOR , colorTemp ,
        iTween.PARAM_LIST.TIME , OPEN_TIME
      ) );
    }

    // ズーム系
    iTween.Stop( dialog );
    dialog.transform.SetLocalScale( 1f , 1f , 1f );

    iTween.ScaleTo( dialog , iTween.Hash(
      iTween.PARAM_LIST.IGNORE_TIME_SCLAE , true ,
      iTween.PARAM_LIST.X , 0f ,
      iTween.PARAM_LIST.Y , 0f ,
      iTween.PARAM_LIST.TIME , OPEN_TIME ,
      iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.easeInBack ,
      iTween.PARAM_LIST.CALL_END_METHOD_TARGET , gameObject ,
      iTween.PARAM_LIST.CALL_END_METHOD , "CloseComplete"
    ) );

  }

  /// <summary>
  /// 終了処理
  /// </summary>
  private void CloseComplete() {

    if ( backGround != null ) {
      // Objects are deactivated only here, so IsOpen stays true for the entire close animation.
      backGround.gameObject.SetActive( false );
    }
    dialog.SetActive( false );

    isDialogAnimation = false;
    if ( addLayer ) {
      // The layer manager is told only when Open registered a layer.
      SingletonCustom<SceneManager>.Instance.CloseComplete();
    }

    if ( OnCloseComplete != null ) {
      OnCloseComplete();
    }
  }

  /// <summary>
  /// ダイアログは開いているか
  /// </summary>
  /// <returns></returns>
  public bool IsOpen() {
    return dialog.activeSelf;
  }

  /// <summary>
  /// ダイアログアニメーション中か
  /// </summary>
  public bool IsDialogAnimation {
    get { return isDialogAnimation; }
  }

  /// <summary>
  /// ダイアログを差し替えます
  /// 裏で開かれている時だけなので一番最初にでも呼んでください
  /// </summary>
  /// <param name="_dialog"></param>
  public void SetDialog( GameObject _dialog ) {
    // Only the reference is replaced; the old object keeps whatever active state it had.
    dialog = _dialog;
  }

  /// <summary>
  /// ダイアログを取得します
  /// </summary>
  /// <returns>The dialog.</returns>
  public GameObject GetDialog() {
    return dialog;
  }
}
