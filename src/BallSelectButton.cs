/*
 * Sets up one ball-selection button. SetData stores the ball's mesh and material, wires the
 * frame's click to the supplied callback with the button and ball numbers, and sets the lock
 * overlay. LateUpdate then draws the ball mesh over the button every frame. The lock state lives
 * only in whether lockObjBack is active, which SetData, SetUnlockData, Unlock and IsUnlock all
 * read or write.
 */
using UnityEngine;

/// <summary>
/// ボールの選択ボタン
/// </summary>
public class BallSelectButton : MonoBehaviour
{
	//--------------------------------------------------
	//--------------------------------------------------
	public delegate void ButtonCallBack(int _no, int _racketNo);

    /// <summary>
    ///  ボールのメッシュを入れる
    /// </summary>
    private Mesh racketMesh;

    /// <summary>
    /// ボールのマテリアルを入れる
    /// </summary>
    private Material racketMaterial;

	[SerializeField]
    [Header("フレーム")]
	tk2dButtonController frame;		// 選ぶボタン

    /// <summary>
    /// 鍵背景
    /// </summary>
    [SerializeField]
    [Header("鍵背景")]
    private GameObject lockObjBack;

    /// <summary>
    /// 鍵
    /// </summary>
    [SerializeField]
    [Header("鍵")]
    private tk2dSpriteController lockObj;

    /// <summary>
    /// ボタン番号
    /// </summary>
	int buttonNo = 0;
	
	/// <summary>
	/// ボール番号
	/// </summary>
	int ballNo = 0;

    /// <summary>
    /// ボタンのコールバック
    /// </summary>
	ButtonCallBack buttonCallBack;			// 自分の結果を返す

    //=================================================================
    // 初期化
	public void SetData(int _buttonNo, int _ballNo, Mesh _mesh, Material _mat, ButtonCallBack _buttonCallBack, bool _unlock)
    {
		racketMesh = _mesh;
        racketMaterial = _mat;
		buttonNo = _buttonNo;
		ballNo = _ballNo;
		// The lambda reads the fields when the click happens, so it reports the buttonNo and
		// ballNo held at that moment.
		frame.AddClickEvent(() => { _buttonCallBack(buttonNo, ballNo); });	// 自分がクリックされたのを返す
		// A false _unlock shows the lock background, so a locked ball gets the overlay.
		lockObjBack.SetActive(!_unlock);
        // ロックスプライトが無い場合色付きで表示
        if(GameDataParams.BALL_UNLOCK_DESC.ContainsKey(ballNo))
        {
            // For balls with an entry in BALL_UNLOCK_DESC, every "0" in the current sprite name
            // becomes "1".
            lockObj.TextureName = lockObj.TextureName.Replace("0", "1");
        }
    }

    /// <summary>
    /// ロック解除データのセット
    /// </summary>
    /// <param name="_unlock">解除状態か</param>
    public void SetUnlockData(bool _unlock)
    {
        lockObjBack.SetActive(!_unlock);
    }

    /// <summary>
    /// 後更新
    /// </summary>
    private void LateUpdate()
    {
        if (racketMesh != null && racketMaterial != null)
        {
            // Graphics.DrawMesh renders only for the current frame, so it must be issued in every
            // LateUpdate. The position is the button position plus the ball's buttonOffset, turned
            // by its eulerAngles and scaled by buttonSize, on layer 0.
            Graphics.DrawMesh(racketMesh, Matrix4x4.TRS(transform.position + GameDataParams.GetBallData(ballNo).buttonOffset, Quaternion.Euler(GameDataParams.GetBallData(ballNo).eulerAngles), GameDataParams.GetBallData(ballNo).buttonSize), racketMaterial, 0);
        }
    }

    /// <summary>
    /// ボールのロックの解除
    /// </summary>
    public void Unlock()
    {
        lockObjBack.SetActive(false);
    }

    /// <summary>
    /// ボールがアンロックされているか
    /// </summary>
    /// <returns>アンロック状態</returns>
    public bool IsUnlock()
    {
        return !lockObjBack.activeSelf;
    }

    /// <summary>
    /// ボタン取得
    /// </summary>
    /// <returns>ボタン</returns>
    public tk2dButtonController Button()
	{
		return frame;
	}
}
