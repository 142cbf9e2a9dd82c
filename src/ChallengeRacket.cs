using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Challenge-mode racket that keeps the base Racket setup and exposes the serve point.
/// </summary>
public class ChallengeRacket : Racket {

    [SerializeField, Header("レシーブエフェクト")]
    private GameObject effectReceiveDefault;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 通常レシーブエフェクト再生
    /// </summary>
    private void PlayEffectReceiveDefault()
    {

    }

    /// <summary>
    /// サーブ状態セット
    /// </summary>
    public void SetServe()
    {
    }

    /// <summary>
    /// フレーム再生時更新
    /// </summary>
    private void FixedUpdate()
    {
        
    }

    /// <summary>
    /// 通常状態更新
    /// </summary>
    private void Update() {
    }

    /// <summary>
    /// 移動先を設定
    /// </summary>
    private void FixControl() {
    }

    /// <summary>
    /// Returns the world position of the serve point inherited from Racket.
    /// </summary>
    public Vector3 GetServePoint()
    {
        return servePoint.position;
    }

}
