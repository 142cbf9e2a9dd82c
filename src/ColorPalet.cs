using UnityEngine;

/// <summary>
/// The colours are writable static fields, so assigning one changes it for every later use.
/// </summary>
public class ColorPalet
{
    //成長度の関係で弊社指定のカラー
    public static Color purple     = new Color(0.7f,0,1.0f,1.0f);    // 紫   忍耐強い・夢・信念

    //通常のカラー属性
    public static Color red        = Color.red;         // 赤  感情・動き・エネルギー
    public static Color blue       = Color.blue;        // 青  落ち着き・知的
    public static Color white      = Color.white;       // 白  純粋・正直
    public static Color green      = Color.green;       // 緑  やすらぎ・コントロール
    public static Color lightgreen = new Color(0.6f,1.0f,0,1.0f);    // 黄緑 陽気・ポジティブ
    public static Color yellow     = Color.yellow;      // 黄  創造・地味
    public static Color gray       = Color.gray;        // 灰  妥協
    public static Color cyan       = Color.cyan;        // 水  調和
    public static Color magenta    = Color.magenta;     // 洋紅 エレガント
    public static Color orange     = new Color(1,0.6f,0.35f,1.0f);     // 橙  ダイナミック
    public static Color lightblue  = new Color(0.3f,0.90f,1,1.0f);     // 空  空気・軽やか
    public static Color black      = Color.black;       // 黒  強い・大人っぽい

    
    /// <summary>
    /// _color is hex without '#', e.g. ("Strike","FF0000") gives
    /// &lt;color=#FF0000&gt;Strike&lt;/color&gt;.
    /// </summary>
    public static string ConvertColor(string _text,string _color)
    {
        return "<color=#" + _color + ">" + _text + "</color>";
    }

}
