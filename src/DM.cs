/*
 * Shows one reusable confirmation dialog built from pairs of parameter kind and value. OpenDialog
 * parses the pairs and falls back to defaults. It then lays out one button per callback, plays a
 * scale-up tween and adds DialogClose to the scene manager's layer close callbacks. ClickButton
 * and DialogClose both end in Close, which hides everything and reports completion to the scene
 * manager. A button's action runs only after that, so the action may open another dialog.
 */
using UnityEngine;

//========================================================================//
//!
//!@brief   ダイアログマネージャ(汎用の確認ダイアログ)
//!
//========================================================================//
public class DM : SingletonCustom<DM>
{
	//	OpenDialogの引数の種類(種類, 値 の組で渡す)
	public enum PARAM_LIST
	{
		DIALOG_TEXT,		//	本文(string)
		SHOW_BACK_FADE,		//	背景を暗くするか(bool)
		DIALOG_SIZE_H,		//	高さ(float)
		DIALOG_SIZE_W,		//	幅(float)
		CALL_BACK,			//	ボタンの処理(System.Action または System.Action[]、nullは閉じるだけ)
		BUTTON_TEXT,		//	ボタンの文字(string[])
		POS_Y_L,			//	表示位置Y(float)
	}

	[SerializeField, Header("ダイアログ")]
	private GameObject dialog;
	[SerializeField, Header("背景フェード")]
	private GameObject backFade;
	[SerializeField, Header("枠")]
	private tk2dSlicedController frame;
	[SerializeField, Header("本文")]
	private TextMesh dialogText;
	/// <summary>
	/// Indexed like buttonText; only as many leading buttons as there are callbacks are shown.
	/// </summary>
	[SerializeField, Header("ボタン")]
	private GameObject[] button;
	[SerializeField, Header("ボタンの文字")]
	private TextMesh[] buttonText;
	[SerializeField, Header("ボタンの間隔")]
	private float BUTTON_SPACE = 260.0f;
	[SerializeField, Header("開く時間")]
	private float OPEN_TIME = 0.3f;

	//	標準の大きさ
	private const float DEFAULT_SIZE_W = 600.0f;
	private const float DEFAULT_SIZE_H = 380.0f;

	//	ボタン数ごとの標準の文字
	private static readonly string[] DEFAULT_TEXT_ONE = { "OK" };
	private static readonly string[] DEFAULT_TEXT_TWO = { "はい", "いいえ" };

	//	今開いているダイアログのボタンの処理
	private System.Action[] callBack = new System.Action[0];
	/// <summary>
	/// Set by OpenDialog and cleared by Close. ClickButton and DialogClose do nothing while it is
	/// false.
	/// </summary>
	private bool isOpen;

	//========================================================================//
	//	ボタンの処理の一覧を作る
	//========================================================================//
	public static System.Action[] List( params System.Action[] _list )
	{
		// Lets callers write DM.List(a, b) to build the array passed as the CALL_BACK value.
		return _list;
	}

	//========================================================================//
	//	ボタンの文字の一覧を作る
	//========================================================================//
	public static string[] List( params string[] _list )
	{
		return _list;
	}

	//========================================================================//
	//	開いているか
	//========================================================================//
	public bool IsOpen()
	{
		return isOpen;
	}

