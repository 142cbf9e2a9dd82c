/*
 * Shows or hides a debug overlay according to mDebugTool. When it is on, it updates an FPS readout
 * about twice a second, and SetDebugText writes free text to the second label.
 */
using UnityEngine;

public class DebugTool : SingletonCustom<DebugTool>
{
	public bool mDebugTool;			// デバッグツールの立ち上げ(true:立上げ / false:閉じる)
	private float mOldTime;
	private int mFrame;
	private const float INTERVAL = 0.5f;

	public tk2dTextMesh mFPS;
	public tk2dTextMesh mDebugText;

	//--------------------------------------------------
	//--------------------------------------------------
    /// <summary>
    /// 開始処理
    /// </summary>
	void Start()
	{
		//--------------------
		// 初期値を記憶
		this.gameObject.SetActive(mDebugTool);
		mFPS.gameObject.SetActive(mDebugTool);
		mDebugText.gameObject.SetActive(mDebugTool);

		mOldTime = Time.realtimeSinceStartup;
	}

    /// <summary>
    /// 更新処理
    /// </summary>
	void Update()
	{
		//--------------------
		if(!mDebugTool) return;

		//--------------------
		// FPS表示
		mFrame++;
		// Real time is used so that time scale does not skew the rate; for example, 30 frames over
		// 0.5 s shows 60.
		float sa = Time.realtimeSinceStartup - mOldTime;

		if (sa >= INTERVAL)
		{
			mFPS.text = "FPS : " + (mFrame / sa);
			mOldTime = Time.realtimeSinceStartup;
			mFrame = 0;
		}
	}

    /// <summary>
    /// デバッグテキストの文字セット
    /// </summary>
    /// <param name="_text">文字</param>
    public void SetDebugText(string _text)
	{
		mDebugText.text = _text;
	}
}
