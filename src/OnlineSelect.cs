/*
 * Drives the online pen selection screen. Show builds the list of unlocked ball ids, opens on the
 * page holding the player's current pen and slides the frames in; Hide slides them out. The list
 * slots show twelve ids per page, and the arrow handlers move between pages and redraw through
 * ChangePage. Clicking a slot runs ChangeColor and then CreateSelectBall, which stores the choice
 * in sceneOnline.myData.kindPen, shows a cached large preview and animates its rarity, pound and
 * throw gauges. ClickReturn restores the pen saved when Show ran, while ClickChange keeps the new
 * choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class OnlineSelect : MonoBehaviour
{
	/// <summary>
	/// プレイヤータイプ
	/// </summary>
	private enum PLAYER_TYPE
	{
		NONE = -1,	// 使用禁止
		PLAYER_1,	// プレイヤー1
		PLAYER_2,	// プレイヤー2
		PLAYER_3,	// プレイヤー3
		PLAYER_4,	// プレイヤー4
	};

	[SerializeField]
	private GameObject		Frame;

	[SerializeField]
	private Scene_Online	sceneOnline;

	/// <summary>
	/// Slots of the visible page: slot i of page p shows openPenList[i + p * 12], and the handlers
	/// ClickList0 to ClickList11 read slots 0 to 11 directly.
	/// </summary>
	[SerializeField]
	private OnlineSelectList[] onlineSelectList;

	[System.Serializable]
	public struct ParamGauge
	{
		public GameObject[] param;
	}

	/// <summary>
	/// Ids of unlocked balls in ascending order, rebuilt on every Show; page positions index into
	/// this list, not into the ball ids.
	/// </summary>
	public List<int> openPenList;
	/// <summary>
	/// Pen held when Show ran; ClickReturn writes it back because each slot click overwrites
	/// kindPen straight away.
	/// </summary>
	private int workPen;
	/// <summary>
	/// Zero-based current page, kept within 0 to pageMax by the arrow handlers.
	/// </summary>
	private int	page;
	/// <summary>
	/// Last page index, openPenList.Count / 12; e.g. 25 unlocked ids give 2, so pages 0, 1 and 2
	/// hold 12, 12 and 1 ids.
	/// </summary>
	private int pageMax;

	[SerializeField]
	private MeshRenderer		selectObjRenderer;

	/// <summary>
	/// Preview objects cached by ball id and sized to the ball count; CreateSelectBall fills an
	/// entry once and afterwards only toggles it, so ids must be below GetBallNum().
	/// </summary>
	private GameObject[]		selectPenObj = new GameObject[GameDataParams.GetBallNum()];

	[SerializeField]
	private GameObject textFrame;

	[SerializeField]
	private GameObject eraserFrame;

	[SerializeField]
	private GameObject selectFrame;

	[SerializeField]
	private GameObject buttonFrame;

	[SerializeField]
	private Transform selectRacketAnchor;

	[SerializeField]
	private BallListManager ballListManager;

	[SerializeField, Header("レア度")]
	private tk2dSpriteController[]	rarity;
	[SerializeField, Header("ポンド")]
	private NumberSpriteManager		pound;
	[SerializeField, Header("パラメータ")]
	private ParamGauge[]			paramGauge;

	/// <summary>
	/// Seconds for the pound figure to count up from 0.
	/// </summary>
	private const float POWER_ANIM_TIME = 0.2f;
	private const float CONTROL_ANIM_TIME = 0.3f;
	/// <summary>
	/// Seconds each rarity mark takes to fade and scale in; RARITY_ANIM_INTERVAL staggers the marks
	/// one after another.
	/// </summary>
	private const float RARITY_ANIM_TIME = 0.25f;
	private const float RARITY_ANIM_INTERVAL = 0.08f;

	private int nowAnimRarityNo;
	/// <summary>
	/// Seconds between steps of the gauge fill; five steps make 0.25 seconds.
	/// </summary>
	private const float THROW_PARAM_ANIM_INTERVAL = 0.05f;

	/// <summary>
	/// Handle of the running gauge coroutine, kept so a new selection can stop it before starting
	/// another.
	/// </summary>
	private UnityEngine.Coroutine	animationThrowParam;

	private Vector3[] rarityDefaultPos = new Vector3[5];
	
	// Use this for initialization
	void Start( )
	{
		// The pound readout starts at zero and every gauge segment starts off, so nothing shows
		// before a ball is picked.
		pound.SetNumber( "0",-1,-1,NumberSpriteManager.FONT_TYPE.MAX );
		
		for ( int i = 0; i < paramGauge.Length; i++ )
		{
			for ( int j = 0; j < paramGauge[i].param.Length; j++ )
			{
				paramGauge[i].param[j].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Returns to the profile after undoing this visit's choice: slot clicks have already written
	/// kindPen, so copying workPen back restores the pen held when Show ran. penColor is not
	/// restored.
	/// </summary>
	private void ClickReturn()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );
		
		// The sound plays even when the click is then ignored because the network access flag is
		// set.
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}

		// プレイヤーステータスを更新
		sceneOnline.myData.kindPen = workPen;
		// プロフィールへ
		sceneOnline.ToProfile();
    }

	/// <summary>
	/// Returns to the profile keeping the pen last clicked, since CreateSelectBall has already
	/// stored it in kindPen.
	/// </summary>
	private void ClickChange()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );
		
		if ( SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() )
		{
			return;
		}

		// プロフィールへ
		sceneOnline.ToProfile();
	}

	private void ClickArrowRight( )
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		// Steps one page forward, wrapping from pageMax back to page 0.
		page++;

        if ( page > pageMax )
        {
            page = 0;
        }

		ChangePage( );
	}
	
	/// <summary>
	/// Jumps two pages forward. An overshoot first stops on the last page and wraps to 0 only when
	/// already there: with pageMax 3, page 1 goes to 3, page 2 clamps to 3 and page 3 wraps to 0.
	/// </summary>
	private void ClickArrowRight2( )
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		int beforePage = page;

		page += 2;

        if ( page > pageMax )
        {
			if ( beforePage == pageMax )
			{
				page = 0;
			}
			else
			{
				page = pageMax;
			}
        }

		ChangePage( );
	}

	private void ClickArrowLeft()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		// Steps one page back, wrapping from page 0 to pageMax.
		page--;

        if ( page < 0 )
        {
            page = pageMax;
        }

		ChangePage( );
	}
	
	/// <summary>
	/// Mirror of ClickArrowRight2: with pageMax 3, page 2 goes to 0, page 1 clamps to 0 and page 0
	/// wraps to 3.
	/// </summary>
	private void ClickArrowLeft2()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		int beforePage = page;

		page -= 2;

        if ( page < 0 )
        {
			if ( beforePage == 0 )
			{
				page = pageMax;
			}
			else
			{
				page = 0;
			}
        }

		ChangePage( );
	}

	/// <summary>
	/// Redraws every slot for the current page and moves the highlight onto the slot whose id
	/// equals kindPen; the highlight stays hidden when that pen lies on another page.
	/// </summary>
	private void ChangePage( )
	{
		selectObjRenderer.enabled = false;

		for ( int i = 0; i < onlineSelectList.Length; i++ ) 
		{
			onlineSelectList[i].gameObject.SetActive( false );

			// Position in openPenList for this slot; slot 4 on page 2 reads position 28.
			int setpos = i + page * 12;

			// Slots past the end of either list stay hidden and keep their old contents.
			if( OnlineEraserSetting.EraserTable.Length <= setpos ) continue;
			if ( openPenList.Count <= setpos ) continue;
			
			onlineSelectList[i].gameObject.SetActive( true );
			onlineSelectList[i].SetRacket( openPenList[setpos]);

			if ( onlineSelectList[i].index == sceneOnline.myData.kindPen )
			{
				UnityEngine.Debug.Log("index:" + setpos);
				selectObjRenderer.enabled = true;
				selectObjRenderer.transform.position = new Vector3( onlineSelectList[i].transform.position.x, onlineSelectList[i].transform.position.y, selectObjRenderer.transform.position.z );
			}
		}
	}

	/// <summary>
	/// Opens the screen and rebuilds the list from save data. It must run before any arrow or slot
	/// handler, since those rely on the openPenList, pageMax and page set here.
	/// </summary>
	public void Show()
	{
		Frame.SetActive( true );
		// The frames are placed off screen at once and slid in 0.5 seconds later by ShowInvoke.
		ShowInit();
		Invoke( "ShowInvoke", 0.5f );
		
		// Records the state being left before switching sceneOnline to SELECT.
		sceneOnline.StateTypeBefore = sceneOnline.StateType;
		sceneOnline.StateType = Scene_Online.STATE_TYPE.SELECT;

		workPen = sceneOnline.myData.kindPen;


		openPenList = new List<int>();
		for ( var i = 0; i < GameDataParams.GetBallNum(); i++)
		{
			if ( GameSaveData.IsUnlockBall( i ) )
			{
				openPenList.Add( i );
			}
		}

		pageMax = openPenList.Count / 12;

		// Opens on the page holding the current pen; e.g. that id at position 14 gives page 1. If
		// the pen is not unlocked, page keeps its last value.
		for ( var i = 0; i < openPenList.Count; i++)
		{
			if ( openPenList[i] == sceneOnline.myData.kindPen )
			{
				page = i / 12;
			}
		}

		ChangePage( );

		// Shows the preview and stats of the current pen without ChangeColor, so penColor is left
		// as it is.
		CreateSelectBall( sceneOnline.myData.kindPen );
	}

	/// <summary>
	/// Off-screen start positions. Hide tweens the frames back to these same offsets, so the two
	/// sets must be changed together.
	/// </summary>
	private void ShowInit( )
    {
		textFrame.transform.localPosition = new Vector3( 0, 400, textFrame.transform.localPosition.z );
		eraserFrame.transform.localPosition = new Vector3( 0, 640, eraserFrame.transform.localPosition.z );
		selectFrame.transform.localPosition = new Vector3( 0, -800, selectFrame.transform.localPosition.z );
		buttonFrame.transform.localPosition = new Vector3( 0, -300, buttonFrame.transform.localPosition.z );
	}

	private void ShowInvoke()
    {
		iTween.MoveTo( textFrame,   iTween.Hash( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( eraserFrame, iTween.Hash( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( selectFrame, iTween.Hash( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( buttonFrame, iTween.Hash( "x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
	}

	/// <summary>
	/// Slides the frames out over 0.4 seconds and deactivates Frame after time seconds; a shorter
	/// time ends the slide before it finishes.
	/// </summary>
	public void Hide( float time )
	{
		iTween.MoveTo( textFrame,   iTween.Hash( "x", 0, "y", 400f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( eraserFrame, iTween.Hash( "x", 0, "y", 640f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( selectFrame, iTween.Hash( "x", 0, "y", -800f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		iTween.MoveTo( buttonFrame, iTween.Hash( "x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad ) );
		Invoke( "HideInvoke", time );
	}

	private void HideInvoke()
	{
		Frame.SetActive( false );
	}

	/// <summary>
	/// Slot handlers 0 to 11 share one body. ChangeColor must run before CreateSelectBall, because
	/// it compares the clicked id with the kindPen that CreateSelectBall then overwrites. Clicking
	/// the pen already chosen therefore cycles its colour, and clicking another pen resets the
	/// colour to 0.
	/// </summary>
	private void ClickList0()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[0].GetIndex( ) );
		CreateSelectBall( onlineSelectList[0].GetIndex( ) );

		// Moves the highlight onto the clicked slot, keeping the highlight's own depth.
		selectObjRenderer.transform.position = new Vector3( onlineSelectList[0].transform.position.x, onlineSelectList[0].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList1()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[1].GetIndex( ) );
		CreateSelectBall( onlineSelectList[1].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[1].transform.position.x, onlineSelectList[1].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList2()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[2].GetIndex( ) );
		CreateSelectBall( onlineSelectList[2].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[2].transform.position.x, onlineSelectList[2].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList3()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[3].GetIndex( ) );
		CreateSelectBall( onlineSelectList[3].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[3].transform.position.x, onlineSelectList[3].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList4()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[4].GetIndex( ) );
		CreateSelectBall( onlineSelectList[4].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[4].transform.position.x, onlineSelectList[4].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList5()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[5].GetIndex( ) );
		CreateSelectBall( onlineSelectList[5].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[5].transform.position.x, onlineSelectList[5].transform.position.y, selectObjRenderer.transform.position.z );
	}
	
	private void ClickList6()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[6].GetIndex( ) );
		CreateSelectBall( onlineSelectList[6].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[6].transform.position.x, onlineSelectList[6].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList7()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[7].GetIndex( ) );
		CreateSelectBall( onlineSelectList[7].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[7].transform.position.x, onlineSelectList[7].transform.position.y, selectObjRenderer.transform.position.z );
	}	
	
	private void ClickList8()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[8].GetIndex( ) );
		CreateSelectBall( onlineSelectList[8].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[8].transform.position.x, onlineSelectList[8].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList9()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[9].GetIndex( ) );
		CreateSelectBall( onlineSelectList[9].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[9].transform.position.x, onlineSelectList[9].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList10()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[10].GetIndex( ) );
		CreateSelectBall( onlineSelectList[10].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[10].transform.position.x, onlineSelectList[10].transform.position.y, selectObjRenderer.transform.position.z );
	}

	private void ClickList11()
    {
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );

		ChangeColor( onlineSelectList[11].GetIndex( ) );
		CreateSelectBall( onlineSelectList[11].GetIndex( ) );

		selectObjRenderer.transform.position = new Vector3( onlineSelectList[11].transform.position.x, onlineSelectList[11].transform.position.y, selectObjRenderer.transform.position.z );
	}

	/// <summary>
	/// Chooses penColor for the clicked id. It is 0 when neither extra colour is unlocked or a
	/// different pen was clicked; otherwise it is the next unlocked colour after the current one,
	/// wrapping to 0.
	/// </summary>
	private void ChangeColor( int index )
    {
		if ( !GameSaveData.IsUnlockBall( index, GameSaveData.RACKET_COLOR_TYPE.COLOR_1 )
		  && !GameSaveData.IsUnlockBall( index, GameSaveData.RACKET_COLOR_TYPE.COLOR_2 ) )
		{
			sceneOnline.myData.penColor = 0;
			return;
		}

		// Cycle: 0 goes to 1, or to 2 if only COLOR_2 is unlocked; 1 goes to 2, or back to 0; 2
		// goes to 0. With only COLOR_2 unlocked, repeated clicks run 0, 2, 0.
		if ( index == sceneOnline.myData.kindPen )
		{
			if ( sceneOnline.myData.penColor == 0 )
			{
				if ( GameSaveData.IsUnlockBall( index, GameSaveData.RACKET_COLOR_TYPE.COLOR_1 ) )
				{
					sceneOnline.myData.penColor = 1;
				}
				else if ( GameSaveData.IsUnlockBall( index, GameSaveData.RACKET_COLOR_TYPE.COLOR_2 ) )
				{
					sceneOnline.myData.penColor = 2;
				}
			}
			else if ( sceneOnline.myData.penColor == 1 )
			{
				if ( GameSaveData.IsUnlockBall( index, GameSaveData.RACKET_COLOR_TYPE.COLOR_2 ) )
				{
					sceneOnline.myData.penColor = 2;
				}
				else
				{
					sceneOnline.myData.penColor = 0;
				}
			}
			else
			{
				sceneOnline.myData.penColor = 0;
			}
		}
		else
		{
			sceneOnline.myData.penColor = 0;
		}
	}

	// 選択したボールを生成
	private void CreateSelectBall( int _no )
	{
		// 新規生成
		if ( selectPenObj[_no] == null )
		{
			// The first request for an id builds its preview under selectRacketAnchor, and later
			// requests reuse it.
			selectPenObj[_no] = ballListManager.InstantiateObj<GameObject>(_no, selectRacketAnchor.position, Quaternion.identity, null );
			selectPenObj[_no].transform.parent = selectRacketAnchor;
			selectPenObj[_no].transform.localScale = GameDataParams.GetBallData( _no ).selectScale;
			selectPenObj[_no].transform.eulerAngles = GameDataParams.GetBallData( _no ).eulerAngles;
			selectPenObj[_no].transform.localPosition = GameDataParams.GetBallData( _no ).buttonOffset;
			// Local x and y become the ball's buttonOffset scaled by 2.2, and z is set to 0; an
			// offset of (10, 5, 3) ends at (22, 11, 0).
			selectPenObj[_no].transform.SetLocalPositionX( selectPenObj[_no].transform.localPosition.x * 2.2f );
			selectPenObj[_no].transform.SetLocalPositionY( selectPenObj[_no].transform.localPosition.y * 2.2f );
			selectPenObj[_no].transform.SetLocalPositionZ( 0.0f * 1.0f );
			// The preview's collider is switched off.
			selectPenObj[_no].GetComponent<BallScript>( ).Collider.enabled = false;
		}

		// Only the chosen id's preview stays active; cached previews for other ids are hidden, not
		// destroyed.
		for ( var i = 0; i < selectPenObj.Length; i++ )
		{
			if ( selectPenObj[i] != null )
			{
				selectPenObj[i].SetActive( i == _no );
			}
		}

		// The choice is stored at once, and ChangeColor and ChangePage read it on later calls.
		sceneOnline.myData.kindPen = _no;

		// レア度を更新
		for ( int i = 0; i < rarity.Length; i++ )
		{
			rarity[i].ColorA = 0.0f;
		}
		AnimationRarity( ( int )GameDataParams.GetBallData( _no ).rarity );

		// ポンドを更新
		AnimationPound( GameDataParams.GetBallData( _no ).pound );

		// パラメータを更新
		AnimationThrowParam( GameDataParams.GetBallData( _no ).throwTypeParam );
	}

	// ポンドアニメーション
	public void AnimationPound( float _power )
	{
		// Any iTween on this object is stopped first, so a previous count cannot keep writing the
		// readout.
		iTween.Stop( gameObject );

		// Counts from 0 to _power in 0.2 seconds; each update rounds the value with
		// Convert.ToInt32 and shows it.
		iTween.ValueTo( gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 0.0f,
			iTween.PARAM_LIST.TO, _power,
			iTween.PARAM_LIST.TIME, POWER_ANIM_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, new Action<System.Object>((value) => { pound.SetNumber(Convert.ToInt32(value).ToString(),-1,-1,NumberSpriteManager.FONT_TYPE.MAX); })
		) );
	}

	// パラメータアニメーション
	public void AnimationThrowParam( int[] _param )
	{
		// Stopping the last coroutine before the reset keeps two fills from writing the gauges at
		// once.
		if ( animationThrowParam != null )
		{
			StopCoroutine( animationThrowParam );
		}

		for ( int i = 0; i < paramGauge.Length; i++ )
		{
			for ( int j = 0; j < paramGauge[i].param.Length; j++ )
			{
				paramGauge[i].param[j].SetActive( false );
			}
		}
		animationThrowParam = StartCoroutine( _AnimationThrowParam( _param ) );
	}

	// パラメータアニメーションコルーチン
	private IEnumerator _AnimationThrowParam( int[] _param )
	{
		// Fills all gauges in step: at step i, segment i of gauge j turns on only if i <
		// _param[j], so a value of 3 lights segments 0 to 2. The fixed 5 by 5 loops need at least
		// five gauges of five segments each and five values in _param.
		for ( int i = 0; i < 5; i++ )
		{
			for ( int j = 0; j < 5; j++ )
			{
				paramGauge[j].param[i].SetActive( i < _param[j] );
			}
			yield return new WaitForSeconds( THROW_PARAM_ANIM_INTERVAL );
		}
	}

	/// <summary>
	/// Resets every mark to zero scale and alpha, then brings in marks 0 to _rarity inclusive;
	/// _rarity must be below rarity.Length.
	/// </summary>
	public void AnimationRarity( int _rarity )
	{
		for ( int i = 0; i < rarity.Length; i++ )
		{
			iTween.Stop( rarity[i].gameObject );
			rarity[i].transform.SetLocalScale( 0.0f, 0.0f, 1.0f );
			rarity[i].ColorA = 0.0f;
		}
		// Mark i fades in after 0.08 * i seconds and scales up 0.1 seconds after its fade starts;
		// rarity 2 gives fades at 0, 0.08 and 0.16 and scales at 0.1, 0.18 and 0.26.
		for ( int i = 0; i <= _rarity; i++ )
		{
			iTween.ColorTo( rarity[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.COLOR, new Color( 1.0f, 1.0f, 1.0f, 1.0f ),
				iTween.PARAM_LIST.DELAY, RARITY_ANIM_INTERVAL * i,
				iTween.PARAM_LIST.TIME, RARITY_ANIM_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear
				) );

			iTween.ScaleTo( rarity[i].gameObject, iTween.Hash(
				iTween.PARAM_LIST.X, 1.0f,
				iTween.PARAM_LIST.Y, 1.0f,
				iTween.PARAM_LIST.DELAY, ( RARITY_ANIM_INTERVAL * i ) + 0.1f,
				iTween.PARAM_LIST.TIME, RARITY_ANIM_TIME,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBackPowerful
				) );
		}
	}
	/// <summary>
	/// Each of these sets the TextMesh colour of one rarity mark to a fixed colour with the given
	/// alpha.
	/// </summary>
	private void SetRarityAlpha0( float _value ) { rarity[0].GetComponent<TextMesh>().color = new Color( 0.98f, 0.88f, 0.07f, _value ); }
	private void SetRarityAlpha1( float _value ) { rarity[1].GetComponent<TextMesh>().color = new Color( 0.98f, 0.88f, 0.07f, _value ); }
	private void SetRarityAlpha2( float _value ) { rarity[2].GetComponent<TextMesh>().color = new Color( 0.98f, 0.88f, 0.07f, _value ); }
	private void SetRarityAlpha3( float _value ) { rarity[3].GetComponent<TextMesh>().color = new Color( 0.98f, 0.88f, 0.07f, _value ); }
	private void SetRarityAlpha4( float _value ) { rarity[4].GetComponent<TextMesh>().color = new Color( 0.98f, 0.88f, 0.07f, _value ); }

	/// <summary>
	/// Ignored while a scene fade is running; otherwise it only plays the button sound.
	/// </summary>
	public void ClickAbilityHelpButton()
	{
		if ( SingletonCustom<SceneManager>.Instance.GetFadeFlg() )
		{
			return;
		}
		
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_COMMON, false );
	}

	/// <summary>
	/// True from Show until HideInvoke deactivates Frame.
	/// </summary>
	public bool IsActive()
	{
		return Frame.activeSelf;
	}
}
