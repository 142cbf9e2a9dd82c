/*
 * Holds app-wide constants: zero-padding format strings, version numbers, store links, share text,
 * camera size and a texture name suffix. It also reads the chosen language from PlayerPrefs.
 */
using UnityEngine;

public class Define
{
    #region Displayフォーマット文字列
    /// <summary>
    /// These are composite format strings that pad numbers with zeros; for example, FORMAT_ZERO_3
    /// formats 7 as "007".
    /// </summary>
    public static readonly string FORMAT_ZERO_1 = "{0:0}";
    public static readonly string FORMAT_ZERO_2 = "{0:00}";
    public static readonly string FORMAT_ZERO_3 = "{0:000}";
    public static readonly string FORMAT_ZERO_4 = "{0:0000}";
    #endregion

    public const int REVIEW_VERSION_NO = 0;

    public const int APP_VERSION_NO_ANDROID = 0;

    public const int APP_VERSION_NO_IOS = 0;

    //ストア用URL
    public static readonly string URL_ANDROID_STORE = "market://details?id=com.example.bowlingondesk";
    public static readonly string URL_IOS_STORE     = "https://itunes.apple.com/jp/app/idYOUR_APP_ID?l=ja&ls=1&mt=8";

    //お知らせのシェアボタン用
    public static readonly string SHARE_TEXT = "[新作アプリ] 机でボウリング\n新感覚のボウリングアプリ！目指せパーフェクト！\n";

    public static readonly float CAMERA_DEF_SIZE = 95.0f;

    public static string TEXTURE_ENGLISH_NAME = "_English";

    //判定に利用している番号
    public enum Language
    {
        Japanese   = 0,     // 日本語
        English    = 1,     // 英語
        Korean     = 2,
    }

    public static bool IsEnglishLanguage()
    {
        // A missing LanguageNo key counts as Japanese, and any other stored number, Korean
        // included, counts as English.
        int languageNo = PlayerPrefs.GetInt("LanguageNo", (int)Define.Language.Japanese);
        return languageNo != (int)Define.Language.Japanese;
    }

    public static Define.Language GetLanguage()
    {
        // The stored int is cast as is, and a missing key gives Japanese.
        return (Define.Language)PlayerPrefs.GetInt("LanguageNo", (int)Define.Language.Japanese);
    }
}
