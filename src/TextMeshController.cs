/*
 * Sets a TextMesh to English text and character size each time the object is enabled, and
 * otherwise restores the values captured on first access.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMeshController : MonoBehaviour {

    private TextMesh textMesh;

    [SerializeField]
    [Header( "英語変換" )]
    private bool IS_ENGLISH_CHANGE = false;

    [SerializeField]
    [Header( "英語時文字" )]
    private string ENGLISH_TEXT;

    /// <summary>
    /// フォントサイズの英語設定
    /// </summary>
    [SerializeField]
    [Header( "英語時サイズ" )]
    private float ENGLISH_SIZE = -1;

    private string textDef;
    private float sizeDef;

    void OnEnable() {
        if( IS_ENGLISH_CHANGE && Define.IsEnglishLanguage() ) {
            Instance.text = ENGLISH_TEXT;
            Instance.characterSize = ENGLISH_SIZE;
        } else {
            Instance.text = textDef;
            Instance.characterSize = sizeDef;
        }
    }

    public TextMesh Instance {
        get {
            if( textMesh == null ) {
                textMesh = gameObject.GetComponent<TextMesh>();
                // Defaults are read on the first access, normally the first OnEnable, before
                // anything is changed; text later set through Text is overwritten by them when the
                // object is enabled again outside English mode.
                textDef = textMesh.text;
                sizeDef = textMesh.characterSize;
                // A negative size means unset and takes the default, so -1 with a default of 0.1
                // keeps 0.1 in English.
                if( ENGLISH_SIZE < 0 ) {
                    ENGLISH_SIZE = sizeDef;
                }
            }
            return textMesh;
        }
    } // Instance

    public string Text {
        get {
            return Instance.text;
        }
        set {
            Instance.text = value;
        }
    }
} // class TextMeshController