	//========================================================================//
	//
	//!@brief ダイアログを開く
	//!
	//!@param	_params		PARAM_LISTと値の組
	//
	//========================================================================//
	public void OpenDialog( params object[] _params )
	{
		string text = "";
		bool showBackFade = false;
		float sizeW = DEFAULT_SIZE_W;
		float sizeH = DEFAULT_SIZE_H;
		float posY = 0.0f;
		System.Action[] callBacks = null;
		string[] texts = null;

		// Reads the parameters in pairs. A trailing kind with no value is skipped, and a later
		// pair of the same kind overwrites an earlier one.
		for( int i = 0; i + 1 < _params.Length; i += 2 )
		{
			object value = _params[i + 1];
			switch( (PARAM_LIST)_params[i] )
			{
			case PARAM_LIST.DIALOG_TEXT:	text = (string)value;						break;
			case PARAM_LIST.SHOW_BACK_FADE:	showBackFade = (bool)value;					break;
			// Convert.ToSingle accepts int or double values as well as float.
			case PARAM_LIST.DIALOG_SIZE_H:	sizeH = System.Convert.ToSingle( value );	break;
			case PARAM_LIST.DIALOG_SIZE_W:	sizeW = System.Convert.ToSingle( value );	break;
			case PARAM_LIST.POS_Y_L:		posY = System.Convert.ToSingle( value );	break;
			case PARAM_LIST.BUTTON_TEXT:	texts = (string[])value;					break;
			case PARAM_LIST.CALL_BACK:
				// A single Action, or null, becomes a one-element array. A null entry gives a
				// button that only closes the dialog.
				callBacks = value as System.Action[] ?? new System.Action[] { (System.Action)value };
				break;
			}
		}

		//	処理がなければOKボタン一つ
		if( callBacks == null || callBacks.Length == 0 )
		{
			callBacks = new System.Action[1];
		}
		if( texts == null )
		{
			// Default labels by count: one callback gets OK, and any other count gets the two-word
			// pair. Labels missing for a third button become empty in the layout loop.
			texts = callBacks.Length == 1 ? DEFAULT_TEXT_ONE : DEFAULT_TEXT_TWO;
		}

		//	開いていたら閉じてから開き直す
		if( isOpen )
		{
			// Closing first also reports completion to the scene manager before DialogClose is
			// registered again below.
			Close();
		}

		callBack = callBacks;
		dialogText.text = text;
		frame.DimensionsX = sizeW;
		frame.DimensionsY = sizeH;
		dialog.transform.SetLocalPositionY( posY );
		backFade.SetActive( showBackFade );

		for( int i = 0; i < button.Length; i++ )
		{
			bool use = i < callBack.Length;
			button[i].SetActive( use );
			if( use )
			{
				buttonText[i].text = i < texts.Length ? texts[i] : "";
				// Centres the buttons. With two buttons and a spacing of 260, x is -130 and 130;
				// with one button it is 0.
				button[i].transform.SetLocalPositionX( ( i - ( callBack.Length - 1 ) * 0.5f ) * BUTTON_SPACE );
			}
		}

		isOpen = true;
		dialog.SetActive( true );
		// Starts from zero scale and cancels any running tween, so each opening plays the full
		// pop-in.
		dialog.transform.SetLocalScale( 0.0f, 0.0f, 1.0f );
		iTween.Stop( dialog );
		iTween.ScaleTo( dialog, iTween.Hash(
			iTween.PARAM_LIST.IGNORE_TIME_SCLAE, true,
			iTween.PARAM_LIST.X, 1.0f,
			iTween.PARAM_LIST.Y, 1.0f,
			iTween.PARAM_LIST.TIME, OPEN_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
		) );

		SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack( DialogClose );
	}

	//========================================================================//
	//	ボタン押下: 閉じてから、そのボタンの処理を呼ぶ
	//========================================================================//
	public void ClickButton( int _no )
	{
		if( !isOpen || _no >= callBack.Length )
		{
			return;
		}

		System.Action act = callBack[_no];
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON );
		// Because the dialog closes before the action runs, a dialog opened inside the action is
		// not closed right afterwards.
		Close();
		if( act != null )
		{
			act();
		}
	}

	//========================================================================//
	//	レイヤーを閉じる(戻るキーは最後のボタンを押したのと同じ)
	//========================================================================//
	public void DialogClose( SceneManager.LayerCloseType _closeType )
	{
		if( !isOpen )
		{
			return;
		}

		if( _closeType == SceneManager.LayerCloseType.BACK_KEY )
		{
			// The back key acts as the last button, for example the second default label in a
			// two-button dialog.
			ClickButton( callBack.Length - 1 );
			return;
		}

		Close();
	}

	//	閉じる
	private void Close()
	{
		isOpen = false;
		iTween.Stop( dialog );
		dialog.SetActive( false );
		backFade.SetActive( false );
		SingletonCustom<SceneManager>.Instance.CloseComplete();
	}
}
