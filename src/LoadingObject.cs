/*
 * Each time the object is enabled, it draws a random number and uses it to choose one of five
 * loading sprites for the sprite controller.
 */
using UnityEngine;

/// <summary>
/// ローディングのオブジェクト.
/// </summary>
public class LoadingObject : MonoBehaviour
{
    // ----------------------------------------
    // Serialize variable

    // ----------------------------------------
    [SerializeField] tk2dSpriteController mSprite;

    // ----------------------------------------
    // Private variable

    /// <summary>
    /// オブジェクト出現ランダム判定用.
    /// </summary>
    private int mCreateRand;

    // 出現処理値.
    private readonly int[] CREATE_PERCENT = new int[] { 70, 80, 85, 88, 100 }; // 要素数5.

    // ----------------------------------------


	/// <summary>スタート.</summary>
	void Start()
	{
	}


    /// <summary>アクティブ.</summary>
    private void OnEnable()
    {
        // The int overload of Random.Range excludes its maximum, so the draw is 0–99.
        mCreateRand = Random.Range(0, 100);
        Debug.Log("mCreateRand = " + mCreateRand);
        for (int i = 0; i < CREATE_PERCENT.Length; i++)
        {
            // The thresholds are cumulative: 0–70 gives loading_obj_0, 71–80 gives _1, 81–85 gives
            // _2, 86–88 gives _3 and 89–99 gives _4. For example, 83 fails at 70 and 80 and
            // matches at 85, giving loading_obj_2. Because the last threshold is 100, every draw
            // matches.
            if ( mCreateRand <= CREATE_PERCENT[i] )
            {
                Debug.Log ("Create No = " + i);
                mSprite.TextureName = "loading_obj_" + i; break;
            }
        }
    }


}
