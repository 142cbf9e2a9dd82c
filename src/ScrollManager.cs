/*
 * Moves a target object by touch drag along the axes switched on by the three scroll-type fields,
 * within a range from its local position at init (startPos) to endPos, optionally snapping to
 * anchor offsets and staying in step with a scroll bar. InitData captures the range and installs
 * StateScrollCheck through SetState. Each Update then refreshes the nearest anchor index and
 * pushes the current fraction to the bar unless its knob is held. StateScrollCheck turns pointer
 * deltas from TouchManager into a velocity that decays every frame and is clamped with some
 * overshoot. On release, once the velocity is slow enough, it picks a target and switches to
 * StateAutoScroll, which eases there and switches back. Clamping shares
 * TouchManager.Instance.mCalcVector3 as scratch, and a static flag pauses input on every instance
 * at once.
 */
using UnityEngine;
using System;

/******************************************************************************
/  <summary>    
/             スクロールオブジェクトを管理するクラス    
/  </summary>
/******************************************************************************/
public class ScrollManager : StateBaseClass
{
	// =============================
	//        列挙型定義
	// =============================

	/// <summary>スクロールの方向定義</summary>
	public enum SCROLL_TYPE
	{
		NONE		= 0,

		/// <summary>上</summary>
		UP			= 0x00000002,
		/// <summary>下</summary>
		DOWN		= 0x00000004,
		/// <summary>左</summary>
		LEFT		= 0x00000008,
		/// <summary>右</summary>
		RIGHT		= 0x00000010,
		/// <summary>手前</summary>
		NEAR		= 0x00000020,
		/// <summary>奥</summary>
		FAR			= 0x00000040,
	};

	/// <summary>スクロールの方向定義</summary>
	public enum SCROLL_DIR
	{
		/// <summary>垂直</summary>
		VERTIVAL	= 0x00000002,
		/// <summary>水平</summary>
		HORIZONTAL	= 0x00000004,
		/// <summary>奥行</summary>
		BACK		= 0x00000008,
	};

	/// <summary>
	/// スクロールの領域構造体
	/// </summary>
	[Serializable]
	public struct ScrollTourchArea
	{
		public float top;
		public float bottom;
		public float left;
		public float right;

		public ScrollTourchArea( float _top, float _bottom, float _left, float _right )
		{
			top		= _top;
			bottom	= _bottom;
			left	= _left;
			right	= _right;
		}
	};

	// =============================
	//        インスペクタ領域
	// =============================
	/// <summary>垂直方向のスクロールの方向フラグ</summary>
	public SCROLL_TYPE scrollTypeVertical = SCROLL_TYPE.NONE;
	/// <summary>水平方向のスクロールの方向フラグ</summary>
	public SCROLL_TYPE scrollTypeHorizon = SCROLL_TYPE.LEFT;
	/// <summary>奥行方向のスクロールの方向フラグ</summary>
	public SCROLL_TYPE scrollTypeDepth = SCROLL_TYPE.NONE;

	/// <summary>スクロールさせる対象オブジェクト</summary>
	public GameObject scrollObj = null;
	/// <summary>対象のオブジェクトの親</summary>
	private Transform scrollObjParent = null;
	/// <summary>対象の１フレーム前の座標</summary>
	private Vector3 scrollObjPosBuf = Vector3.zero;

	/// <summary>スクロールの終点となるアンカー</summary>
	public GameObject endAnchor = null;
	/// <summary>スクロールの始点</summary>
	private Vector3 startPos = Vector3.zero;
	/// <summary>スクロールの終点</summary>
	public Vector3 endPos = Vector3.zero;
	/// <summary>最大でスクロールするベクトル</summary>
	private Vector3 maxScrollLength = Vector3.zero;

	/// <summary>スクロールする際のアンカーで停止するかどうか</summary>
	public bool isAutoScrollAnchor = false;
	/// <summary>スクロール時のアンカー座標配列（オフセット値）</summary>
	public Vector3[] autoScrollAnchor = null;
	/// <summary>スクロール時のアンカーと座標差演算用 座標配列（絶対座標値）</summary>
	private Vector3[] autoScrollAnchorBuf = null;
	/// <summary>オートスクロールで移動する座標</summary>
	private Vector3 autoScrollPos = Vector3.zero;
	/// <summary>アンカーへのオートスクロールを行うかどうか</summary>
	private bool isAutoScroll = false;

	/// <summary>スクロール開始に必要なタッチの移動量</summary>
	public Vector2 effectiveNeedLength = new Vector2(10.0f, 0.0f);

	/// <summary>スクロールのスピード</summary>
	public float autoScrollSpeed = 10.0f;
	/// <summary>オートスクロール開始指定速度</summary>
	private readonly float startAutoScrollSpeed = 30.0f;
	/// <summary>オートスクロールする距離</summary>
	public float autoScrollNeedLength = 10.0f;
	/// <summary>オートスクロール終了指定距離</summary>
	private readonly float stopAutoScrollLength = 1.0f;

	/// <summary>スクロールできる領域</summary>
	public ScrollTourchArea scrollTourchArea = new ScrollTourchArea(50.0f,-50.0f,-50.0f,50.0f);

	/// <summary>端からどれだけ溢れるか</summary>
	public Vector3 scrollOverLength = new Vector3(10,0,0);

	/// <summary>オーバーしたときの演算用</summary>
	private Vector3 scrollOverLengthTemp = Vector3.zero;

	// =============================
	//        プライベート領域
	// =============================
	private bool isTouch			= false;	// タッチしているかどうか
	/// <summary>
	/// Per-frame movement passed to Translate; drag deltas set it and it decays by 0.9 each frame.
	/// </summary>
	private Vector3 accele			= Vector3.zero;
	private bool isDisable			= false;	// 無効フラグ
	private bool isScroll			= false;	// スクロールしているかどうか

	private Vector3 scrollTouchAreaCenterBuf = Vector3.zero;
	private Vector3 scrollTouchAreaSizeBuf = Vector3.zero;


