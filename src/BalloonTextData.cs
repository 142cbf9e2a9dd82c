/*
 * Holds the fixed pools of balloon lines, one per Scene. Balloon.Show picks an entry from the
 * matching array at random, so each array needs at least one entry. Each line's character count
 * sets the balloon width, so longer lines give wider balloons.
 */
using UnityEngine;

public class BalloonTextData
{
	// ポイント獲得時
	public static readonly string[] PointGet = {
		"どうだ！" , "狙い通り！" , "決まった！" , "よし！" , "計画通り…！" , "本気でいく！",
		"ここはゆずれない！" , "全力だっ！" , "ついてこれるかな？" , "いっただきィ！" , "絶好調だ" , "サー！！！",
		"この調子！" , "良いリズムだ"
	};

	// ポイント失分時
	public static readonly string[] PointLoss = {
		"しまった…" , "油断した…" , "やられた…" , "なん…だと…" , "み、見えなかった…" , "なにぃ！",
		"良い腕だ" , "くそー" , "只者じゃない…" , "ちくしょう" , "読み違えた…！" , "はやい…",
		"す、すごい…" , "なんてパワーだ", "そ、そんな…" , "運も実力…"
	};

	// 勝利時
	public static readonly string[] Win = {
		"勝ったぁ！" , "勝利！" , "よぉし！", "いえーい！" , "やったーー！" , "ナイス！" , "いい勝負だった"
	};

	// 敗北時
	public static readonly string[] Lose = {
		"あーあ…" , "まさか…" , "次こそは負けない！" , "うそだ…" , "つ…つよい…" , "まけたぁ"
	};

	// 相手のシューズが逸れたら
	public static readonly string[] MissReceive = {
		"！" , "しまった！" 
	};
}
