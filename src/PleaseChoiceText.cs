using UnityEngine;

/// <summary>
/// 「えらんで！」テキスト管理クラス
/// </summary>
public class PleaseChoiceText : MonoBehaviour
{
    /// <summary>
    /// えらんで!テキスト
    /// </summary>
    [SerializeField]
    [Header("テキスト")]
    private tk2dSpriteController pleaseText;

    /// <summary>
    /// えらんでの後ろの背景
    /// </summary>
    [SerializeField]
    [Header("背景")]
    private tk2dSlicedController back;

    /// <summary>
    /// テキストの初期位置
    /// </summary>
    private Vector3 textDefLocalPos;

    /// <summary>
    /// えらんでテキストの名前
    /// </summary>
    private string pleaseTextBaseName = string.Empty;

    private void Awake()
    {
        // The start position is captured once so repeated calls reset to it instead of
        // accumulating the -10 offset.
        textDefLocalPos = pleaseText.transform.localPosition;
        pleaseTextBaseName = pleaseText.TextureName.Replace("0", string.Empty);
    }

    /// <summary>
    /// プレイヤーの情報のセット
    /// </summary>
    /// <param name="_no">プレイヤー番号</param>
    public void SetPlayer(int _no)
    {
        // The base name is built once from the initial sprite name with every "0" removed. It is
        // captured in Awake, so SetChoiceStage running before the first SetPlayer does not
        // change it.
        if(pleaseTextBaseName == string.Empty)
        {
            pleaseTextBaseName = pleaseText.TextureName.Replace("0", string.Empty);
        }

        pleaseText.TextureName = pleaseTextBaseName + _no.ToString();
        pleaseText.transform.localPosition = textDefLocalPos;
        // _no indexes both PlayerColor and the sprite name suffix.
        back.Color = GameDataParams.PlayerColor[_no];
    }

    /// <summary>
    /// ステージ選択の時の演出にセットする
    /// </summary>
    public void SetChoiceStage()
    {
        pleaseText.TextureName = "tex_font_push_lane_select";
        pleaseText.transform.localPosition = textDefLocalPos;
        pleaseText.transform.AddLocalPositionX(-10.0f);
        back.Color = new Color(1.0f, 0.42352941176470588235294117647059f, 0.039215686274509803921568627451f);
    }
}
