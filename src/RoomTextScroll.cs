/*
 * Scrolls a UI text line leftward like a marquee. Each time the object is enabled or the text
 * changes, the text resets to its starting x, waits START_INTERVAL seconds, then moves left at
 * SCROLL_SPEED. Once it has moved far enough, it jumps to the right side and keeps scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomTextScroll : MonoBehaviour {

    // タイトルテキスト
    [SerializeField, Header("タイトルテキスト")]private Text mText;

    // スクロール速度
    [SerializeField, Header("スクロール速度")]private float SCROLL_SPEED;

    // 初期遅延時間
    [SerializeField, Header("初期遅延時間")]private float START_INTERVAL;

    // テキスト長さ
    private float mTextLength;

    // 初期位置X
    private float mPosXDef;

    // 初期遅延インターバル
    private float mStartInterval;

    // 表示する文字列
    private string mShowText;

    void Awake() {
        // The starting x is captured once in Awake, so OnEnable and text changes always reset to
        // the position from scene load.
        mPosXDef = mText.rectTransform.localPosition.x;
    }

    void OnEnable() {
        mStartInterval = START_INTERVAL;
        mShowText = mText.text;
        mText.rectTransform.localPosition = new Vector3(mPosXDef, 0f, mText.rectTransform.localPosition.z);
    }

    void Update() {

        // テキストが変わった場合は初期位置に戻す
        if (mShowText != mText.text) {
            // A changed text restarts the delay and the position; the scroll resumes on a later
            // frame.
            mStartInterval = START_INTERVAL;
            mShowText = mText.text;
            mText.rectTransform.localPosition = new Vector3(mPosXDef, 0f, mText.rectTransform.localPosition.z);
            return;
        }

        // 開始待機中
        if (mStartInterval >= 0f) {
            mStartInterval -= Time.deltaTime;
            return;
        }

        //　左へ移動
        mText.rectTransform.Translate(-SCROLL_SPEED * Time.deltaTime, 0f, 0f);

        // 左端を越えたら右端へ戻す
        if (mText.rectTransform.localPosition.x - mPosXDef <= -mText.preferredWidth * 1.2f) {
            // Example: a text 200 wide jumps after moving 240 left, to an x equal to the rect's
            // width, and scrolls in again without a new delay.
            mText.rectTransform.localPosition = new Vector3(mText.rectTransform.rect.width, 0f, mText.rectTransform.localPosition.z);
        }
    }
}