	/// <summary>
	/// Bits from SCROLL_TYPE for the ends reached, rebuilt by each IsOutScrollArea call.
	/// </summary>
	private int isOver = 0;
	private int nowAnchorNo = 0;
	/// <summary>
	/// Scratch values for CheckNowScrollAnchorNo's nearest-anchor search.
	/// </summary>
	private int nowAnchorNoTemp = 0;
	/// <summary>
	/// Anchor index when the last touch or knob press began; a release compares against it to
	/// choose between settling back and moving on.
	/// </summary>
	private int anchorNoWhenTouch = 0;

	private float autoScrollAnchorDistance = 0;
	/// <summary>
	/// Local position at the last touch-down, the reference for GetScrollLength and IsScrollMove.
	/// </summary>
	private Vector3 touchDownObjPos;
	public bool isScrollTouchAreaEdit = true;

	// =============================
	//        バーフラグ
	// =============================
	public ScrollBarManager scrollBarManager;
	/// <summary>
	/// Knob state from the previous frame; comparing it with the bar's current state detects press
	/// and release edges.
	/// </summary>
	private bool isTouchScrollBarKnob;

	/// <summary>
	/// One delegate each; the setters replace rather than add, and null clears.
	/// </summary>
	private Action scrollCompleteCallBack;
	private Action scrollStartCallBack;

	// =============================
	//        その他
	// =============================
	private bool isInit = false;
	/// <summary>
	/// Static, so one call to SetAllDisableFlg pauses drag input on every instance.
	/// </summary>
	static private bool isAllDisable = false;

	private Color gizmosColor		= new Color(0.45f, 0.75f, 0.45f, 0.25f);
	private Color gizmosWireColor	= new Color(0.55f, 0.95f, 0.55f, 1.00f);
	// =============================
	//      インスペクタ制御
	// =============================
	public bool isShowTouchArea = true;
	public bool isShowScrollEndPos = true;


	// =============================
	//        Unity 基本動作
	// =============================
	void Start ()
	{
		// InitData is public and guarded, so other code may call it before Start without running
		// it twice.
		InitData();
	}

	// **************************************************
	//     データの初期化
	// **************************************************
	public void InitData()
	{
		// Only the first call does anything; later changes to the end point must go through
		// SetEndAnchorPos.
		if( isInit ) return;
		isInit = true;

		if( scrollObj == null )
			scrollObj = this.gameObject;

		scrollObjParent = scrollObj.transform.parent;

		// Every bound, anchor target and percentage is measured from this value, so moving the
		// object before InitData moves the whole range with it.
		touchDownObjPos = startPos = scrollObj.transform.localPosition;

		// autoScrollAnchor must already be assigned, possibly empty, since its Length is read
		// here. Anchors win over endAnchor: offsets 0, -300, -600 on x with startPos x 0 give an
		// endPos of -600.
		if( autoScrollAnchor.Length > 0 )
		{
			endPos = autoScrollAnchor[autoScrollAnchor.Length-1] + startPos;
		}
		else if( endAnchor != null )
		{
			// Used as is, without adding startPos, unlike the anchor offsets.
			endPos = endAnchor.transform.localPosition;
		}

		// Per-axis span of the range and the divisor for percentages; the example above gives x =
		// 600.
		maxScrollLength.x = Mathf.Abs( endPos.x - startPos.x );
		maxScrollLength.y = Mathf.Abs( endPos.y - startPos.y );
		maxScrollLength.z = Mathf.Abs( endPos.z - startPos.z );

		isTouch = false;
		isAutoScroll = false;
		isDisable = false;
		isScroll = false;

		// Sized to match the anchors; CheckNowScrollAnchorNo refills it each frame with absolute
		// positions.
		autoScrollAnchorBuf = new Vector3[ autoScrollAnchor.Length ];
		isOver = 0;


		nowAnchorNo = 0;

		if( scrollBarManager != null )
		{
			scrollBarManager.SetKnobValue(0);
		}

		// Starts in the drag-checking state.
		SetState(StateScrollCheck);
	}


	void Update ()
	{
		base.Update();

		// ------------------------------------------
		//     今オブジェクトがいるアンカーの番号

		nowAnchorNo = CheckNowScrollAnchorNo();

		// ------------------------------------------


		// -----------------------------------
		//      バー追従
		// -----------------------------------
		if( scrollBarManager != null )
		{
			// While the knob is held, ScrollBarOperation drives the position from the bar, so
			// nothing is pushed back. With several axes active, each call overwrites the last and
			// depth is applied last.
			if( isTouchScrollBarKnob == false )
			{
				if( scrollTypeVertical == SCROLL_TYPE.UP ||
					scrollTypeVertical == SCROLL_TYPE.DOWN )
				{
					scrollBarManager.SetKnobValue( GetNowScrollPer( SCROLL_DIR.VERTIVAL, scrollTypeVertical ) );
				}

				if( scrollTypeHorizon == SCROLL_TYPE.LEFT ||
					scrollTypeHorizon == SCROLL_TYPE.RIGHT )
				{
					scrollBarManager.SetKnobValue( GetNowScrollPer( SCROLL_DIR.HORIZONTAL, scrollTypeHorizon ) );
				}

				if( scrollTypeDepth == SCROLL_TYPE.FAR ||
					scrollTypeDepth == SCROLL_TYPE.NEAR )
				{
					scrollBarManager.SetKnobValue( GetNowScrollPer( SCROLL_DIR.BACK, scrollTypeDepth ) );
				}
			}
		}
	}

	// **************************************************
	//     スクロールのステートメント
	// **************************************************
	public void StateScrollCheck()
	{
		// Instance and global disable freeze only this state; a running StateAutoScroll has no
		// such check and finishes.
		if( isDisable || isAllDisable ) return;

		// The bar runs first so a knob-set position is in place before drag velocity, clamping and
		// the end check act on it.
		ScrollBarOperation();
		ScrollOperation();
	}

