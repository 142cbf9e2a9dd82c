/*
 * Holds a player's profile fields, static lookup tables, and the PlayerPrefs logic that unlocks
 * titles by their AchiveList row index. Each row's unlock state is stored under ACHIEVE_OPEN plus
 * the index. Unlocks that are not defaults also go into newAchieveList, which SaveNewAchieve and
 * LoadNewAchieve persist as a comma list. The typed methods turn a group-relative index into a row
 * index through the static IndexBase, which CheckIndexBase sets just before it is read. A counter
 * for each ACHIEVE_TYPE is kept separately under ACHIEVE_INT keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineUserData : MonoBehaviour
{
	public string name;
	public int penColor;
	public int kindPen;
	public string editEraser;

	public int gender;
	public int age;
	public int subject;
	public int club;
	public int address;

	public int win;
	public int lose;
	public int draw;
	public int tactics;

	public int achieve1;
	public int achieve2;
	public int achieveLink;

	public static string[] GenderList = new string[]
	{
		"男",
		"女",
	};

	public static string[] SubjectList = new string[]
	{
		"国語",
		"数学",
		"社会",
		"英語",
		"理科",	
		"音楽",
		"美術",
		"体育",		
		"技術",
		"家庭",
		"道徳",
	};

	public static string[] ClubList = new string[]
	{
		"野球部",
		"サッカー部",
		"テニス部",
		"卓球部",
		"陸上部",
		"柔道部",
		"水泳部",
		"バレー部",
		"バスケ部",
		"吹奏楽部",		
		"美術部",
		"演劇部",
		"書道部",
		"帰宅部",
		"生徒会執行部",
		"漫画アニメ部",
		"情報処理部",
		"軽音部",
		"剣道部",
	};

	public static string[] ClubListSort = new string[]
	{
		"野球部",
		"サッカー部",
		"テニス部",
		"卓球部",
		"陸上部",
		"柔道部",
		"剣道部",
		"水泳部",
		"バレー部",
		"バスケ部",
		"吹奏楽部",
		"軽音部",		
		"美術部",
		"演劇部",
		"書道部",
		"情報処理部",
		"漫画アニメ部",
		"帰宅部",
		"生徒会執行部",
	};

	/// <summary>
	/// Same order as AchiveList rows 92 to 139, so position i here matches row 92 + i there.
	/// </summary>
	public static string[] AddressList = new string[]
	{
		"北海道",
		"青森",
		"岩手",
		"宮城",
		"秋田",
		"山形",
		"福島",
		"茨城",
		"栃木",
		"群馬",
		"埼玉",
		"千葉",
		"東京",
		"神奈川",
		"新潟",
		"富山",
		"石川",
		"福井",
		"山梨",
		"長野",
		"岐阜",
		"静岡",
		"愛知",
		"三重",
		"滋賀",
		"京都",
		"大阪",
		"兵庫",
		"奈良",
		"和歌山",
		"鳥取",
		"島根",
		"岡山",
		"広島",
		"山口",
		"徳島",
		"香川",
		"愛媛",
		"高知",
		"福岡",
		"佐賀",
		"長崎",
		"熊本",
		"大分",
		"宮崎",
		"鹿児島",
		"沖縄",
		"海外",
	};

	public static string[] TacticsList = new string[]
	{
		"バランスよく戦おう！",
		"ガンガン攻めよう！",
		"慎重に対処！",
		"テクニックで翻弄！",
	};

	/// <summary>
	/// Each row is {title, condition text}, and a row's index is the number used in the
	/// ACHIEVE_OPEN keys. The typed groups start at 29 (5 ball rows), 34 (9 battle-count rows), 50
	/// (5 area rows), 55 (11 win rows) and 66 (7 loss rows), matching CheckIndexBase. The 180 rows
	/// give a Length of 360.
	/// </summary>
	public static string[,] AchiveList = new string[,]
	{
		{"",			"[最初から選択可]"},

		{"初心者",		"[最初から選択可]"},
		{"小学生",		"[最初から選択可]"},
		{"中学生",		"[最初から選択可]"},
		{"高校生",		"[最初から選択可]"},
		{"大学生",		"[最初から選択可]"},
		{"社会人",		"[最初から選択可]"},
		{"無職",		"[最初から選択可]"},
		{"青年",		"[最初から選択可]"},
		{"中年",		"[最初から選択可]"},
		{"老人",		"[最初から選択可]"},
		{"少年",		"[最初から選択可]"},
		{"少女",		"[最初から選択可]"},
		{"男",			"[最初から選択可]"},
		{"女",			"[最初から選択可]"},
		{"お兄さん",	"[最初から選択可]"},
		{"お姉さん",	"[最初から選択可]"},
		{"おじさん",	"[最初から選択可]"},
		{"おばさん",	"[最初から選択可]"},
		{"紳士",		"[最初から選択可]"},
		{"淑女",		"[最初から選択可]"},
		{"王",			"[最初から選択可]"},
		{"姫",			"[最初から選択可]"},
		{"ヒーロー",	"[最初から選択可]"},
		{"ヒロイン",	"[最初から選択可]"},
		{"アイドル",	"[最初から選択可]"},
		{"友達",		"[最初から選択可]"},
		{"ライバル",	"[最初から選択可]"},
		{"精霊",		"[最初から選択可]"},

		{"かけだし",	"[ボールを5種類解放]"},
		{"ガキ大将",	"[ボールを10種類解放]"},
		{"コレクター",	"[ボールを20種類解放]"},
		{"マニア",		"[ボールを30種類解放]"},
		{"博士",		"[ボールを40種類解放]"},

		{"見習い",		"[通信対戦を10回行う]"},
		{"戦士",		"[通信対戦を50回行う]"},
		{"隊長",		"[通信対戦を100回行う]"},
		{"将軍",		"[通信対戦を200回行う]"},
		{"勇者",		"[通信対戦を500回行う]"},
		{"英雄",		"[通信対戦を1000回行う]"},
		{"伝説",		"[通信対戦を3000回行う]"},
		{"神",			"[通信対戦を5000回行う]"},
		{"最高神",		"[通信対戦を10000回行う]"},

		{"平凡",		"[最初から選択可]"},
		{"修行中",		"[最初から選択可]"},
		{"自称",		"[最初から選択可]"},
		{"化身",		"[最初から選択可]"},
		{"奇跡",		"[最初から選択可]"},
		{"魔法",		"[最初から選択可]"},
		{"永遠",		"[最初から選択可]"},

		{"新米",		"[チャレンジのエリア1を全クリア]"},
		{"器用",		"[チャレンジのエリア2を全クリア]"},
		{"先輩",		"[チャレンジのエリア3を全クリア]"},
		{"腕利き",		"[チャレンジのエリア4を全クリア]"},
		{"実力者",		"[チャレンジのエリア5を全クリア]"},

		{"努力",		"[通信対戦で10勝]"},
		{"常連",		"[通信対戦で30勝]"},
		{"手練れ",		"[通信対戦で60勝]"},
		{"百戦錬磨",	"[通信対戦で100勝]"},
		{"豪傑",		"[通信対戦で300勝]"},
		{"最強",		"[通信対戦で600勝]"},
		{"ラッキー",	"[通信対戦で777勝]"},
		{"一騎当千",	"[通信対戦で1000勝]"},
		{"無敵",		"[通信対戦で3000勝]"},
		{"天下無双",	"[通信対戦で5000勝]"},
		{"古今万勝",	"[通信対戦で10000勝]"},

		{"逆境",		"[通信対戦で10敗]"},
		{"不屈",		"[通信対戦で30敗]"},
		{"闇",			"[通信対戦で60敗]"},
		{"修羅",		"[通信対戦で100敗]"},
		{"不死",		"[通信対戦で300敗]"},
		{"ゾンビ",		"[通信対戦で600敗]"},
		{"死神",		"[通信対戦で1000敗]"},

		{"強い",		"[最初から選択可]"},
		{"弱い",		"[最初から選択可]"},
		{"やさしい",	"[最初から選択可]"},
		{"怖い",		"[最初から選択可]"},
		{"かっこいい",	"[最初から選択可]"},
		{"可愛い",		"[最初から選択可]"},
		{"良い",		"[最初から選択可]"},
		{"悪い",		"[最初から選択可]"},
		{"速い",		"[最初から選択可]"},
		{"遅い",		"[最初から選択可]"},
		{"明るい",		"[最初から選択可]"},
		{"暗い",		"[最初から選択可]"},
		{"好き",		"[最初から選択可]"},
		{"楽しい",		"[最初から選択可]"},
		{"すごい",		"[最初から選択可]"},
		{"めずらしい",	"[最初から選択可]"},
		{"危ない",		"[最初から選択可]"},
		{"怪しい",		"[最初から選択可]"},
		{"恐ろしい",	"[最初から選択可]"},
			   
		{"北海道",		"[北海道を選択]"},
		{"青森",		"[青森を選択]"},
		{"岩手",		"[岩手を選択]"},
		{"宮城",		"[宮城を選択]"},
		{"秋田",		"[秋田を選択]"},
		{"山形",		"[山形を選択]"},
		{"福島",		"[福島を選択]"},				
		{"茨城",		"[茨城を選択]"},
		{"栃木",		"[栃木を選択]"},
		{"群馬",		"[群馬を選択]"},
		{"埼玉",		"[埼玉を選択]"},
		{"千葉",		"[千葉を選択]"},
		{"東京",		"[東京を選択]"},
		{"神奈川",		"[神奈川を選択]"},				
		{"新潟",		"[新潟を選択]"},
		{"富山",		"[富山を選択]"},
		{"石川",		"[石川を選択]"},
		{"福井",		"[福井を選択]"},
		{"山梨",		"[山梨を選択]"},
		{"長野",		"[長野を選択]"},
		{"岐阜",		"[岐阜を選択]"},				
		{"静岡",		"[静岡を選択]"},
		{"愛知",		"[愛知を選択]"},
		{"三重",		"[三重を選択]"},
		{"滋賀",		"[滋賀を選択]"},
		{"京都",		"[京都を選択]"},
		{"大阪",		"[大阪を選択]"},
		{"兵庫",		"[兵庫を選択]"},				
		{"奈良",		"[奈良を選択]"},
		{"和歌山",		"[和歌山を選択]"},
		{"鳥取",		"[鳥取を選択]"},
		{"島根",		"[島根を選択]"},
		{"岡山",		"[岡山を選択]"},
		{"広島",		"[広島を選択]"},
		{"山口",		"[山口を選択]"},		
		{"徳島",		"[徳島を選択]"},
		{"香川",		"[香川を選択]"},
		{"愛媛",		"[愛媛を選択]"},
		{"高知",		"[高知を選択]"},
		{"福岡",		"[福岡を選択]"},
		{"佐賀",		"[佐賀を選択]"},
		{"長崎",		"[長崎を選択]"},		
		{"熊本",		"[熊本を選択]"},
		{"大分",		"[大分を選択]"},
		{"宮崎",		"[宮崎を選択]"},
		{"鹿児島",		"[鹿児島を選択]"},
		{"沖縄",		"[沖縄を選択]"},
		{"海外",		"[海外を選択]"},
		{"日本",		"[最初から選択可]"},

		{"世界",		"[最初から選択可]"},
		{"魔界",		"[最初から選択可]"},
		{"異世界",		"[最初から選択可]"},
		{"地上",		"[最初から選択可]"},			
		{"海",			"[最初から選択可]"},
		{"空",			"[最初から選択可]"},
		{"山",			"[最初から選択可]"},					
		{"森",			"[最初から選択可]"},
		{"町",			"[最初から選択可]"},		

		{"国語",		"[国語を選択]"},
		{"数学",		"[数学を選択]"},
		{"社会",		"[社会を選択]"},
		{"英語",		"[英語を選択]"},
		{"理科",		"[理科を選択]"},
		{"音楽",		"[音楽を選択]"},
		{"美術",		"[美術を選択または、美術部に所属]"},
		{"体育",		"[体育を選択]"},
		{"技術",		"[技術を選択]"},
		{"家庭",		"[家庭を選択]"},
		{"道徳",		"[道徳を選択]"},

		{"野球",		"[野球部に所属]"},
		{"サッカー",	"[サッカー部に所属]"},
		{"テニス",		"[テニス部に所属]"},
		{"卓球",		"[卓球部に所属]"},
		{"陸上",		"[陸上部に所属]"},
		{"柔道",		"[柔道部に所属]"},
		{"水泳",		"[水泳部に所属]"},
		{"バレー",		"[バレー部に所属]"},
		{"バスケ",		"[バスケ部に所属]"},
		{"吹奏楽",		"[吹奏楽部に所属]"},
		{"演劇",		"[演劇部に所属]"},
		{"書道",		"[書道部に所属]"},
		{"帰宅",		"[帰宅部に所属]"},
		{"生徒会",		"[生徒会執行部に所属]"},
		{"漫画",		"[漫画アニメ部に所属]"},
		{"アニメ",		"[漫画アニメ部に所属]"},
		{"情報",		"[情報処理部に所属]"},
		{"軽音",		"[軽音部に所属]"},
		{"剣道",		"[剣道部に所属]"},
	};

	/// <summary>
	/// Each AchiveTag table repeats a run of AchiveList rows. AchiveTag0 starts at row 0, but in
	/// every other table a row's position differs from its AchiveList index, so a position here is
	/// not an unlock key.
	/// </summary>
	public static string[,] AchiveTag0 =
	{
		{"",			"[最初から選択可]"},

		{"初心者",		"[最初から選択可]"},
		{"小学生",		"[最初から選択可]"},
		{"中学生",		"[最初から選択可]"},
		{"高校生",		"[最初から選択可]"},
		{"大学生",		"[最初から選択可]"},
		{"社会人",		"[最初から選択可]"},
		{"無職",		"[最初から選択可]"},
		{"青年",		"[最初から選択可]"},
		{"中年",		"[最初から選択可]"},
		{"老人",		"[最初から選択可]"},
		{"少年",		"[最初から選択可]"},
		{"少女",		"[最初から選択可]"},
		{"男",			"[最初から選択可]"},
		{"女",			"[最初から選択可]"},
		{"お兄さん",	"[最初から選択可]"},
		{"お姉さん",	"[最初から選択可]"},
		{"おじさん",	"[最初から選択可]"},
		{"おばさん",	"[最初から選択可]"},
		{"紳士",		"[最初から選択可]"},
		{"淑女",		"[最初から選択可]"},
		{"王",			"[最初から選択可]"},
		{"姫",			"[最初から選択可]"},
		{"ヒーロー",	"[最初から選択可]"},
		{"ヒロイン",	"[最初から選択可]"},
		{"アイドル",	"[最初から選択可]"},
		{"友達",		"[最初から選択可]"},
		{"ライバル",	"[最初から選択可]"},
		{"精霊",		"[最初から選択可]"},

		{"かけだし",	"[ボールを5種類解放]"},
		{"ガキ大将",	"[ボールを10種類解放]"},
		{"コレクター",	"[ボールを20種類解放]"},
		{"マニア",		"[ボールを30種類解放]"},
		{"博士",		"[ボールを40種類解放]"},

		{"見習い",		"[通信対戦を10回行う]"},
		{"戦士",		"[通信対戦を50回行う]"},
		{"隊長",		"[通信対戦を100回行う]"},
		{"将軍",		"[通信対戦を200回行う]"},
		{"勇者",		"[通信対戦を500回行う]"},
		{"英雄",		"[通信対戦を1000回行う]"},
		{"伝説",		"[通信対戦を3000回行う]"},
		{"神",			"[通信対戦を5000回行う]"},
		{"最高神",		"[通信対戦を10000回行う]"},
	};

	public static string[,] AchiveTag1 =
	{
		{"平凡",		"[最初から選択可]"},
		{"修行中",		"[最初から選択可]"},
		{"自称",		"[最初から選択可]"},
		{"化身",		"[最初から選択可]"},
		{"奇跡",		"[最初から選択可]"},
		{"魔法",		"[最初から選択可]"},

		{"新米",		"[チャレンジのエリア1を全クリア]"},
		{"器用",		"[チャレンジのエリア2を全クリア]"},
		{"先輩",		"[チャレンジのエリア3を全クリア]"},
		{"腕利き",		"[チャレンジのエリア4を全クリア]"},
		{"実力者",		"[チャレンジのエリア5を全クリア]"},

		{"努力",		"[通信対戦で10勝]"},
		{"常連",		"[通信対戦で30勝]"},
		{"手練れ",		"[通信対戦で60勝]"},
		{"百戦錬磨",	"[通信対戦で100勝]"},
		{"豪傑",		"[通信対戦で300勝]"},
		{"最強",		"[通信対戦で600勝]"},
		{"ラッキー",	"[通信対戦で777勝]"},
		{"一騎当千",	"[通信対戦で1000勝]"},
		{"無敵",		"[通信対戦で3000勝]"},
		{"天下無双",	"[通信対戦で5000勝]"},
		{"古今万勝",	"[通信対戦で10000勝]"},

		{"逆境",		"[通信対戦で10敗]"},
		{"不屈",		"[通信対戦で30敗]"},
		{"闇",			"[通信対戦で60敗]"},
		{"修羅",		"[通信対戦で100敗]"},
		{"不死",		"[通信対戦で300敗]"},
		{"ゾンビ",		"[通信対戦で600敗]"},
		{"死神",		"[通信対戦で1000敗]"},
	};

	public static string[,] AchiveTag2 =
	{
		{"強い",		"[最初から選択可]"},
		{"弱い",		"[最初から選択可]"},
		{"やさしい",	"[最初から選択可]"},
		{"怖い",		"[最初から選択可]"},
		{"かっこいい",	"[最初から選択可]"},
		{"可愛い",		"[最初から選択可]"},
		{"良い",		"[最初から選択可]"},
		{"悪い",		"[最初から選択可]"},
		{"速い",		"[最初から選択可]"},
		{"遅い",		"[最初から選択可]"},
		{"明るい",		"[最初から選択可]"},
		{"暗い",		"[最初から選択可]"},
		{"好き",		"[最初から選択可]"},
		{"楽しい",		"[最初から選択可]"},
		{"すごい",		"[最初から選択可]"},
		{"めずらしい",	"[最初から選択可]"},
		{"危ない",		"[最初から選択可]"},
		{"怪しい",		"[最初から選択可]"},
		{"恐ろしい",	"[最初から選択可]"},
	};

	public static string[,] AchiveTag3 =
	{		   
		{"北海道",		"[北海道を選択]"},
		{"青森",		"[青森を選択]"},
		{"岩手",		"[岩手を選択]"},
		{"宮城",		"[宮城を選択]"},
		{"秋田",		"[秋田を選択]"},
		{"山形",		"[山形を選択]"},
		{"福島",		"[福島を選択]"},				
		{"茨城",		"[茨城を選択]"},
		{"栃木",		"[栃木を選択]"},
		{"群馬",		"[群馬を選択]"},
		{"埼玉",		"[埼玉を選択]"},
		{"千葉",		"[千葉を選択]"},
		{"東京",		"[東京を選択]"},
		{"神奈川",		"[神奈川を選択]"},				
		{"新潟",		"[新潟を選択]"},
		{"富山",		"[富山を選択]"},
		{"石川",		"[石川を選択]"},
		{"福井",		"[福井を選択]"},
		{"山梨",		"[山梨を選択]"},
		{"長野",		"[長野を選択]"},
		{"岐阜",		"[岐阜を選択]"},				
		{"静岡",		"[静岡を選択]"},
		{"愛知",		"[愛知を選択]"},
		{"三重",		"[三重を選択]"},
		{"滋賀",		"[滋賀を選択]"},
		{"京都",		"[京都を選択]"},
		{"大阪",		"[大阪を選択]"},
		{"兵庫",		"[兵庫を選択]"},				
		{"奈良",		"[奈良を選択]"},
		{"和歌山",		"[和歌山を選択]"},
		{"鳥取",		"[鳥取を選択]"},
		{"島根",		"[島根を選択]"},
		{"岡山",		"[岡山を選択]"},
		{"広島",		"[広島を選択]"},
		{"山口",		"[山口を選択]"},		
		{"徳島",		"[徳島を選択]"},
		{"香川",		"[香川を選択]"},
		{"愛媛",		"[愛媛を選択]"},
		{"高知",		"[高知を選択]"},
		{"福岡",		"[福岡を選択]"},
		{"佐賀",		"[佐賀を選択]"},
		{"長崎",		"[長崎を選択]"},		
		{"熊本",		"[熊本を選択]"},
		{"大分",		"[大分を選択]"},
		{"宮崎",		"[宮崎を選択]"},
		{"鹿児島",		"[鹿児島を選択]"},
		{"沖縄",		"[沖縄を選択]"},
		{"海外",		"[海外を選択]"},
		{"日本",		"[最初から選択可]"},
		{"世界",		"[最初から選択可]"},
		{"魔界",		"[最初から選択可]"},
		{"異世界",		"[最初から選択可]"},
		{"地上",		"[最初から選択可]"},			
		{"海",			"[最初から選択可]"},
		{"空",			"[最初から選択可]"},
		{"山",			"[最初から選択可]"},					
		{"森",			"[最初から選択可]"},
		{"町",			"[最初から選択可]"},
	};

	public static string[,] AchiveTag4 =
	{
		{"国語",		"[国語を選択]"},
		{"数学",		"[数学を選択]"},
		{"社会",		"[社会を選択]"},
		{"英語",		"[英語を選択]"},
		{"理科",		"[理科を選択]"},
		{"音楽",		"[音楽を選択]"},
		{"美術",		"[美術を選択または、美術部に所属]"},
		{"体育",		"[体育を選択]"},
		{"技術",		"[技術を選択]"},
		{"家庭",		"[家庭を選択]"},
		{"道徳",		"[道徳を選択]"},

		{"野球",		"[野球部に所属]"},
		{"サッカー",	"[サッカー部に所属]"},
		{"テニス",		"[テニス部に所属]"},
		{"卓球",		"[卓球部に所属]"},
		{"陸上",		"[陸上部に所属]"},
		{"柔道",		"[柔道部に所属]"},
		{"水泳",		"[水泳部に所属]"},
		{"バレー",		"[バレー部に所属]"},
		{"バスケ",		"[バスケ部に所属]"},
		{"吹奏楽",		"[吹奏楽部に所属]"},
		{"演劇",		"[演劇部に所属]"},
		{"書道",		"[書道部に所属]"},
		{"帰宅",		"[帰宅部に所属]"},
		{"生徒会",		"[生徒会執行部に所属]"},
		{"漫画",		"[漫画アニメ部に所属]"},
		{"アニメ",		"[漫画アニメ部に所属]"},
		{"情報",		"[情報処理部に所属]"},
		{"軽音",		"[軽音部に所属]"},
		{"剣道",		"[剣道部に所属]"},

	};

	public static string[] AchiveLinkList = new string[]
	{
		"",
		"か",
		"が",
		"で",
		"と",
		"な",
		"に",
		"の",
		"は",
		"も",
		"や",
		"を",
		"から",
		"ほど",
		"より",
		"&",
	};

	/// <summary>
	/// Key prefixes with the row or type number appended; for example, row 30 is stored under
	/// ACHIEVE_OPEN30.
	/// </summary>
	static string ACHIEVE_OPEN = "ACHIEVE_OPEN";
	static string ACHIEVE_INT = "ACHIEVE_INT";

	/// <summary>
	/// Shared scratch value: CheckIndexBase writes it and the typed methods read it right after, so
	/// a call in between would change their result.
	/// </summary>
	static int IndexBase = 0;
	/// <summary>
	/// Rows unlocked by play and not yet shown; the list lives only in memory until SaveNewAchieve
	/// writes it.
	/// </summary>
	public static List<int> newAchieveList = new List<int>();

	public enum ACHIEVE_TYPE
	{
		OPEN_BALL = 0,
		ONLINE_BATTLE_NUM = 1,
		CHALLENGE_AREA_CLEAR = 2,
		ONLINE_BATTLE_WIN = 3,
		ONLINE_BATTLE_LOSE = 4,
	}

	/// <summary>
	/// Sets IndexBase to the AchiveList row of the first title in the type's group; a value outside
	/// the five cases leaves the previous base in place.
	/// </summary>
	static void CheckIndexBase(ACHIEVE_TYPE type)
	{
		switch(type)
		{
			case ACHIEVE_TYPE.OPEN_BALL:	IndexBase = 29;		break;
			case ACHIEVE_TYPE.ONLINE_BATTLE_NUM:	IndexBase = 34;		break;
			case ACHIEVE_TYPE.CHALLENGE_AREA_CLEAR:	IndexBase = 50;		break;
			case ACHIEVE_TYPE.ONLINE_BATTLE_WIN:	IndexBase = 55;		break;
			case ACHIEVE_TYPE.ONLINE_BATTLE_LOSE:	IndexBase = 66;		break;
		}
	}

	public static bool CheckNewAchieve()
	{
		bool result = false;
		if(newAchieveList.Count > 0)
		{
			result = true;
		}

		return result;
	}

	public static void SaveNewAchieve()
	{
		// Writes [30, 55] as "30,55". An empty list writes an empty string, which LoadNewAchieve
		// reads back as an empty list. PlayerPrefs.Save is not called here.
		int[] intArrary = newAchieveList.ToArray();
		string[] strArray = new string[intArrary.Length];

		for(int i=0; i<intArrary.Length; i++)
		{
			strArray[i] = intArrary[i].ToString();
		}

		PlayerPrefs.SetString("NEW_ACHIEVE_FLG", string.Join(",",strArray));
	}

	public static void LoadNewAchieve()
	{
		string _str = PlayerPrefs.GetString("NEW_ACHIEVE_FLG", string.Empty);
		// The empty default covers both a missing key and a cleared list. It also avoids Split on
		// an empty string, which yields one empty entry that int.Parse would reject.
		if(_str == string.Empty)
		{
			newAchieveList = new List<int>();
			return;
		}

		string[] strArray = _str.Split(',');

		int[] intArray = new int[strArray.Length];
		for(int i=0; i<intArray.Length; i++)
		{
			// int.Parse throws on any entry that isn't an integer, and newAchieveList is then left
			// unchanged because it is only replaced after the loop.
			intArray[i] = int.Parse(strArray[i]);
		}

		newAchieveList = new List<int>(intArray);
	}

	public static void DeleteNewAchieve()
	{
		newAchieveList = new List<int>();

		PlayerPrefs.SetString("NEW_ACHIEVE_FLG", string.Empty);
	}

	/// <summary>
	/// Only a row's first unlock changes anything: it stores 1 under the row's key and, unless
	/// defaultFlg is set, queues the row in newAchieveList, so repeated calls add no duplicates.
	/// PlayerPrefs.Save is not called here.
	/// </summary>
	public static void OpenAchieve(int index, bool defaultFlg = false)
	{
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 0)
		{
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index, 1);

			if(defaultFlg == false)
			{
				newAchieveList.Add(index);
			}
		}
	}

	public static bool CheckOpenAchieve(int index)
	{
		bool result = false;
		// Only the exact value 1 counts as unlocked; a missing key reads as 0.
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 1)
		{
			result = true;
		}
		return result;
	}

	public static void DefaultOpenAchieve()
	{
		// Row 0 is the first row the loops below open, so once it is set the defaults count as
		// applied and the method returns.
		if(CheckOpenAchieve(0))
		{
			return;
		}

		// Opens rows 0-28, 43-49, 73-91 and 140-149 without queuing them as new; every one of them
		// carries the same start-selectable condition text.
		for(int i=0; i<=28; i++)
		{
			OpenAchieve(i, true);
		}

		for(int i=43; i<=49; i++)
		{
			OpenAchieve(i, true);
		}

		for(int i=73; i<=91; i++)
		{
			OpenAchieve(i, true);
		}

		for(int i=140; i<=149; i++)
		{
			OpenAchieve(i, true);
		}
	}

	public static void AllOpenAchieve()
	{
		// AchiveList.Length counts both columns, so 360 / 2 gives the 180 rows; each row not yet
		// open is unlocked and queued as new.
		for(int i=0; i<OnlineUserData.AchiveList.Length/2; i++)
		{
			OpenAchieve(i);
		}
	}

	public static void OpenAchieveType(ACHIEVE_TYPE type, int index = 0)
	{
		// IndexBase is set before the add: ONLINE_BATTLE_WIN with index 2 becomes row 55 + 2 = 57.
		// There is no default flag here, so a first unlock through this path is always queued.
		CheckIndexBase(type);

		index += IndexBase;

		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 0)
		{
			PlayerPrefs.SetInt(ACHIEVE_OPEN + index, 1);
			newAchieveList.Add(index);
		}
	}

	public static bool CheckOpenAchieveType(ACHIEVE_TYPE type, int index = 0)
	{
		// Uses the same mapping as OpenAchieveType, so both touch the same key for a given type
		// and index.
		CheckIndexBase(type);

		index += IndexBase;

		bool result = false;
		if(PlayerPrefs.GetInt(ACHIEVE_OPEN + index, 0) == 1)
		{
			result = true;
		}
		return result;		
	}

	public static void SetAchieveInt(ACHIEVE_TYPE type, int num)
	{
		CheckIndexBase(type);

		// The counter key uses the enum value, not IndexBase, so ONLINE_BATTLE_WIN is stored under
		// ACHIEVE_INT3. The stored count is replaced and flushed to disk.
		PlayerPrefs.SetInt(ACHIEVE_INT + (int)type, num);
		PlayerPrefs.Save();
	}

	public static void PlusAchieveInt(ACHIEVE_TYPE type, int num = 1)
	{
		CheckIndexBase(type);

		// Reads the current count (0 when missing), adds num and writes the sum back; a stored 9
		// with num = 1 ends at 10.
		int _num = PlayerPrefs.GetInt(ACHIEVE_INT + (int)type, 0);
		_num += num;

		PlayerPrefs.SetInt(ACHIEVE_INT + (int)type, _num);
		PlayerPrefs.Save();
	}

	public static int GetAchieveInt(ACHIEVE_TYPE type)
	{
		CheckIndexBase(type);

		// Returns 0 for a type that was never set or increased.
		return PlayerPrefs.GetInt(ACHIEVE_INT + (int)type, 0);
	}


	public static int CheckDefaultAchieveWinNum(int win)
	{
		// Maps a win count to the highest win-group row it reaches by testing thresholds from
		// largest down. Below 10 wins it returns 1, the first row of AchiveList rather than a win
		// row.
		int result = 1;

		CheckIndexBase(ACHIEVE_TYPE.ONLINE_BATTLE_WIN);

		if(win >= 10000)
		{
			result = IndexBase + 10;
		}
		else if(win >= 5000)
		{
			result = IndexBase + 9;
		}
		else if(win >= 3000)
		{
			result = IndexBase + 8;
		}
		else if(win >= 1000)
		{
			// No branch returns IndexBase + 6, so counts from 600 to 999 land on row 60: 777 wins
			// gives 55 + 5 = 60, and 1000 wins gives 55 + 7 = 62.
			result = IndexBase + 7;
		}
		else if(win >= 600)
		{
			result = IndexBase + 5;
		}
		else if(win >= 300)
		{
			result = IndexBase + 4;
		}
		else if(win >= 100)
		{
			result = IndexBase + 3;
		}
		else if(win >= 60)
		{
			result = IndexBase + 2;
		}
		else if(win >= 30)
		{
			result = IndexBase + 1;
		}
		else if(win >= 10)
		{
			result = IndexBase + 0;
		}

		return result;
	}
}
