/*
 * Scrolls a Text leftward as a ticker, after a start delay, when its preferred width exceeds its
 * rect width. Enabling the component or changing the text resets it to the start position and
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 広告テキストのスクロール
/// </summary>
public class NativeAdTextScroll : MonoBehaviour {

	[SerializeField, Header("タイトルテキスト")]
	private Text mText = null;

	[SerializeField, Header("スクロール速度")]
	private float SCROLL_SPEED;
	[SerializeField, Header("初期遅延時間")]
	private float START_INTERVAL;

	private float mTextLength;
	private float mPosXDef;
	private float mStartInterval;
	private string mShowText;

	/// <summary>
	/// 起動
	/// </summary>
	private void Awake () {
		
		mPosXDef = mText.rectTransform.localPosition.x;
	}

	/// <summary>
	/// アクティブ化
	/// </summary>
	private void OnEnable () {
		
		mStartInterval = START_INTERVAL;
		mShowText = mText.text;
		
		mText.rectTransform.localPosition = new Vector3( mPosXDef, 0.0f, mText.rectTransform.localPosition.z );
	}

	private void Update () {
		
		if( mShowText != mText.text ){
			mStartInterval = START_INTERVAL;
			mShowText = mText.text;
			
			mText.rectTransform.localPosition = new Vector3( mPosXDef, 0.0f, mText.rectTransform.localPosition.z );
			return;
		}
		
		if( mText.preferredWidth < mText.rectTransform.rect.width ){
			return;
		}
		
		if( mStartInterval >= 0.0f ){
			mStartInterval -= Time.deltaTime;
			return;
		}
		
		mText.rectTransform.Translate( -SCROLL_SPEED * Time.deltaTime, 0.0f, 0.0f );
		
		// Once the text has moved left by its full preferred width, it jumps to x equal to the
		// rect width and re-enters from the right. For example, with width 300, text 500 and start
		// 0, it wraps at -500 to 300.
		if( mText.rectTransform.localPosition.x - mPosXDef <= -mText.preferredWidth ){
			mText.rectTransform.localPosition = new Vector3( mText.rectTransform.rect.width, 0.0f, mText.rectTransform.localPosition.z );
		}
	}
}