	/// <summary>
	/// バーの操作
	/// </summary>
	private void ScrollBarOperation()
	{
		if( scrollBarManager == null ) return;

		// スクロールバーを動かしている
		if( isTouchScrollBarKnob )
		{
			// 動かした場合の座標設定
			if( scrollTypeVertical == SCROLL_TYPE.UP ||
				scrollTypeVertical == SCROLL_TYPE.DOWN )
			{
				// The bar's single value is applied as a fraction to every active axis.
				SetScrollPosPer( SCROLL_DIR.VERTIVAL, scrollBarManager.GetScrollValue() );
			}

			if( scrollTypeHorizon == SCROLL_TYPE.LEFT ||
				scrollTypeHorizon == SCROLL_TYPE.RIGHT )
			{
				SetScrollPosPer( SCROLL_DIR.HORIZONTAL, scrollBarManager.GetScrollValue() );
			}

			if( scrollTypeDepth == SCROLL_TYPE.FAR ||
				scrollTypeDepth == SCROLL_TYPE.NEAR )
			{
				SetScrollPosPer( SCROLL_DIR.BACK, scrollBarManager.GetScrollValue() );
			}

			if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.MOVE, 0 ) )
			{
				scrollObjPosBuf = scrollObj.transform.localPosition;
			}
		}

		// Reacts only on the frame the knob state changes.
		if( isTouchScrollBarKnob != scrollBarManager.GetIsKnobTouch() )
		{
			if( scrollBarManager.GetIsKnobTouch() )
			{
				// Records the anchor at press time for later snap decisions and reports the start.
				anchorNoWhenTouch = nowAnchorNo;

				if( scrollStartCallBack != null )
				{
					scrollStartCallBack();
				}
			}
			else
			{
				// Knob released. With anchors, ease to the nearest one, taken from Update this
				// frame; without, clamp strictly with no overshoot and ease to that point.
				scrollObjPosBuf = scrollObj.transform.localPosition;

				if( autoScrollAnchor.Length > 0 )
				{
					ForcingMove( nowAnchorNo );
				}
				else
				{
					autoScrollPos = CheckScrollArea();

					SetState( StateAutoScroll );
				}
			}
		}

		// Saved so the next frame can detect the next edge.
		isTouchScrollBarKnob = scrollBarManager.GetIsKnobTouch();
	}

	/// <summary>
	/// 掴んで動かす方のヤツ
	/// </summary>
	private void ScrollOperation()
	{
		// -----------------------------------
		//      メインの操作
		// -----------------------------------
		if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN, 0 ) )
		{
			// Recorded on every press, even outside the touch area, so GetScrollLength and the
			// snap choice count from the latest press.
			touchDownObjPos = scrollObj.transform.localPosition;
			anchorNoWhenTouch = nowAnchorNo;
			if( isTouch == false )
			{

				// Same center and size math as OnDrawGizmos; only a press inside this rectangle
				// arms dragging.
				scrollTouchAreaCenterBuf.x = this.transform.position.x + scrollTourchArea.right - ( ( scrollTourchArea.right - scrollTourchArea.left )*0.5f );
				scrollTouchAreaCenterBuf.y = this.transform.position.y + scrollTourchArea.top - ( ( scrollTourchArea.top - scrollTourchArea.bottom )*0.5f );
				scrollTouchAreaCenterBuf.z = this.transform.position.z;

				scrollTouchAreaSizeBuf.x = scrollTourchArea.right - scrollTourchArea.left;
				scrollTouchAreaSizeBuf.y = scrollTourchArea.top - scrollTourchArea.bottom;
				scrollTouchAreaSizeBuf.z = 0;

				if( TouchManager.Instance.CheckTouchInArea( scrollTouchAreaCenterBuf, scrollTouchAreaSizeBuf, 0 ) )
				{
					isTouch = true;
				}
			}
		}
		
		// Release clears isTouch but leaves isScroll set; that pairing is what lets the release
		// branch further down run until auto scroll completes.
		if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP, 0 ) )
		{
			isTouch = false;
		}
		else if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.MOVE, 0 ) && isTouch && isScroll==false )
		{
			// 起動
			if( TouchManager.Instance.MoveVec2Length(0).x >= effectiveNeedLength.x )
			{
				// Both component thresholds must pass. With the default (10, 0), only horizontal
				// movement of at least 10 counts, since the y test is against 0.
				if( TouchManager.Instance.MoveVec2Length(0).y >= effectiveNeedLength.y )
				{
					isScroll = true;

					if( scrollStartCallBack != null )
					{
						scrollStartCallBack();
					}

					scrollObjPosBuf = scrollObj.transform.localPosition;
				}
			}
		}

		// With anchors, a release turns on snap mode and zeroes the velocity, so no fling follows.
		// Without anchors, the velocity is kept and decays.
		if( TouchManager.Instance.CheckTouchUp() )
		{
			if( autoScrollAnchor.Length > 0 )
			{
				isAutoScroll = true;
				accele *= 0;
			}
		}

		// While dragging, velocity is this frame's pointer delta, negated for DOWN, RIGHT and
		// NEAR; depth reads the vertical delta.
		if( isTouch && isScroll )
		{
			if( scrollTypeVertical == SCROLL_TYPE.UP )
			{
				accele.y = TouchManager.Instance.GetMouseDeltaPos().y;
			}
			else if( scrollTypeVertical == SCROLL_TYPE.DOWN )
			{
				accele.y = - TouchManager.Instance.GetMouseDeltaPos().y;
			}

			if( scrollTypeHorizon == SCROLL_TYPE.LEFT )
			{
				accele.x = TouchManager.Instance.GetMouseDeltaPos().x;
			}
			else if( scrollTypeHorizon == SCROLL_TYPE.RIGHT )
			{
				accele.x = - TouchManager.Instance.GetMouseDeltaPos().x;
			}

			if( scrollTypeDepth == SCROLL_TYPE.FAR )
			{
				accele.z = TouchManager.Instance.GetMouseDeltaPos().y;
			}
			else if( scrollTypeDepth == SCROLL_TYPE.NEAR )
			{
				accele.z = - TouchManager.Instance.GetMouseDeltaPos().y;
			}
		}


		// Also applies during a drag, so the object moves 0.9 of each delta. After release, 20
		// becomes 18, then 16.2, and so on.
		accele *= 0.9f;							// 速度を減衰
		
		// Translate with no Space argument moves along the object's own local axes.
		scrollObj.transform.Translate( accele );	// 移動
		
		// Overshoot is allowed here. For LEFT with start x 0, end x -600 and overshoot 10, x is
		// held within [-610, 10].
		scrollObj.transform.localPosition = CheckScrollArea(true);	// スクロール範囲内におさめる

		// This test uses the exact bounds with inclusive comparisons, so touching or passing
		// either end stops the velocity and also refreshes isOver.
		if( IsOutScrollArea() )
		{
			accele *= 0f;
		}

		// Released after a real drag; runs every frame until a target is chosen.
		if( isTouch == false && isScroll )
		{
			if( isAutoScroll )
			{
				// Speed is TouchManager.Length from zero to the velocity. In snap mode the release
				// already zeroed it, so this passes at once.
				if( TouchManager.Instance.Length( Vector3.zero, accele ) <= startAutoScrollSpeed )
				{
					// Decided on x only. With anchors at x 0, -300, -600 and the touch at anchor
					// 1: a release at -305 is within 10 and returns to -300. A release at -340 is
					// still nearest 1 but 40 away and left of it, so it goes to 2. A release at
					// -460 is nearest 2, which differs from the touch anchor, so it snaps to 2.
					if( Mathf.Abs( scrollObj.transform.localPosition.x - ( autoScrollAnchor[ nowAnchorNo ].x + startPos.x ) ) <= autoScrollNeedLength || nowAnchorNo != anchorNoWhenTouch )
					{
						ForcingMove( nowAnchorNo );
					}
					else
					{
						if( scrollObj.transform.localPosition.x < autoScrollAnchor[ nowAnchorNo ].x + startPos.x )
						{
							// The neighbour index is clamped, so the last anchor stays put rather
							// than leaving the array.
							ForcingMove( Mathf.Max( 0, Mathf.Min( nowAnchorNo + 1, autoScrollAnchor.Length - 1 ) ) );
						}
						else
						{
							ForcingMove( Mathf.Min( autoScrollAnchor.Length - 1, Mathf.Max( nowAnchorNo - 1, 0 ) ) );
						}
					}
				}
			}
			else
			{
				// アンカー無し
				if( TouchManager.Instance.Length( Vector3.zero, accele ) <= startAutoScrollSpeed * 0.1f )
				{
					// With no anchors, once speed is at most 3 (startAutoScrollSpeed * 0.1), ease
					// back inside the exact range. If already inside, the target equals the
					// current position.
					autoScrollPos = CheckScrollArea();

					SetState( StateAutoScroll );
				}
			}
		}
	}

	// **************************************************
	//     オートスクロールのステートメント
	// **************************************************
	public void StateAutoScroll()
	{
		// For each active axis, the two other target components are taken from the current
		// position, so only that axis eases.
		if( scrollTypeVertical == SCROLL_TYPE.UP ||
			scrollTypeVertical == SCROLL_TYPE.DOWN )
		{
			autoScrollPos.x = scrollObj.transform.localPosition.x;
			autoScrollPos.z = scrollObj.transform.localPosition.z;
		}

		if( scrollTypeHorizon == SCROLL_TYPE.LEFT ||
			scrollTypeHorizon == SCROLL_TYPE.RIGHT )
		{
			autoScrollPos.y = scrollObj.transform.localPosition.y;
			autoScrollPos.z = scrollObj.transform.localPosition.z;
		}

		if( scrollTypeDepth == SCROLL_TYPE.FAR ||
			scrollTypeDepth == SCROLL_TYPE.NEAR )
		{
			autoScrollPos.x = scrollObj.transform.localPosition.x;
			autoScrollPos.y = scrollObj.transform.localPosition.y;
		}


		// 計算
		scrollObj.transform.localPosition += ( autoScrollPos - scrollObj.transform.localPosition ) * autoScrollSpeed * DELTA_TIME;

		// 終端判定
		if( TouchManager.Instance.Length( scrollObj.transform.localPosition, autoScrollPos ) <= stopAutoScrollLength )
		{
			// Each frame the gap shrinks by autoScrollSpeed * DELTA_TIME of itself; at 10 and
			// 1/60, a 120 gap becomes 100, then about 83. Within stopAutoScrollLength (1) it snaps
			// exactly.
			scrollObj.transform.localPosition = autoScrollPos;

			// The completion callback runs before the return to StateScrollCheck. Clearing
			// isScroll and velocity means the next press must cross the drag threshold again.
			isAutoScroll = false;

			if( scrollCompleteCallBack != null )
			{
				scrollCompleteCallBack();
			}

			SetState(StateScrollCheck);
			isScroll = false;
			accele *= 0;
		}

	}

	// **************************************************
	//     移動範囲外に出ているかどうかの判定
	// **************************************************
	private bool IsOutScrollArea()
	{
		// Bits are rebuilt from scratch. Reaching the end side sets the opposite of the axis
		// setting, and reaching the start side sets the same bit; for LEFT, x <= end sets RIGHT
		// and x >= start sets LEFT.
		isOver = 0;

		TouchManager.Instance.mCalcVector3 = scrollObj.transform.localPosition;

		if( scrollTypeVertical == SCROLL_TYPE.UP )
		{
			if( scrollObj.transform.localPosition.y >= GetEndAnchorLocalPos().y )
			{
				isOver |= (int)SCROLL_TYPE.DOWN;
			}
			else if( scrollObj.transform.localPosition.y <= startPos.y )
			{
				isOver |= (int)SCROLL_TYPE.UP;
			}
		}
		else if( scrollTypeVertical == SCROLL_TYPE.DOWN )
		{
			if( scrollObj.transform.localPosition.y <= GetEndAnchorLocalPos().y )
			{
				isOver |= (int)SCROLL_TYPE.UP;
			}
			else if( scrollObj.transform.localPosition.y >= startPos.y )
			{
				isOver |= (int)SCROLL_TYPE.DOWN;
			}
		}

		if( scrollTypeHorizon == SCROLL_TYPE.LEFT )
		{
			if( scrollObj.transform.localPosition.x <= GetEndAnchorLocalPos().x )
			{
				isOver |= (int)SCROLL_TYPE.RIGHT;
			}
			else if( scrollObj.transform.localPosition.x >= startPos.x )
			{
				isOver |= (int)SCROLL_TYPE.LEFT;
			}
		}
		else if( scrollTypeHorizon == SCROLL_TYPE.RIGHT )
		{
			if( scrollObj.transform.localPosition.x >= GetEndAnchorLocalPos().x )
			{
				isOver |= (int)SCROLL_TYPE.LEFT;
			}
			else if( scrollObj.transform.localPosition.x <= startPos.x )
			{
				isOver |= (int)SCROLL_TYPE.RIGHT;
			}
		}

		if( scrollTypeDepth == SCROLL_TYPE.FAR )
		{
			if( scrollObj.transform.localPosition.z >= GetEndAnchorLocalPos().z )
			{
				isOver |= (int)SCROLL_TYPE.NEAR;
			}
			else if( scrollObj.transform.localPosition.z <= startPos.z )
			{
				isOver |= (int)SCROLL_TYPE.FAR;
			}
		}
		else if( scrollTypeDepth == SCROLL_TYPE.NEAR )
		{
			if( scrollObj.transform.localPosition.z <= GetEndAnchorLocalPos().z )
			{
				isOver |= (int)SCROLL_TYPE.FAR;
			}
			else if( scrollObj.transform.localPosition.z >= startPos.z )
			{
				isOver |= (int)SCROLL_TYPE.NEAR;
			}
		}

		// True if any end was reached on any active axis.
		return isOver != (int)SCROLL_TYPE.NONE;
	}

	// **************************************************
	//     移動範囲を指定内におさめる
	// **************************************************
	private Vector3 CheckScrollArea( bool _overFlg = false )
	{
		// Clamps the object's current local position; see the overload for the bounds.
		return CheckScrollArea(scrollObj.transform.localPosition,_overFlg );
	}

	/// <summary>
	/// 指定座標がスクロール範囲内にあるか判定！
	/// </summary>
	/// <param name="_pos">指定座標</param>
	/// <param name="_overFlg">オーバー許容があるかどうかのフラグ</param>
	/// <returns></returns>
	private Vector3 CheckScrollArea( Vector3 _pos, bool _overFlg = false)
	{
		// With the flag, the range widens by scrollOverLength on each side; without it, clamping
		// is to the exact range.
		if( _overFlg )
		{
			scrollOverLengthTemp = scrollOverLength;
		}
		else
		{
			scrollOverLengthTemp.x = 0;
			scrollOverLengthTemp.y = 0;
			scrollOverLengthTemp.z = 0;
		}

		// Working on the shared TouchManager vector; each check is per axis and only for active
		// axes, leaving the others untouched.
		TouchManager.Instance.mCalcVector3 = _pos;

		if( scrollTypeVertical == SCROLL_TYPE.UP )
		{
			if( TouchManager.Instance.mCalcVector3.y > GetEndAnchorLocalPos().y + scrollOverLengthTemp.y )
			{
				TouchManager.Instance.mCalcVector3.y = GetEndAnchorLocalPos().y + scrollOverLengthTemp.y;
			}
			else if( TouchManager.Instance.mCalcVector3.y < startPos.y - scrollOverLengthTemp.y )
			{
				TouchManager.Instance.mCalcVector3.y = startPos.y - scrollOverLengthTemp.y;
			}
		}
		else if( scrollTypeVertical == SCROLL_TYPE.DOWN )
		{
			if( TouchManager.Instance.mCalcVector3.y < GetEndAnchorLocalPos().y - scrollOverLengthTemp.y )
			{
				TouchManager.Instance.mCalcVector3.y = GetEndAnchorLocalPos().y - scrollOverLengthTemp.y;
			}
			else if( TouchManager.Instance.mCalcVector3.y > startPos.y + scrollOverLengthTemp.y )
			{
				TouchManager.Instance.mCalcVector3.y = startPos.y + scrollOverLengthTemp.y;
			}
		}

		if( scrollTypeHorizon == SCROLL_TYPE.LEFT )
		{
			if( TouchManager.Instance.mCalcVector3.x < GetEndAnchorLocalPos().x - scrollOverLengthTemp.x )
			{
				TouchManager.Instance.mCalcVector3.x = GetEndAnchorLocalPos().x - scrollOverLengthTemp.x;
			}
			else if( TouchManager.Instance.mCalcVector3.x > startPos.x + scrollOverLengthTemp.x )
			{
				TouchManager.Instance.mCalcVector3.x = startPos.x + scrollOverLengthTemp.x;
			}
		}
		else if( scrollTypeHorizon == SCROLL_TYPE.RIGHT )
		{
			if( TouchManager.Instance.mCalcVector3.x > GetEndAnchorLocalPos().x + scrollOverLengthTemp.x)
			{
				TouchManager.Instance.mCalcVector3.x = GetEndAnchorLocalPos().x + scrollOverLengthTemp.x;
			}
			else if( TouchManager.Instance.mCalcVector3.x < startPos.x - scrollOverLengthTemp.x )
			{
				TouchManager.Instance.mCalcVector3.x = startPos.x - scrollOverLengthTemp.x;
			}
		}

		if( scrollTypeDepth == SCROLL_TYPE.FAR )
		{
			if( TouchManager.Instance.mCalcVector3.z > GetEndAnchorLocalPos().z + scrollOverLengthTemp.z )
			{
				TouchManager.Instance.mCalcVector3.z = GetEndAnchorLocalPos().z + scrollOverLengthTemp.z;
			}
			else if( TouchManager.Instance.mCalcVector3.z < startPos.z - scrollOverLengthTemp.z )
			{
				TouchManager.Instance.mCalcVector3.z = startPos.z - scrollOverLengthTemp.z;
			}
		}
		else if( scrollTypeDepth == SCROLL_TYPE.NEAR )
		{
			if( TouchManager.Instance.mCalcVector3.z < GetEndAnchorLocalPos().z - scrollOverLengthTemp.z )
			{
				TouchManager.Instance.mCalcVector3.z = GetEndAnchorLocalPos().z - scrollOverLengthTemp.z;
			}
			else if( TouchManager.Instance.mCalcVector3.z > startPos.z + scrollOverLengthTemp.z )
			{
				TouchManager.Instance.mCalcVector3.z = startPos.z + scrollOverLengthTemp.z ;
			}
		}

		// Vector3 is a struct, so callers get a copy and later scratch use does not change it.
		return TouchManager.Instance.mCalcVector3;
	}

	// **************************************************
	//     スクロール時の停止アンカー座標
	// **************************************************
	public void SetAutoScrollAnchor( Transform[] _checkObj )
	{
		// Transform positions are used as offsets from startPos; endPos and maxScrollLength keep
		// their earlier values.
		autoScrollAnchor		= new Vector3[_checkObj.Length];
		autoScrollAnchorBuf		= new Vector3[autoScrollAnchor.Length];

		for( int i = 0; i < autoScrollAnchor.Length; i++  )
		{
			autoScrollAnchor[i] = _checkObj[i].transform.localPosition;
		}
	}

	// **************************************************
	//     スクロール時の停止アンカー座標
	// **************************************************
	public void SetAutoScrollAnchor( Vector3[] _checkPos )
	{
		autoScrollAnchor		= new Vector3[_checkPos.Length];
		autoScrollAnchorBuf		= new Vector3[autoScrollAnchor.Length];

		for( int i = 0; i < autoScrollAnchor.Length; i++  )
		{
			autoScrollAnchor[i] = _checkPos[i];
		}
	}

	// **************************************************
	//     スクロール時の停止アンカー座標
	// **************************************************
	public void SetAutoScrollAnchor( Vector3[] _checkPos, int _num )
	{
		// Copies only the first _num entries, so _num must not exceed _checkPos.Length.
		autoScrollAnchor		= new Vector3[_num];
		autoScrollAnchorBuf		= new Vector3[_num];

		for( int i = 0; i < autoScrollAnchor.Length; i++  )
		{
			autoScrollAnchor[i] = _checkPos[i];
		}
	}

	// **************************************************
	//     状態確認
	// **************************************************
	private int CheckNowScrollAnchorNo()
	{
		// Absolute anchor positions; inactive axes take the object's own value so they add nothing
		// to the distance.
		for( int i = 0; i < autoScrollAnchor.Length; i++ )
		{
			autoScrollAnchorBuf[i] = autoScrollAnchor[i] + startPos;
			if( scrollTypeVertical == SCROLL_TYPE.NONE ) autoScrollAnchorBuf[i].y = scrollObj.transform.localPosition.y;
			if( scrollTypeHorizon == SCROLL_TYPE.NONE ) autoScrollAnchorBuf[i].x = scrollObj.transform.localPosition.x;
			if( scrollTypeDepth == SCROLL_TYPE.NONE ) autoScrollAnchorBuf[i].z = scrollObj.transform.localPosition.z;
		}

		nowAnchorNoTemp = nowAnchorNo;
		// The search starts at the full range length, and <= lets later anchors win ties. At x
		// -150 between anchors 0 and -300, both are 150 away and index 1 is chosen. If no anchor
		// is that close, or there are none, the previous index is kept.
		autoScrollAnchorDistance = maxScrollLength.magnitude;
		for( int i = 0; i < autoScrollAnchor.Length; i++ )
		{
			if( ( autoScrollAnchorBuf[ i ] - scrollObj.transform.localPosition ).magnitude <= autoScrollAnchorDistance )
			{
				autoScrollAnchorDistance = ( autoScrollAnchorBuf[i] - scrollObj.transform.localPosition).magnitude;
				nowAnchorNoTemp = i;
			}
		}

		return nowAnchorNoTemp;
	}

	/// <summary>
	/// Fraction of the range covered: 0 at startPos and 1 at endPos, signed for direction.
	/// Overshoot goes past 1: LEFT with start 0, end -600 and x -610 gives about 1.017. A zero span
	/// divides by 1 and returns the raw distance.
	/// </summary>
	public float GetNowScrollPer( SCROLL_DIR _dir, SCROLL_TYPE _type )
	{
		switch( _dir )
		{
		case SCROLL_DIR.HORIZONTAL:
			if( _type == SCROLL_TYPE.LEFT )
			{
				return ( startPos.x - scrollObj.transform.localPosition.x )/ ( maxScrollLength.x == 0 ? 1.0f: maxScrollLength.x );
			}
			else
			{
				return ( scrollObj.transform.localPosition.x - startPos.x )/ ( maxScrollLength.x == 0 ? 1.0f: maxScrollLength.x );
			}
		case SCROLL_DIR.VERTIVAL:
			if( _type == SCROLL_TYPE.UP )
			{
				return ( scrollObj.transform.localPosition.y - startPos.y )/ ( maxScrollLength.y == 0 ? 1.0f: maxScrollLength.y );
			}
			else
			{
				return ( startPos.y - scrollObj.transform.localPosition.y )/ ( maxScrollLength.y == 0 ? 1.0f: maxScrollLength.y );
			}
		case SCROLL_DIR.BACK:
			if( _type == SCROLL_TYPE.FAR )
			{
				return ( scrollObj.transform.localPosition.z - startPos.z )/ ( maxScrollLength.z == 0 ? 1.0f: maxScrollLength.z );
			}
			else
			{
				return ( startPos.z - scrollObj.transform.localPosition.z )/ ( maxScrollLength.z == 0 ? 1.0f: maxScrollLength.z );
			}
		}

		// Reached only for a value outside the three defined directions.
		return 0.0f;
	}

	/// <summary>
	/// スクロールさせたい距離を割合で入力 ( 同期処理推奨 )
	/// </summary>
	/// <param name="_dir"></param>
	/// <param name="_percent"></param>
	public void SetScrollPosPer( SCROLL_DIR _dir, float _percent )
	{
		// The inverse of GetNowScrollPer, using this instance's configured direction, not a
		// parameter, and with no clamping. RIGHT with start x 100, span 400 and 0.25 sets x to
		// 200.
		switch( _dir )
		{
		case SCROLL_DIR.HORIZONTAL:
			if( scrollTypeHorizon == SCROLL_TYPE.LEFT )
			{
				scrollObj.transform.SetLocalPositionX( startPos.x - (maxScrollLength.x*_percent) );
			}
			else if( scrollTypeHorizon == SCROLL_TYPE.RIGHT )
			{
				scrollObj.transform.SetLocalPositionX( startPos.x + (maxScrollLength.x*_percent) );
			}
			break;
		case SCROLL_DIR.VERTIVAL:
			if( scrollTypeVertical == SCROLL_TYPE.UP )
			{
				scrollObj.transform.SetLocalPositionY( startPos.y + (maxScrollLength.y*_percent) );
			}
			else if( scrollTypeVertical == SCROLL_TYPE.DOWN )
			{
				scrollObj.transform.SetLocalPositionY( startPos.y - (maxScrollLength.y*_percent) );
			}
			break;
		case SCROLL_DIR.BACK:
			if( scrollTypeDepth == SCROLL_TYPE.FAR )
			{
				scrollObj.transform.SetLocalPositionZ( startPos.z + (maxScrollLength.z*_percent) );
			}
			else if( scrollTypeDepth == SCROLL_TYPE.NEAR )
			{
				scrollObj.transform.SetLocalPositionZ( startPos.z - (maxScrollLength.z*_percent) );
			}
			break;
		}
	}

	public void SetScrollObjPos( Vector3 _pos )
	{
		SetScrollObjPos( _pos.x, _pos.y, _pos.z );
	}

	/// <summary>
	/// An immediate jump, clamped without overshoot, with no state change. Start and complete
	/// callbacks both run synchronously, and the anchor index is refreshed at once.
	/// </summary>
	public void SetScrollObjPos( float _x, float _y, float _z )
	{
		autoScrollPos.x = _x;
		autoScrollPos.y = _y;
		autoScrollPos.z = _z;

		Debug.Log("スクロールオブジェクト座標設定 : autoScrollPos = " + autoScrollPos );
		autoScrollPos = CheckScrollArea(autoScrollPos,false);

		if( scrollStartCallBack != null )
		{
			scrollStartCallBack();
		}
		Debug.Log("スクロールオブジェクト座標設定 : autoScrollPos = " + autoScrollPos );
		scrollObj.transform.localPosition = autoScrollPos;
		nowAnchorNo = CheckNowScrollAnchorNo();

		if( scrollCompleteCallBack != null )
		{
			scrollCompleteCallBack();
		}
	}

	// **************************************************
	//     強制的に指定座標位置へ移動
	// **************************************************
	public void ForcingMove( Vector3 _pos )
	{
		ForcingMove( _pos.x, _pos.y, _pos.z );
	}

	/// <summary>
	/// The target is an absolute local position, clamped without overshoot; StateAutoScroll later
	/// replaces components of inactive axes with current ones.
	/// </summary>
	public void ForcingMove( float _x, float _y, float _z )
	{
		autoScrollPos.x = _x;
		autoScrollPos.y = _y;
		autoScrollPos.z = _z;

		autoScrollPos = CheckScrollArea(autoScrollPos,false);

		if( scrollStartCallBack != null )
		{
			scrollStartCallBack();
		}

		SetState(StateAutoScroll);
	}

	// **************************************************
	//     強制的に指定アンカー座標位置へ移動
	// **************************************************
	public void ForcingMove( int _anchorNo )
	{
		// Out-of-range indices only log and are then clamped: -1 becomes 0, and 5 with three
		// anchors becomes 2. An anchor array with at least one entry is expected.
		if( _anchorNo < 0 || _anchorNo >= autoScrollAnchor.Length )
		{
			Debug.Log( "アンカーがありません" );
		}

		if( scrollStartCallBack != null )
		{
			scrollStartCallBack();
		}

		_anchorNo = Mathf.Min( Mathf.Max( _anchorNo, 0 ), autoScrollAnchor.Length - 1 );

		// The stored anchor offset is added to startPos to give the local target.
		autoScrollPos = autoScrollAnchor[_anchorNo] + startPos;

		SetState(StateAutoScroll);
	}

	// **************************************************
	//     無効フラグの設定
	// **************************************************
	public void SetDisableFlg( bool _flg )
	{
		// Stops only StateScrollCheck; Update still follows the bar.
		isDisable = _flg;
	}

	static public void SetAllDisableFlg( bool _flg )
	{
		isAllDisable = _flg;
	}

	// **************************************************
	//     スクロールしているかどうかの確認するフラグ
	// **************************************************
	/// <summary>スクロールしているかどうか</summary>
	public bool IsScrollFlg()
	{
		return isScroll;
	}

	/// <summary>ボタンが有効かどうか　UI用</summary>
	public bool IsButtonInvalid()
	{
		// True while dragging or once the object is more than 5 units from where the last press
		// began, so taps after a small drag can be ignored.
		return IsScrollFlg() || GetScrollLength() > 5.0f;
	}

	/// <summary>スクロールバーのノブ操作中かどうか</summary>
	public bool IsTouchScrollBarKnob()
	{
		return isTouchScrollBarKnob;
	}

	/// <summary>スクロールをわずかでも行ったかどうか</summary>
	public bool IsScrollMove()
	{
		// Same distance as GetScrollLength, with a threshold of 50.
		return TouchManager.Instance.Length( touchDownObjPos, scrollObj.transform.localPosition ) >= 50.0f;
	}

	// **************************************************
	//     オーバーしているかどうか
	// **************************************************
	public bool IsOverScroll( SCROLL_TYPE _flg )
	{
		// Reads the bits from the last IsOutScrollArea call, which runs only in StateScrollCheck
		// frames that aren't disabled.
		return ( isOver & (int)_flg ) != (int)SCROLL_TYPE.NONE;
	}

	public int IsOverScrollFlg()
	{
		return isOver;
	}

	public int GetNowAnchorNo()
	{
		return nowAnchorNo;
	}

	public float GetScrollLength()
	{
		return TouchManager.Instance.Length(touchDownObjPos,scrollObj.transform.localPosition);
	}

	// **************************************************
	//     ローカルのスクロール位置の設定
	// **************************************************
	public void SetEndAnchorPos( Vector3 _localPos )
	{
		SetEndAnchorPos(_localPos.x, _localPos.y, _localPos.z);
	}

	public void SetEndAnchorPos( float _localx, float _localy, float _localz )
	{
		// With an endAnchor, the anchor object is moved too and its resulting local position
		// becomes endPos.
		if( endAnchor != null )
		{
			endAnchor.transform.SetLocalPosition( _localx, _localy, _localz );

			endPos = endAnchor.transform.localPosition;
		}
		else
		{
			endPos.x = _localx;
			endPos.y = _localy;
			endPos.z = _localz;
		}
		// Span recomputed from the existing startPos, so later percentages use the new range.
		maxScrollLength.x = Mathf.Abs( endPos.x - startPos.x );
		maxScrollLength.y = Mathf.Abs( endPos.y - startPos.y );
		maxScrollLength.z = Mathf.Abs( endPos.z - startPos.z );

		if( scrollBarManager != null )
		{
			// Resets the knob to 0 whatever the position; the next Update overwrites it unless the
			// knob is held.
			scrollBarManager.SetKnobValue(0);
		}
	}

	// **************************************************
	//     ローカルのスクロールアンカー取得
	// **************************************************
	public Vector3 GetEndAnchorLocalPos()
	{
		return endPos;
	}

	// **************************************************
	//     スクロール対象取得
	// **************************************************
	public Transform GetScrollObj()
	{
		return scrollObj.transform;
	}

	public Transform GetScrollObjParent()
	{
		return scrollObjParent;
	}

	public Vector3 GetScrollObjRootPos()
	{
		// World position of scrollObj's parent, so the object must have one.
		return scrollObjParent.position;
	}

	// =============================
	//        その他
	// =============================

	/// <summary>
	/// 各要素の設定
	/// </summary>
	private void SettingsScrollPos()
	{

	}

	public void SetIsUnscaledDeltaTime( bool _isUnscale )
	{
		mIsUnscaledDeltaTime = _isUnscale;
	}

	/// <summary>
	/// スクロール開始時のコールバック登録
	/// </summary>
	/// <param name="_callBack"></param>
	public void SetScrollStartCallBack( Action _callBack )
	{
		// Fired on drag start, knob press, SetScrollObjPos and both ForcingMove forms.
		scrollStartCallBack = _callBack;
	}

	/// <summary>
	/// スクロール完了時のコールバック登録
	/// </summary>
	/// <param name="_callBack"></param>
	public void SetScrollCompleteCallBack( Action _callBack )
	{
		scrollCompleteCallBack = _callBack;
	}

	/// <summary>
	/// バー機能のあるスクロールバーの表示非表示操作
	/// </summary>
	/// <param name="_show"></param>
	public void ShowScrollBar( bool _show )
	{
		if( scrollBarManager != null )
		{
			// Hides or shows the whole bar GameObject; the manager keeps its reference either way.
			scrollBarManager.gameObject.SetActive( _show );
		}
	}

	// =============================
	//   インスペクタ制御
	// =============================
	
	void OnDrawGizmos()
	{
		// Same rectangle as the press test in ScrollOperation, drawn filled and then as a wire
		// outline.
		if( isShowTouchArea )
		{

			scrollTouchAreaCenterBuf.x = this.transform.position.x + scrollTourchArea.right - ( ( scrollTourchArea.right - scrollTourchArea.left )*0.5f );
			scrollTouchAreaCenterBuf.y = this.transform.position.y + scrollTourchArea.top - ( ( scrollTourchArea.top - scrollTourchArea.bottom )*0.5f );
			scrollTouchAreaCenterBuf.z = this.transform.position.z;

			scrollTouchAreaSizeBuf.x = scrollTourchArea.right - scrollTourchArea.left;
			scrollTouchAreaSizeBuf.y = scrollTourchArea.top - scrollTourchArea.bottom;
			scrollTouchAreaSizeBuf.z = 0;

			Gizmos.color = gizmosColor;
			Gizmos.DrawCube( scrollTouchAreaCenterBuf, scrollTouchAreaSizeBuf );
			Gizmos.color = gizmosWireColor;
			Gizmos.DrawWireCube( scrollTouchAreaCenterBuf, scrollTouchAreaSizeBuf );
		}

		if( isShowScrollEndPos )
		{
			if( endAnchor != null )
			{
				// The end marker is a sphere of radius 10. Without endAnchor, endPos is added as
				// an offset to a world position.
				Gizmos.DrawSphere( endAnchor.transform.position, 10 );
			}
			else if( scrollObj != null )
			{
				Gizmos.DrawSphere( scrollObj.transform.position + endPos, 10 );
			}
			else
			{
				Gizmos.DrawSphere( this.transform.position + endPos, 10 );
			}
		}
	}
}
