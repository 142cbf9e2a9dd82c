/*
 * Fills one result-screen row for a single rank. It puts the rank and player-number digits into
 * the sprite names, shrinks every row except first place, and reports a half-height that matches
 * that scaling.
 */
using UnityEngine;
using TMPro;

// =======================================================================
// 
// スコア情報クラス
// 
// =======================================================================
public class ResultPlayerRank : MonoBehaviour
{  
    // 順位
    [SerializeField, Header("順位")]
    tk2dSpriteController rank;
    [SerializeField, Header("プレイヤー番号")]
    tk2dSpriteController playerNo;
    [SerializeField, Header("スコア")]
    NumberSpriteManager score;

    // 画像縦幅
    float heightHalf = 52.5f;

    // ==========================================================================
    // 
    // 初期化処理
    // 
    // ==========================================================================
    public void Init(int _rank, int _playerNo, int _score)
    {
        // 順位を入れる
        rank.TextureName = rank.TextureName.Replace("0", _rank.ToString());

        // プレイヤー番号を入れる(敵だったら4)
        if (!SingletonCustom<MainPlayerManager>.Instance.IsPlayer(_playerNo))
        {
            // Any number that MainPlayerManager does not report as a player shows the "4" sprite.
            // Replace swaps every "0" in the texture name.
            playerNo.TextureName = playerNo.TextureName.Replace("0", "4");
        }
        else
        {
            // For a player, the number itself is written in; for example, player 2 turns each "0"
            // into "2".
            playerNo.TextureName = playerNo.TextureName.Replace("0", _playerNo.ToString());
        }

        // 1位以外はサイズを下げる
        if (_rank != 0)
        {
            // Rank 0 is first place; every other rank is drawn at 0.825 scale, the same factor
            // GetHeightHalf uses.
            rank.SetScale(0.825f);
            playerNo.SetScale(0.825f);
        }

        score.SetNumber(_score.ToString(), _rank == 0 ? 0.8f : 0.65f, -1, NumberSpriteManager.FONT_TYPE.MAX);
    }

    // thisの画像の高さを2で割ったものを返す
    public float GetHeightHalf(int _rank = 0)
    {
        // Rank 0 gives 52.5; any other rank gives 52.5 × 0.825 = 43.3125.
        if (_rank == 0)
            return heightHalf; // 1位
        else
            return heightHalf * 0.825f; // 1位以外
    }
}
