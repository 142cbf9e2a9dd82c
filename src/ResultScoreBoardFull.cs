/*
 * Builds the full score table on the result screen, one row per member. Row 0 is set up in the
 * scene, and rows 1 and up are cloned from it and shifted downward. Init must run before
 * UpdateScore, because Init creates the frame and player-number arrays for rows 1 and up. In each
 * row the last ScoreFrame holds the total and the disconnect or foul info, and the frames before
 * it hold per-frame scores. UpdateScore then rewrites only frames that are not finished, plus the
 * total once it is no longer negative.
 */
using UnityEngine;

// =======================================================================
// 
// 得点文ボードを4人分表示する奴
// 
// =======================================================================
public class ResultScoreBoardFull : MonoBehaviour
{  
    // 位置補正
    [SerializeField, Header("オフセット")]
    float offset;
    // フレーム下端アンカー
    [SerializeField, Header("フレームアンカー")]
    Transform[] frameAnchor;

    // フレームリスト
    [System.Serializable]
    public struct FrameList
    {
        public ScoreFrame[] frames;
        public tk2dSpriteController[] playerNo;
    }
    /// <summary>
    /// Indexed by row. Only row 0 needs its frames and player numbers filled in the Inspector; rows
    /// 1 and up get new arrays in Init.
    /// </summary>
    [SerializeField, Header("フレームリスト")]
    FrameList[] frameList = new FrameList[4];

    // ==========================================================================
    // 
    // 初期化処理
    // 
    // ==========================================================================
    public void Init()
    {
        for(int i=0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++) {
            // Row 0 is handled first in this loop, so the later rows are cloned from row 0's
            // frames after those frames have had Init called.
            if(i != 0) {
                // 自分以外はボードを複製して情報を表示
                frameList[i].frames = new ScoreFrame[frameList[0].frames.Length];
                for (int j = 0; j < frameList[i].frames.Length; j++) {
                    frameList[i].frames[j] = Instantiate(frameList[0].frames[j],
                        frameList[0].frames[j].transform.position,
                        Quaternion.identity,
                        frameList[0].frames[j].transform.parent
                    );
                    // Each clone drops by offset per row and its local z grows by 5 per row; for
                    // example, row 2 moves −2 × offset in y and +10 in z.
                    frameList[i].frames[j].transform.AddLocalPosition(0, -offset * i, i*5);
                }
                frameList[i].playerNo = new tk2dSpriteController[frameList[0].playerNo.Length];
                for (int j = 0; j < frameList[i].playerNo.Length; j++) {
                    frameList[i].playerNo[j] = Instantiate(frameList[0].playerNo[j],
                        frameList[0].playerNo[j].transform.position,
                        Quaternion.identity,
                        frameList[0].playerNo[j].transform.parent
                    );
                    frameList[i].playerNo[j].transform.AddLocalPositionY(-offset * i);
                    // The cloned player-number sprite gets MemberOlder[i] in place of each "0" in
                    // its texture name, while the scores below are read by the row index i itself.
                    frameList[i].playerNo[j].TextureName = frameList[i].playerNo[j].TextureName.Replace("0", SingletonCustom<MainPlayerManager>.Instance.MemberOlder[i].ToString());
                }
            }
            else {
                // 初期化処理
                for (int j = 0; j < frameList[i].frames.Length - 1; j++) { frameList[i].frames[j].Init(j); }
            }
        }
        // This second pass covers every row, including the clones. All frames but the last get
        // per-frame scores, and the last gets the total with 1.25 passed as its second argument.
        for(int i=0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++) {
            // スコアの設定
            for (int j = 0; j < frameList[i].frames.Length - 1; j++) {
                frameList[i].frames[j].SetScore(SingletonCustom<ScoreManager>.Instance.GetScoreData(i).frameList[j]);
            }
            frameList[i].frames[frameList[i].frames.Length - 1].SetTotalScore(SingletonCustom<ScoreManager>.Instance.GetTotalScore(i), 1.25f);
            // 得点
            if (SingletonCustom<ScoreManager>.Instance.GetBoard(i).IsDisConnect) {
                // A disconnected member shows disconnect info in the total frame instead of the
                // foul count.
                frameList[i].frames[frameList[i].frames.Length - 1].SetDisConnectData();
            }
            else {
                frameList[i].frames[frameList[i].frames.Length - 1].SetFoulData(SingletonCustom<ScoreManager>.Instance.GetScoreData(i).GetFoulCnt());
            }
        }

        // 正しい位置にフレームの下端を合わせる
        frameAnchor[0].AddLocalPositionY(offset * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1) * frameAnchor[0].localScale.y);
    }

    // スコア更新
    public void UpdateScore()
    {
        // A negative total is skipped, so the total frame keeps its earlier value until the score
        // has been calculated.
        for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++) {
            // スコア更新
            for (int j = 0; j < frameList[i].frames.Length-1; j++) {
                // Frames that report IsCompSetting are left alone, so each call rewrites only the
                // frames that are still unfinished.
                if (!frameList[i].frames[j].IsCompSetting) {
                    frameList[i].frames[j].SetScore(SingletonCustom<ScoreManager>.Instance.GetScoreData(i).frameList[j]);
                }
            }
            // 合計得点は点数計算できてから表示する
            if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(i) >= 0)
                frameList[i].frames[frameList[i].frames.Length - 1].SetTotalScore(SingletonCustom<ScoreManager>.Instance.GetTotalScore(i), 1.25f);
        }
    }

    // Getter //
    // 1つ追加されるごとのサイズを返す
    public float GetAddSize() { 
        // This is the same amount Init adds to frameAnchor[0]: offset × (MemberNum − 1) × the
        // anchor's y scale. For example, offset 10, four members and scale 1 give 30.
        return offset * (SingletonCustom<MainPlayerManager>.Instance.MemberNum-1) * frameAnchor[0].localScale.y; 
    }
}
