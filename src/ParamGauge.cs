/*
 * Sizes a sliced-sprite gauge bar from a value and keeps its height unchanged.
 */
using UnityEngine;

/// <summary>
/// パラメーターのゲージ管理
/// </summary>
public class ParamGauge : MonoBehaviour
{
    /// <summary>
    /// ゲージの最大の長さ
    /// </summary>
    [SerializeField]
    [Header("ゲージの最大の長さ")]
    float gaugeMaxLength;

    /// <summary>
    /// ゲージ
    /// </summary>
    [SerializeField]
    [Header("ゲージ")]
    tk2dSlicedSprite gauge;

    /// <summary>
    /// ゲージの最小サイズ
    /// </summary>
    const float MIN_GAUGE_SIZE = 10.0f;

    /// <summary>
    /// 受け取ったデータをパラメータ数に合わせて, ゲージをサイズのセット
    /// </summary>
    /// <param name="_param">受け取ったデータ</param>
    public void SetData(float _param)
    {
        // The width is the value times half the maximum, then clamped to at least 10 and at most
        // gaugeMaxLength. With a maximum of 200, a value of 1 gives 100, 3 gives 200 and 0.05
        // gives 10. The upper clamp runs last, so it wins when gaugeMaxLength is below 10.
        gauge.dimensions = new Vector2(_param * (gaugeMaxLength / 2.0f), gauge.dimensions.y);
        if (gauge.dimensions.x < MIN_GAUGE_SIZE)
        {
            gauge.dimensions = new Vector2(MIN_GAUGE_SIZE, gauge.dimensions.y);
        }

        if (gauge.dimensions.x > gaugeMaxLength)
        {
            gauge.dimensions = new Vector2(gaugeMaxLength, gauge.dimensions.y);
        }
    }
}
