/*
 * Keeps the game's settings, selections, per-hole scores, rankings, unlock flags, course-edit data
 * and challenge progress in Unity PlayerPrefs through static methods, each value under a fixed key
 * string that often gets a player, hole, slot, area or stage number appended. Getters pass a
 * default to PlayerPrefs, so an absent key reads as that default rather than failing. Most setters
 * call PlayerPrefs.Save at once; those with a _save flag let a caller write several values with
 * false and save once, as DecideBattleRanking does. Match results build on stored data in order:
 * SetPlayScore per hole and player, then SetMatchPlayWin per hole, then GetMatchPlayResult or
 * DecideBattleRanking over a hole range that wraps at GameDataParams.MAX_HOLE_NUM. Static scratch
 * fields and the rankingData array are shared by all calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so callers reach the stored values through the type name without needing
/// an instance of this component.
/// </summary>
public class GameSaveData : MonoBehaviour {
    /// <summary>
    /// Stored as its int value by SetSelectPlayMode and compared the same way, so member order must
    /// stay fixed or saved selections change meaning; in DecideBattleRanking STROKE ranks by total
    /// strokes and MATCH by hole wins.
    /// </summary>
    public enum PlayMode {
        STROKE,
        MATCH
    }

    /// <summary>
    /// Persisted as an int under SELECT_GAME_MODE, so reordering or inserting members shifts what
    /// already saved values mean.
    /// </summary>
    public enum MainGameMode {
        SINGLE,     // シングル
        MULTI,      // オフライン
        NETWORK,    // ネットワーク
        CHALLENGE,    // チャレンジモード
        TUTORIAL,   // チュートリアルモード
        MINI_GAME,  // ミニゲーム
        GACHA,      // ガチャ
        REAL_TIME   // リアルタイム
    }

    /// <summary>
    /// Saved as an int by SetSelectCharacter; GetSelectCharacter falls back to GIRL when nothing is
    /// stored, and member order must stay fixed for saved values to keep their meaning.
    /// </summary>
    public enum CharacterType {
        GIRL,
        BOY,
        RANDOM,
    }

    /// <summary>
    /// Saved as an int under PLAY_COURSE_KIND; Theme is the value read back when nothing has been
    /// stored.
    /// </summary>
    public enum CourseKind {
        Theme,
        Edit,
        MyList
    }

    /// <summary>
    /// These string values, not the field names, are the PlayerPrefs keys on the device; changing
    /// any of them makes previously saved data unreachable, and many methods append numbers to them
    /// to form per-player, per-hole or per-slot keys.
    /// </summary>
    private static readonly string SELECT_GAME_MODE                = "SELECT_GAME_MODE";
    private static readonly string PLAY_FRAME_SETTING              = "PLAY_FRAME_SETTING";         // 設定
    private static readonly string MAIN_GAME_POINT_SETTING         = "MAIN_GAME_POINT_SETTING";    // 設定
    private static readonly string MAIN_GAME_SET_SETTING           = "MAIN_GAME_SET_SETTING";      // 設定
    private static readonly string PLAY_COURSE_KIND                = "PLAY_COURSE_KIND";           // コース種類
    private static readonly string SINGLE_SELECT_AREA              = "SINGLE_SELECT_AREA";         // 選択エリア
    private static readonly string SINGLE_SUSPEND_DATA             = "SINGLE_SUSPEND_DATA";        // 中断データ
    private static readonly string SINGLE_SUSPEND_AREA_OBJ         = "SINGLE_SUSPEND_AREA_OBJ";    // 起動時に初期化するやつ
    private static readonly string SINGLE_VIDEO_CONTINUE           = "SINGLE_VIDEO_CONTINUE";      // Video有効無効
    private static readonly string SINGLE_AREA_POINT               = "SINGLE_AREA_POINT";          // ポイント
    private static readonly string MAIN_GAME_TUTORIAL              = "MAIN_GAME_TUTORIAL";         // チュートリアルを見たかどうかのフラグ

    private static readonly string SELECT_STAGE_NO                 = "SELECT_STAGE_NO";            // トレーニング時の選択ステージ
    private static readonly string SELECT_BALL_NO                  = "SELECT_BALL_NO";             // トレーニング時の選択ボール
    private static readonly string SELECT_PLAY_MODE                = "SELECT_PLAY_MODE";           // トレーニング時の選択モード
    private static readonly string AI_STRENGTH                     = "AI_STRENGTH";                // AI強さ
    private static readonly string AI_TACTICS_TYPE                 = "AI_TACTICS_TYPE";            // AI戦略
    private static readonly string SELECT_HOLE_NUM                 = "SELECT_HOLE_NUM";            // トレーニング時の選択ホール数
    private static readonly string START_HOLE_NO                   = "START_HOLE_NO";              // トレーニング時の開始ホール番号
    private static readonly string HAVE_POINT                      = "HAVE_POINT";                 // 所持ポイント
    private static readonly string CLEAR_AREA_DATA                 = "CLEAR_AREA_DATA";            // トレーニング時のクリアデータ

    private static readonly string MEMBER_NUM                      = "MEMBER_NUM";                 // 参加人数
    private static readonly string PLAYER_NUM                      = "PLAYER_NUM";                 // プレイヤー人数(対戦時のみ)
    private static readonly string CPU_NUM                         = "CPU_NUM";                    // CPU人数(対戦時のみ)
    private static readonly string IS_PLAYER_CPU                   = "IS_PLAYER_CPU";              // プレイヤーIDでの対戦相手がCPUかどうか(2000X)

    /// <summary>
    /// The stored key text differs from the field name; saved unlock flags live under the key text,
    /// so this field and the one below must keep their strings for old saves to load.
    /// </summary>
    private static readonly string IS_BALL_UNLOCK                  = "IS_CLUB_UNLOCK";             // クラブが使えるかどうか
    private static readonly string IS_STAGE_UNLOCK                 = "IS_LANE_UNLOCK";             // レーンが使えるかどうか

    private static readonly string PLAY_SCORE                      = "PLAY_SCORE";                 // 各ホール毎のスコア
    private static readonly string RECORD_SCORE                    = "RECORD_SCORE";               // ホール毎の最高記録のスコア
    private static readonly string MATCH_PLAY_WIN                  = "MATCH_PLAY_WIN";             // マッチプレイで勝ったプレイヤー番号
    private static readonly string BATTLE_RANKING                  = "BATTLE_RANKING";             // 総合順位

    private static readonly string IMPACT_GAUGE_POS                = "IMPACT_GAUGE_POS";           // インパクトゲージメーターの位置
    private static readonly string COURSE_EDIT_DATA                = "COURSE_EDIT_DATA";           // コース編集データ
    private static readonly string COURSE_EDIT_NAME                = "COURSE_EDIT_NAME";           // コース編集名
    private static readonly string COURSE_EDIT_UPLOAD              = "COURSE_EDIT_UPLOAD";         // コース編集アップロード
    private static readonly string COURSE_EDIT_SLOT_LOCK           = "COURSE_EDIT_SLOT_LOCK";      // コース編集スロットロック
    private static readonly string CURRENT_MYLIST_IDX              = "CURRENT_MYLIST_IDX";         // 選択中マイリストの開始番号

    private static readonly string CURRENT_EDIT_IDX                = "CURRENT_EDIT_IDX";           // 現在の編集スロット番号
    private static readonly string CURRENT_EDIT_PAGE               = "CURRENT_EDIT_PAGE";          // 現在の編集ページ
    private static readonly string COURSE_EDIT_PLAY                = "COURSE_EDIT_PLAY";           // コース編集プレイ
    private static readonly string COURSE_EDIT_SELECT_ID           = "COURSE_EDIT_SELECT_ID";      // コース編集の選択キー
    private static readonly string COURSE_EDIT_SELECT_NAME         = "COURSE_EDIT_SELECT_NAME";    // コース編集の選択名
    private static readonly string COURSE_EDIT_CHALLENGE_HISCORE   = "COURSE_EDIT_CHALLENGE_HISCORE";    // コース編集のハイスコア
    private static readonly string COURSE_EDIT_CHALLENGE_DATE      = "COURSE_EDIT_CHALLENGE_DATE";    // コース編集のプレイ日
    private static readonly string COURSE_EDIT_READ_RANKING        = "COURSE_EDIT_READ_RANKING";    // コース編集のランキング参照フラグ
    private static readonly string COURSE_EDIT_CHALLENGE_STAMINA   = "COURSE_EDIT_CHALLENGE_STAMINA";    // コース編集のスタミナ
    private static readonly string COURSE_EDIT_CHALLENGE_REWARD_DATE = "COURSE_EDIT_CHALLENGE_REWARD_DATE";    // コース編集報酬受取日保存用
    private static readonly string COURSE_EDIT_MYLIST_IDX             = "COURSE_EDIT_MYLIST_IDX";    // マイリストID
    private static readonly string COURSE_EDIT_HELP_DIALOG            = "COURSE_EDIT_HELP_DIALOG";   // コース編集作成時のヘルプダイアログを読んだかどうか

    private static readonly string SELECT_CHARACTER          = "SELECT_CHARACTER";           // トレーニング時の選択キャラクター
    private static readonly string GACHA_PREVIEW             = "GACHA_PREVIEW";              // ガチャプレビューキー
    private static readonly string DRIVER_BATTING_ORDER      = "DRIVER_BATTING_ORDER";       // ドライバー1打目順番
    private static readonly string SELECT_CHALLENGE_STAGE    = "SELECT_CHALLENGE_STAGE";     // チャレンジ時の選択ステージ
    private static readonly string SELECT_CHALLENGE_AREA     = "SELECT_CHALLENGE_AREA";      // チャレンジ時の選択エリア

    private static readonly string CHALLENGE_CLEAR_DATA = "CHALLENGE_CLEAR_DATA";

    // チャレンジエリア達成報酬を受け取ったかどうかのデータ
    private static readonly string CHALLENGE_GOT_AREA_CLEAR_REWARD = "CHALLENGE_GOT_AREA_CLEAR_REWARD";

    private static readonly string NETWORK_BATTLE_RESULT     = "NETWORK_BATTLE_RESULT";   // ネットワーククリア時の1位のプレイヤーNo

    /// <summary>
    /// Pairs a player index with a comparison score for DecideBattleRanking, where a lower score
    /// ranks higher.
    /// </summary>
    public struct RankingData {
        public int playerNo;
        public int score;
    }

    public enum RACKET_DATA_IDX {
        NO,
        COLOR
    }

    /// <summary>
    /// The member names themselves are appended to the unlock keys through ToString, so renaming a
    /// member orphans its saved flags; MAX is the count of colours and serves as the loop bound in
    /// GetUnlockRacketOtherColorNum.
    /// </summary>
    public enum RACKET_COLOR_TYPE {
        COLOR_0 = 0,
        COLOR_1,
        COLOR_2,

        MAX
    }

    /// <summary>
    /// Scratch storage reused by the impact gauge methods; each call overwrites these before
    /// reading them, and GetImpactGaugePos hands back a copy of the vector because Vector3 is a
    /// struct.
    /// </summary>
    private static string stringTemp;
    private static string[] stringListTemp;
    private static Vector3 vec3Temp;

    /// <summary>
    /// Holds the sorted result of the most recent DecideBattleRanking call and is replaced on each
    /// call.
    /// </summary>
    private static RankingData[] rankingData;

    private static RankingData rankingDataTemp;

    private struct MatchPlayData {
        public int playerNo;
        public int winNum;
    }

    /// <summary>
    /// Sentinel that GetRecordScore returns for a frame with no stored record; UpdateRecordScore
    /// treats it as meaning no record exists yet.
    /// </summary>
    public static int NOT_PLAY_SCORE = -1;

    public static void SetTutorial(bool _flg)
    {
        PlayerPrefs.SetInt(MAIN_GAME_TUTORIAL, _flg ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool GetTutorial()
    {
        // Returns true while the flag is 0 or absent, so a fresh install reports true and
        // SetTutorial(true) makes it report false.
        if (PlayerPrefs.GetInt(MAIN_GAME_TUTORIAL, 0) == 0) return true;
        return false;
    }

    /// <summary>
    /// Takes a raw int without range checks; GetSelectGameMode casts whatever is stored back to
    /// MainGameMode, so a value outside the enum comes back as an unnamed member.
    /// </summary>
    public static void SetSelectGameMode(int _no, bool _save = true) {
        PlayerPrefs.SetInt(SELECT_GAME_MODE, _no);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static void SetSelectGameMode(MainGameMode _mode, bool _save = true) {
        PlayerPrefs.SetInt(SELECT_GAME_MODE, (int)_mode);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static MainGameMode GetSelectGameMode() {
        // An unset key reads as SINGLE, so a fresh install behaves as single mode.
        return (MainGameMode)PlayerPrefs.GetInt(SELECT_GAME_MODE, (int)GameSaveData.MainGameMode.SINGLE);
    }

    public static bool IsSingleMode()
    {
        // Checks the stored game mode, unlike IsSinglePlay, which checks the member count instead.
        return PlayerPrefs.GetInt(SELECT_GAME_MODE, (int)GameSaveData.MainGameMode.SINGLE) == (int)GameSaveData.MainGameMode.SINGLE;
    }

    public static bool CheckSelectGameMode(MainGameMode _mode) {
        return GetSelectGameMode() == _mode;
    }

    /// <summary>
    /// シングルでのプレイをしていますか？
    /// </summary>
    /// <returns></returns>
    public static bool IsSinglePlay()
    {
        // Depends on MEMBER_NUM, whose default is 1, so this is true until SetMemberNum stores
        // another count; GetImpactGaugePos uses it to choose between the shared and the per-player
        // key.
        return GetMemberNum() == 1;
    }

    public static void SetPlayFrameNum(int _value) {
        PlayerPrefs.SetInt(PLAY_FRAME_SETTING, _value);
        PlayerPrefs.Save();
    }

    public static int GetPlayFrameNum() {
        // Returns 2 when nothing is stored; the point and set settings below fall back to 3 and 1
        // in the same way.
        return PlayerPrefs.GetInt(PLAY_FRAME_SETTING, 2);
    }

    public static void SetMainGamePointSetting(int _point_value) {
        PlayerPrefs.SetInt(MAIN_GAME_POINT_SETTING, _point_value);
        PlayerPrefs.Save();
    }

    public static int GetMainGamePointSetting() {
        return PlayerPrefs.GetInt(MAIN_GAME_POINT_SETTING, 3);
    }

    public static void SetMainGameSetSetting(int _set_value) {
        PlayerPrefs.SetInt(MAIN_GAME_SET_SETTING, _set_value);
        PlayerPrefs.Save();
    }

    public static int GetMainGameSetSetting() {
        return PlayerPrefs.GetInt(MAIN_GAME_SET_SETTING, 1);
    }

    public static int GetSelectArea() {
        // Area selection defaults to 1 rather than 0 when unset.
        return PlayerPrefs.GetInt(SINGLE_SELECT_AREA, 1);
    }

    public static void SetSelectArea(int _area_num) {
        PlayerPrefs.SetInt(SINGLE_SELECT_AREA, _area_num);
        PlayerPrefs.Save();
    }

    public static int GetSingleAreaPoint() {
        return PlayerPrefs.GetInt(SINGLE_AREA_POINT, 0);
    }

    public static void SetSingleAreaPoint(int _point) {
        PlayerPrefs.SetInt(SINGLE_AREA_POINT, _point);
        PlayerPrefs.Save();
    }

    public static string GetSuspendData() {
        // An empty string comes back when no suspend data has been stored.
        return PlayerPrefs.GetString(SINGLE_SUSPEND_DATA, string.Empty);
    }
        
    public static void SetSuspendData(string _suspend_data) {
        PlayerPrefs.SetString(SINGLE_SUSPEND_DATA, _suspend_data);
        PlayerPrefs.Save();
    }

    public static string GetSuspendAreaObj() {
        return PlayerPrefs.GetString(SINGLE_SUSPEND_AREA_OBJ, string.Empty);
    }
        
    public static void SetSuspendAreaObj(string _suspend_area_obj) {
        PlayerPrefs.SetString(SINGLE_SUSPEND_AREA_OBJ, _suspend_area_obj);
        PlayerPrefs.Save();
    }

    public static int GetVideoContinue() {
        return PlayerPrefs.GetInt(SINGLE_VIDEO_CONTINUE, 0);
    }

    public static void SetVideoContinue(int _flg) {
        PlayerPrefs.SetInt(SINGLE_VIDEO_CONTINUE, _flg);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// プレイするコースの種類を設定
    /// </summary>
    /// <param name="_kind"></param>
    /// <param name="_save"></param>
    public static void SetPlayCourseKind(CourseKind _kind, bool _save = true) {
        PlayerPrefs.SetInt(PLAY_COURSE_KIND, (int)_kind);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// プレイするコースの種類を取得
    /// </summary>
    /// <returns></returns>
    public static CourseKind GetPlayCourseKind() {
        return (CourseKind)PlayerPrefs.GetInt(PLAY_COURSE_KIND, (int)CourseKind.Theme);
    }

    /// <summary>
    /// プレイするコースの種類が指定した種類と一致するか
    /// </summary>
    /// <param name="_kind"></param>
    /// <returns></returns>
    public static bool CheckPlayCourseKind(CourseKind _kind) {
        // Compares raw ints with the same Theme default as GetPlayCourseKind, so both agree on an
        // unset key.
        return PlayerPrefs.GetInt(PLAY_COURSE_KIND, (int)CourseKind.Theme) == (int)_kind;
    }

    /// <summary>
    /// 選択コース設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetSelectStageNo(int _no, bool _save = true) {
        PlayerPrefs.SetInt(SELECT_STAGE_NO, _no);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 選択コース取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectStageNo() {
        return PlayerPrefs.GetInt(SELECT_STAGE_NO, 0);
    }

    /// <summary>
    /// コースのアンロック情報設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_open"></param>
    /// <param name="_save"></param>
    public static void SetStageUnlock(int _no, bool _open, bool _save = true) {
        // Each stage number gets its own key, e.g. stage 3 is stored under "IS_LANE_UNLOCK3";
        // false stores 0.
        PlayerPrefs.SetInt(IS_STAGE_UNLOCK + _no, _open ? 1 : 0);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// コースのアンロック情報取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static bool IsStageUnlock(int _no) {
        // Stage 0 is reported unlocked whatever is stored; any other stage needs a stored 1.
        return _no == 0 || PlayerPrefs.GetInt(IS_STAGE_UNLOCK + _no, 0) == 1;
    }

    public static void SetSelectBallNo(int _no, int _playerNo = -1, bool _save = true) {
        // A _playerNo of -1 writes the unsuffixed key and any other value appends the number, e.g.
        // player 2 uses "SELECT_BALL_NO2"; GetSelectBallNo must be called with the same _playerNo
        // to read the value back.
        PlayerPrefs.SetInt(SELECT_BALL_NO + (_playerNo == -1 ? string.Empty : _playerNo.ToString()), _no);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    public static int GetSelectBallNo(int _playerNo = -1) {
        return PlayerPrefs.GetInt(SELECT_BALL_NO + (_playerNo == -1 ? string.Empty : _playerNo.ToString()), 0);
    }



    /// <summary>
    /// プレイモードの設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetSelectPlayMode(PlayMode _no, bool _save = true) {
        PlayerPrefs.SetInt( SELECT_PLAY_MODE, (int)_no );

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// プレイモードの設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetSelectPlayMode(int _no, bool _save = true) {
        // Raw int overload with no range check; CheckSelectPlayMode compares this stored int
        // directly with the PlayMode value.
        PlayerPrefs.SetInt( SELECT_PLAY_MODE, _no );

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// プレイモード取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectPlayMode() {
        // An unset key reads as 0, which is PlayMode.STROKE.
        return PlayerPrefs.GetInt( SELECT_PLAY_MODE, 0 );
    }

    /// <summary>
    /// プレイモードが指定したモードか判定
    /// </summary>
    /// <param name="_mode"></param>
    /// <returns>true : 指定したモードだ, false : 指定したモードではない</returns>
    public static bool CheckSelectPlayMode(PlayMode _mode) {
        return PlayerPrefs.GetInt( SELECT_PLAY_MODE, 0 ) == (int)_mode;
    }

    /// <summary>
    /// AIの強さ設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetAiStrength(int _no, bool _save = true) {
        PlayerPrefs.SetInt(AI_STRENGTH, _no);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stores the same int as the raw overload above, so callers may use either form.
    /// </summary>
    public static void SetAiStrength(GameDataParams.AiStrength _aiStrength, bool _save = true) {
        PlayerPrefs.SetInt(AI_STRENGTH, (int)_aiStrength);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// AIの強さ取得
    /// </summary>
    /// <returns></returns>
    public static int GetAiStrength() {
        return PlayerPrefs.GetInt(AI_STRENGTH, 2 );
    }

    /// <summary>
    /// AIの強さ判定
    /// </summary>
    /// <param name="_aiStrength"></param>
    /// <returns>true : 指定した強さ, false : 指定した強さではない</returns>
    public static bool CheckAiStrength(GameDataParams.AiStrength _aiStrength) {
        return PlayerPrefs.GetInt(AI_STRENGTH, 0 ) == (int)_aiStrength;
    }

    /// <summary>
    /// AIの戦略
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetAiTacticsType(int _no, bool _save = true) {
        PlayerPrefs.SetInt(AI_TACTICS_TYPE, _no);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    public static void SetAiTacticsType(GameDataParams.AiTacticsType _aiTacticsType, bool _save = true) {
        PlayerPrefs.SetInt(AI_TACTICS_TYPE, (int)_aiTacticsType);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// AIの戦略取得
    /// </summary>
    /// <returns></returns>
    public static int GetAiTacticsType() {
        return PlayerPrefs.GetInt(AI_TACTICS_TYPE, 0 );
    }

    /// <summary>
    /// AIの戦略判定
    /// </summary>
    /// <param name="_aiTacticsType"></param>
    /// <returns></returns>
    public static bool CheckAiTacticsType(GameDataParams.AiTacticsType _aiTacticsType) {
        return PlayerPrefs.GetInt(AI_TACTICS_TYPE, 0) == (int)_aiTacticsType;
    }

    /// <summary>
    /// プレイ可能ホール数設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetSelectHoleNum(int _no, bool _save = true) {
        PlayerPrefs.SetInt(SELECT_HOLE_NUM, _no);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// プレイ可能ホール数取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectHoleNum(bool _offset = false) {
        // With _offset true the raw stored selection index comes back; otherwise the index is
        // mapped through GameDataParams.GetPlayFrameNum, except in NETWORK mode, where the count
        // is fixed at 1 whatever is stored.
        if (_offset) {
            return PlayerPrefs.GetInt(SELECT_HOLE_NUM, 0);
        } else {
            if(CheckSelectGameMode(MainGameMode.NETWORK)) {
                return 1;
            }
            return GameDataParams.GetPlayFrameNum( PlayerPrefs.GetInt(SELECT_HOLE_NUM, 0) );
        }
    }

    /// <summary>
    /// 選択したキャラクター設定
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_save"></param>
    public static void SetSelectCharacter(CharacterType _type, bool _save = true) {
        PlayerPrefs.SetInt(SELECT_CHARACTER, (int)_type);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 選択したキャラクター取得
    /// </summary>
    /// <returns></returns>
    public static CharacterType GetSelectCharacter() {
        return (CharacterType)PlayerPrefs.GetInt(SELECT_CHARACTER, (int)CharacterType.GIRL);
    }

    /// <summary>
    /// 開始ホール番号設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_save"></param>
    public static void SetStartHoleNo(int _no, bool _save = true) {
        PlayerPrefs.SetInt(START_HOLE_NO, _no);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 開始ホール番号取得
    /// </summary>
    /// <returns></returns>
    public static int GetStartHoleNo() {
        return PlayerPrefs.GetInt(START_HOLE_NO, 0);
    }

    /// <summary>
    /// 終了ホール番号取得
    /// </summary>
    /// <returns></returns>
    public static int GetEndHoleNo() {
        // Counts the selected number of holes from the start hole inclusively and wraps past the
        // last hole; if MAX_HOLE_NUM were 9, start 7 with 3 holes gives (7 + 3 - 1) % 9 = 0,
        // covering holes 7, 8 and 0. In NETWORK mode the hole count is 1, so the end equals the
        // start.
        return ( GetStartHoleNo() + GetSelectHoleNum() - 1 ) % GameDataParams.MAX_HOLE_NUM;
    }

    public static void SetMemberNum(int _num, bool _save = true) {
        PlayerPrefs.SetInt(MEMBER_NUM, _num);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static int GetMemberNum() {
        // Defaults to 1; this count drives IsSinglePlay and sizes the arrays in GetBattleRanking
        // and DecideBattleRanking.
        return PlayerPrefs.GetInt(MEMBER_NUM, 1);
    }

    public static void SetPlayerNum(int _num, bool _save = true) {
        PlayerPrefs.SetInt(PLAYER_NUM, _num);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Default is 2; with _offset true the value is one less, so an unset key gives 1.
    /// </summary>
    public static int GetPlayerNum(bool _offset = false) {
        if(_offset) {
            return PlayerPrefs.GetInt(PLAYER_NUM, 2) - 1;
        } else {
            return PlayerPrefs.GetInt(PLAYER_NUM, 2);
        }
    }

    public static int GetCpuNum() {
        // Derived rather than read from CPU_NUM: member count minus the un-offset player count,
        // e.g. 4 members and 2 players give 2.
        return GetMemberNum() - GetPlayerNum();
    }

    public static void SetIsPlayerCpu(int _no, bool _flg, bool _save = true) {
        // Each player number gets its own key, e.g. player 1 uses "IS_PLAYER_CPU1"; IsPlayerCpu
        // reads an unset key as not a CPU.
        PlayerPrefs.SetInt(IS_PLAYER_CPU + _no, _flg ? 1 : 0);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static bool IsPlayerCpu(int _no) {
        return PlayerPrefs.GetInt(IS_PLAYER_CPU + _no, 0) == 1;
    }

    public static void SetPlayScore(int _holeNo, int _score, int _no = 0, bool _save = true) {
        // The key joins hole and player with an underscore, e.g. hole 3 for player 1 is
        // "PLAY_SCORE3_1"; the separator keeps hole 1 player 12 ("PLAY_SCORE1_12") apart from hole
        // 11 player 2 ("PLAY_SCORE11_2").
        PlayerPrefs.SetInt(PLAY_SCORE + _holeNo + "_" + _no, _score);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static int GetPlayScore(int _holeNo, int _no = 0) {
        // Unplayed holes read as 0, so totals count them as zero strokes.
        return PlayerPrefs.GetInt(PLAY_SCORE + _holeNo + "_" + _no, 0);
    }

    public static int GetPlayScoreTotal(int _startHoleNo, int _playHoleNo, int _no = 0) {
        int total = 0;
        int tempHoleNo = _startHoleNo;

        // プレイしたホールの最後まで
        while(true) {
            total += PlayerPrefs.GetInt(PLAY_SCORE + tempHoleNo + "_" + _no, 0);
            // Checked after adding, so the end hole is included and a start equal to the end sums
            // exactly one hole.
            if(tempHoleNo == _playHoleNo) {
                break;
            }
            tempHoleNo = (tempHoleNo + 1) % GameDataParams.MAX_HOLE_NUM;
        }

        return total;
    }

    /// <summary>
    /// ドライバーの順番を登録
    /// </summary>
    /// <param name="_playerNo"></param>
    /// <param name="_battingOrder"></param>
    /// <param name="_save"></param>
    public static void SetDriverBattingOrder(int _playerNo, int _battingOrder, bool _save = true) {
        // One key per player, such as "DRIVER_BATTING_ORDER2"; an unset player reads as 0.
        PlayerPrefs.SetInt(DRIVER_BATTING_ORDER + _playerNo, _battingOrder);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ドライバーの順番を取得
    /// </summary>
    /// <param name="_playerNo"></param>
    /// <returns></returns>
    public static int GetDriverBattingOrder(int _playerNo) {
        return PlayerPrefs.GetInt(DRIVER_BATTING_ORDER + _playerNo, 0);
    }

    /// <summary>
    /// 順位を決定してセーブ
    /// </summary>
    public static void DecideBattleRanking(PlayMode _mode) {
        // One entry per member, indexed 0 to member count - 1, matching the player numbers used as
        // key suffixes in SetPlayScore and the match-play keys.
        rankingData = new RankingData[ GameSaveData.GetMemberNum() ];

        // プレイしたデータ作成
        for(int i = 0; i < rankingData.Length; i++) {
            rankingData[i].playerNo = i;

            if(_mode == PlayMode.STROKE) {  // ストローク
                // Stroke play ranks by the total over the selected hole range, so fewer strokes
                // sort first.
                rankingData[i].score = GameSaveData.GetPlayScoreTotal( GameSaveData.GetStartHoleNo(), GameSaveData.GetEndHoleNo(), i );
            } else {    // マッチ
                // Match results count wins positively, so they are negated to make more wins sort
                // first; e.g. results [2, -2] become scores [-2, 2] and player 0 ranks first. The
                // full result array is recomputed for each member.
                rankingData[i].score = -GameSaveData.GetMatchPlayResult( GameSaveData.GetMemberNum(), GameSaveData.GetStartHoleNo(), GameSaveData.GetEndHoleNo() )[i];
            }
        }

        // 点数で順位を決める
        for(int i = 0; i < rankingData.Length; i++) {
            // Each pass runs from the end toward i and leaves the lowest remaining score at
            // position i, so the array ends in ascending score order; the strict less-than never
            // swaps equal scores, so tied players keep their player-number order.
            for(int j = rankingData.Length - 1; j > i; j--) {   // 降順に並び変える
                if(rankingData[j].score < rankingData[j - 1].score) {
                    rankingDataTemp = rankingData[j];
                    rankingData[j] = rankingData[j - 1];
                    rankingData[j - 1] = rankingDataTemp;
                }
            }
        }

        // セーブ
        for(int i = 0; i < rankingData.Length; i++) {
            // Writes rank i + 1 with saving deferred; the single Save after the loop persists all
            // ranks together.
            SetBattleRanking( rankingData[i].playerNo, i + 1, false );  // セーブ

            int tempIdx = i; // ランキングを登録した添字を一時退避

            // Equal scores sit next to each other after the sort, so this run gives every tied
            // player the same rank and moves i past them; the next distinct score then takes its
            // own position + 1, e.g. sorted scores [5, 5, 8, 8] produce ranks 1, 1, 3, 3.
            for(int j = i + 1; j < rankingData.Length; j++) {
                if(rankingData[i].score == rankingData[j].score) {
                    SetBattleRanking( rankingData[j].playerNo, tempIdx + 1, false );  // 同じ順位をセーブ
                    i++;    // 同じ順位の数だけ添字をずらす
                }
            }
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// 順位を設定
    /// </summary>
    /// <param name="_playerNo"></param>
    /// <param name="_ranking"></param>
    /// <param name="_save"></param>
    public static void SetBattleRanking(int _playerNo, int _ranking, bool _save = true) {
        // The player number is appended to the rank key; ranks are 1-based.
        PlayerPrefs.SetInt(BATTLE_RANKING + _playerNo, _ranking);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 指定したプレイヤーの順位を取得
    /// </summary>
    /// <param name="_playerNo"></param>
    /// <returns></returns>
    public static int GetBattleRanking(int _playerNo) {
        // An unset rank reads as 1, so a player with no stored rank looks tied for first.
        return PlayerPrefs.GetInt(BATTLE_RANKING + _playerNo, 1);
    }

    /// <summary>
    /// 順位を配列で取得
    /// </summary>
    /// <returns></returns>
    public static int[] GetBattleRanking() {
        // Sized by the current member count, so it reads players 0 to count - 1 however many were
        // ranked last time.
        int[] rankings = new int[ GetMemberNum() ];
        for(int i = 0; i < rankings.Length; i++) {
            rankings[i] = PlayerPrefs.GetInt(BATTLE_RANKING + i, 1);
        }
        return rankings;
    }

    /// <summary>
    /// 順位が全員引き分けかどうか判定
    /// </summary>
    /// <returns>true : 全員引き分け, false : 引き分けではない</returns>
    public static bool IsDrawBattleRanking() {
        int drawCount = 0;   // 引き分けの数

        int[] rankings = GetBattleRanking();
        for(int i = 0; i < rankings.Length; i++) {
            if(rankings[i] == 1) {  // 引き分け
                drawCount++;
            }
        }

        // True only when every member holds rank 1, which DecideBattleRanking produces when all
        // scores tie; with no rankings stored, every entry defaults to 1, so this also returns
        // true.
        return drawCount == GetMemberNum();
    }

    /// <summary>
    /// マッチプレイで勝っているプレイヤーのNoをカンマ区切りで書き込む
    /// </summary>
    /// <param name="_holeNo"></param>
    /// <param name="_memberNum"></param>
    /// <param name="_save"></param>

    public static void SetMatchPlayWin(int _holeNo, int _memberNum, bool _save = true) {
        // Reads this hole's scores for players 0 to _memberNum - 1; they must already be stored
        // with SetPlayScore, since missing ones read as 0.
        int[] scores = new int[_memberNum];

        // 人数分の点数取得
        for(int i = 0; i < _memberNum; i++) {
            scores[i] = GetPlayScore( _holeNo, i );
        }

        List<int> winnerNos = new List<int>();
        // Player 0 starts as the provisional leader; lower scores win, and each later player
        // either joins the list on a tie with the current best or replaces the whole list with a
        // new lower score.
        winnerNos.Add(0);

        // 点数比較（同点はリストに追加する）
        for(int i = 1; i < scores.Length; i++) {
            // Compared with scores[winnerNos[0]], the current best, since every listed winner
            // shares that score; e.g. scores [4, 3, 3] give [1] at i = 1 and [1, 2] at i = 2.
            if(scores[i] == scores[winnerNos[0]]) {
                winnerNos.Add(i);
            } else if(scores[i] < scores[winnerNos[0]]) {
                winnerNos.Clear();
                winnerNos.Add(i);
            }
        }

        // 全員引き分けの場合はスルー
        if (winnerNos.Count != _memberNum) {
            string winStr = string.Empty;
            // Joins the winner indices with commas and no trailing comma, e.g. [1, 2] becomes
            // "1,2"; the list always holds at least one entry, so index 0 exists.
            for(int i = 0; ; i++) {
                winStr += winnerNos[i];
                if(i == winnerNos.Count - 1) {
                    break;
                } else {
                    winStr += ",";
                }
            }
            PlayerPrefs.SetString(MATCH_PLAY_WIN + _holeNo, winStr);
        } else {
            PlayerPrefs.SetString(MATCH_PLAY_WIN + _holeNo, string.Empty);
        }

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    public static int[] GetMatchPlayWin(int _holeNo) {
        string winStr = PlayerPrefs.GetString(MATCH_PLAY_WIN + _holeNo, string.Empty);
        // Null means the hole was tied by everyone or has no stored result, so callers must check
        // for null before indexing.
        if(winStr == string.Empty) {
            return null;
        }

        string[] strs = winStr.Split(',');
        int[] nums = new int[strs.Length];
        for(int i = 0; i < nums.Length; i++) {
            // int.Parse throws if the stored text is not a comma-separated list of integers.
            nums[i] = int.Parse( strs[i] );
        }

        return nums;
    }

    /// <summary>
    /// マッチプレイのリザルト取得（何勝で負けているかが配列で返ってくる）
    /// </summary>
    /// <param name="_memberNum"></param>
    /// <param name="_startHoleNo"></param>
    /// <param name="_playHoleNo"></param>
    /// <returns></returns>
    public static int[] GetMatchPlayResult(int _memberNum, int _startHoleNo, int _playHoleNo) {
        // Each player's net record over the range: +1 per hole won (shared wins included) and -1
        // per hole lost, while holes with no winner list add nothing; e.g. for two players whose
        // hole winners are "0", none and "0", the result is [2, -2].
        int[] result = new int[_memberNum];

        bool isLose = false;

        MatchPlayData[] matchs = new MatchPlayData[_memberNum];
        for(int i = 0; i < matchs.Length; i++ ) {
            matchs[i].playerNo = i;
        }

        int tempHoleNo = _startHoleNo;

        // ホール終了まで
        while(true) {
            // Reads the winner list stored by SetMatchPlayWin for this hole, so SetMatchPlayWin
            // must have run for each hole in the range.
            int[] winPlayerNo = GetMatchPlayWin(tempHoleNo);

            if(winPlayerNo != null) {
                for(int i = 0; i < result.Length; i++) {
                    // Reset for each player, so a player missing from this hole's winner list
                    // loses one point.
                    isLose = true;

                    for (int j = 0; j < winPlayerNo.Length; j++) {
                        if (winPlayerNo[j] == i) {
                            result[i]++;
                            isLose = false;
                        }
                    }

                    if(isLose) {
                        result[i]--;
                    }
                }
            }

            // Tested after tallying, so the end hole is included; as in GetPlayScoreTotal, the end
            // must be reachable, that is between 0 and MAX_HOLE_NUM - 1 unless it equals the
            // start.
            if(tempHoleNo == _playHoleNo ) {
                break;
            }

            tempHoleNo = (tempHoleNo + 1) % GameDataParams.MAX_HOLE_NUM;
        }

        return result;
    }

    /// <summary>
    /// Single-hole form: 1 if the player is among the hole's winners, -1 if the hole has winners
    /// but not this player, and 0 when the hole has no winner list.
    /// </summary>
    public static int GetMatchPlayResult(int _playerNo, int _holeNo) {
        int[] winPlayerNo = GetMatchPlayWin(_holeNo);

        if(winPlayerNo != null) { // プレイしたホールがある
            for(int i = 0; i < winPlayerNo.Length; i++) {
                if(winPlayerNo[i] == _playerNo) { // ホールの勝者が指定したプレイヤーだった
                    return 1;
                }
            }
            return -1;
        }

        return 0;   // プレイしたホールはない
    }

    /// <summary>
    /// 所持ポイント設定
    /// </summary>
    /// <param name="_point"></param>
    /// <param name="_save"></param>
    public static void SetHavePoint(int _point, bool _save = true) {
        // Values above GameDataParams.MAX_HAVE_POINT are stored as that maximum; no lower bound is
        // applied here.
        PlayerPrefs.SetInt(HAVE_POINT, _point > GameDataParams.MAX_HAVE_POINT ? GameDataParams.MAX_HAVE_POINT : _point);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ポイント追加
    /// </summary>
    /// <param name="_point"></param>
    /// <param name="_save"></param>
    public static void AddHavePoint(int _point, bool _save = true) {
        // Adds to the stored total (0 when unset) and caps the sum at MAX_HAVE_POINT, so points
        // beyond the cap are dropped.
        int setPoint = PlayerPrefs.GetInt(HAVE_POINT, 0) + _point;
        PlayerPrefs.SetInt(HAVE_POINT, setPoint > GameDataParams.MAX_HAVE_POINT ? GameDataParams.MAX_HAVE_POINT : setPoint);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ポイント減らす
    /// </summary>
    /// <param name="_point"></param>
    /// <param name="_save"></param>
    public static void ReduceHavePoint(int _point, bool _save = true) {
        // Subtracts but floors the result at 0, so reducing 50 points from 30 stores 0.
        int setPoint = PlayerPrefs.GetInt(HAVE_POINT, 0) - _point;
        PlayerPrefs.SetInt(HAVE_POINT, setPoint < 0 ? 0 : setPoint);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 所持ポイント取得
    /// </summary>
    /// <returns></returns>
    public static int GetHavePoint() {
        return PlayerPrefs.GetInt(HAVE_POINT, 0);
    }

    /// <summary>
    /// ハイスコア設定
    /// </summary>
    /// <param name="_score"></param>
    /// <param name="_frameNo"></param>
    /// <param name="_save"></param>
    public static void SetRecordScore(int _score, int _frameNo, bool _save = true) {
        // The key is the record key, an underscore and the frame number, e.g. "RECORD_SCORE_2".
        PlayerPrefs.SetInt(RECORD_SCORE + "_" + _frameNo, _score);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ハイスコア取得
    /// </summary>
    /// <param name="_frameNo"></param>
    /// <returns></returns>
    public static int GetRecordScore(int _frameNo) {
        return PlayerPrefs.GetInt(RECORD_SCORE + "_" + _frameNo, NOT_PLAY_SCORE);
    }

    /// <summary>
    /// ハイスコアをチェックして更新したかどうか判定
    /// </summary>
    public static bool UpdateRecordScore(int _score, int _frameNo, bool _save = true) {
        // Lower is better: the record is written when none exists or the new score beats it, so a
        // stored 40 is replaced by 38 but not by 40 or 42; the return value tells whether it was
        // written.
        if(GetRecordScore(_frameNo) == NOT_PLAY_SCORE || _score < GetRecordScore(_frameNo)) {
            SetRecordScore(_score, _frameNo, _save);
            return true;
        }

        return false;
    }

    /// <summary>
    /// ボールのアンロック情報設定
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_unlock"></param>
    /// <param name="_save"></param>
    public static void SetUnlockBall(int _no, bool _unlock, bool _save = true, RACKET_COLOR_TYPE _color = RACKET_COLOR_TYPE.COLOR_0 ) {
        // The key joins the ball number and the colour member name, e.g. ball 2 in COLOR_1 is
        // "IS_CLUB_UNLOCK2_COLOR_1".
        PlayerPrefs.SetInt(IS_BALL_UNLOCK + _no + "_" + _color.ToString(), _unlock ? 1 : 0);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ボールのアンロック情報取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static bool IsUnlockBall(int _no, RACKET_COLOR_TYPE _color = RACKET_COLOR_TYPE.COLOR_0) {
        // With no stored flag, COLOR_0 of balls 0 to 3 counts as unlocked and everything else as
        // locked; a stored value overrides that default either way.
        return PlayerPrefs.GetInt(IS_BALL_UNLOCK + _no + "_" + _color.ToString(), _color == RACKET_COLOR_TYPE.COLOR_0 && _no < 4 ? 1 : 0) == 1;
    }

    /// <summary>
    /// アンロックしているボールの数
    /// </summary>
    /// <returns></returns>
    public static int GetNumUnlockBall() {
        int num = 0;

        // Counts COLOR_0, COLOR_1 and COLOR_2 for each ball up to GameDataParams.GetBallNum(), so
        // one ball can add up to three; a colour added to RACKET_COLOR_TYPE would not be counted
        // here without another check.
        for(int i = 0; i < GameDataParams.GetBallNum(); i++) {
            if(IsUnlockBall(i)) {
                num++;
            }
            if(IsUnlockBall(i,RACKET_COLOR_TYPE.COLOR_1)) {
                num++;
            }
            if(IsUnlockBall(i,RACKET_COLOR_TYPE.COLOR_2)) {
                num++;
            }
        }

        return num;
    }

    public static int GetUnlockRacketOtherColorNum(int _no) {
        int num = 0;

        // Starts at 1 to skip COLOR_0 and stops before MAX, so it counts only the extra colours
        // unlocked for one ball.
        for(int i = 1; i < (int)RACKET_COLOR_TYPE.MAX; i++) {
            if(IsUnlockBall(_no, (RACKET_COLOR_TYPE)i)) {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// インパクトゲージメーターの位置を記録
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_pos"></param>
    /// <param name="_save"></param>
    public static void SetImpactGaugePos(int _no, Vector3 _pos, bool _save = true) {
        // Saved as "x,y,z" text using each float's default string form; GetImpactGaugePos splits
        // on commas and parses the three parts back.
        stringTemp = _pos.x + "," + _pos.y + "," + _pos.z;
        PlayerPrefs.SetString(IMPACT_GAUGE_POS + _no, stringTemp);

        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// This overload has no player number and writes the unsuffixed key, which GetImpactGaugePos
    /// reads when only one member plays.
    /// </summary>
    public static void SetImpactGaugePos(Vector3 _pos, bool _save = true) {
        stringTemp = _pos.x + "," + _pos.y + "," + _pos.z;
        PlayerPrefs.SetString(IMPACT_GAUGE_POS, stringTemp);

        if (_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// インパクトゲージの位置取得リセット(シングルモード時)
    /// </summary>
    /// <param name="_save"></param>
    public static void ResetImpactGaugePos(bool _save = true ) {
        // Rewrites the per-player keys for players 0 to 3 to the same default text
        // GetImpactGaugePos falls back to; the unsuffixed single-play key is left untouched.
        for(int i = 0; i < 4; i++) {
            PlayerPrefs.SetString(IMPACT_GAUGE_POS + i, "-317,76,40");
        }

        if(_save){
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 保存したメーターの位置取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static Vector3 GetImpactGaugePos(int _no = -1) {
        // With one member the unsuffixed key is read and _no is ignored; otherwise _no is
        // appended, so the default -1 reads the key ending in "-1", which yields the default text
        // unless something wrote that key.
        if (IsSinglePlay()) {
            stringListTemp = PlayerPrefs.GetString(IMPACT_GAUGE_POS ,"-317,76,40").Split(',');
        } else {
            stringListTemp = PlayerPrefs.GetString(IMPACT_GAUGE_POS + _no, "-317,76,40").Split(',');
        }
        
        // Assumes three comma-separated parts; fewer parts throw IndexOutOfRangeException and
        // unparseable text throws FormatException.
        vec3Temp.x = float.Parse(stringListTemp[0]);
        vec3Temp.y = float.Parse(stringListTemp[1]);
        vec3Temp.z = float.Parse(stringListTemp[2]);

        return vec3Temp;
    }

    /// <summary>
    /// コース編集のデータを記録
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_data"></param>
    public static void SetCourseEditData(int _no, string _data) {
        // Each slot number has its own key; GetCourseEditData returns an empty string for a slot
        // that holds nothing.
        PlayerPrefs.SetString(COURSE_EDIT_DATA + _no, _data);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集のデータを取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static string GetCourseEditData(int _no) {
        return PlayerPrefs.GetString(COURSE_EDIT_DATA + _no, string.Empty);
    }

    /// <summary>
    /// コース編集の名前を記録
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_name"></param>
    public static void SetCourseEditName(int _no, string _name) {
        PlayerPrefs.SetString(COURSE_EDIT_NAME + _no, _name);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集の名前を取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static string GetCourseEditName(int _no) {
        return PlayerPrefs.GetString(COURSE_EDIT_NAME + _no, string.Empty);
    }

    /// <summary>
    /// コース編集のアップロード状態を記録
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_is_upload"></param>
    public static void SetCourseEditUpload(int _no, bool _is_upload) {
        PlayerPrefs.SetInt(COURSE_EDIT_UPLOAD + _no, _is_upload ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集のアップロード状態を取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static bool GetCourseEditUpload(int _no) {
        return PlayerPrefs.GetInt(COURSE_EDIT_UPLOAD + _no, 0) == 1;
    }

    /// <summary>
    /// コース編集のスロットロック状態を記録
    /// </summary>
    /// <param name="_no"></param>
    /// <param name="_is_lock"></param>
    public static void SetCourseEditSlotLock(int _no, bool _is_lock) {
        PlayerPrefs.SetInt(COURSE_EDIT_SLOT_LOCK + _no, _is_lock ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集のスロットロック状態を取得
    /// </summary>
    /// <param name="_no"></param>
    /// <returns></returns>
    public static bool GetCourseEditSlotLock(int _no) {
        // Unset slots read as locked because the default is 1; only SetCourseEditSlotLock(_no,
        // false) opens a slot.
        return PlayerPrefs.GetInt(COURSE_EDIT_SLOT_LOCK + _no, 1) == 1;
    }

    /// <summary>
    /// ゴルフコース編集スロットのインデックスを記録
    /// </summary>
    /// <param name="_idx"></param>
    public static void SetCurrentEditIdx(int _idx) {
        PlayerPrefs.SetInt(CURRENT_EDIT_IDX, _idx);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ゴルフコース編集スロットのインデックスを取得
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentEditIdx() {
        return PlayerPrefs.GetInt(CURRENT_EDIT_IDX, 0);
    }

    /// <summary>
    /// ゴルフコース編集スロットのページ番号を記録
    /// </summary>
    /// <param name="_pageIdx"></param>
    public static void SetCurrentEditPage(int _pageIdx) {
        PlayerPrefs.SetInt(CURRENT_EDIT_PAGE, _pageIdx);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ゴルフコース編集スロットのページ番号を取得
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentEditPage() {
        return PlayerPrefs.GetInt(CURRENT_EDIT_PAGE, 0);
    }

    /// <summary>
    /// コース編集プレイ用データを記録
    /// </summary>
    /// <param name="_data"></param>
    public static void SetSelectEditPlayCourseData(string _data) {
        PlayerPrefs.SetString(COURSE_EDIT_PLAY, _data);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集プレイ用データを取得
    /// </summary>
    /// <returns></returns>
    public static string GetSelectEditPlayCourseData() {
        return PlayerPrefs.GetString(COURSE_EDIT_PLAY, string.Empty);
    }

    /// <summary>
    /// 選択中コースIDを記録
    /// </summary>
    /// <param name="_id"></param>
    public static void SetSelectEditPlayCourseId(string _id) {
        PlayerPrefs.SetString(COURSE_EDIT_SELECT_ID, _id);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択中コースIDを取得
    /// </summary>
    /// <returns></returns>
    public static string GetSelectEditPlayCourseId() {
        return PlayerPrefs.GetString(COURSE_EDIT_SELECT_ID, string.Empty);
    }

    /// <summary>
    /// 選択中コースデータ名を記録
    /// </summary>
    /// <param name="_name"></param>
    public static void SetSelectCourseName(string _name) {
        PlayerPrefs.SetString(COURSE_EDIT_SELECT_NAME, _name);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択中コースデータ名を取得
    /// </summary>
    /// <returns></returns>
    public static string GetSelectCourseName() {
        return PlayerPrefs.GetString(COURSE_EDIT_SELECT_NAME, string.Empty);
    }

    /// <summary>
    /// 選択中コースのハイスコアを記録
    /// </summary>
    public static void SetChallengeHiscore(int _strokes) {
        // Overwrites without condition; unlike UpdateRecordScore, there is no comparison with the
        // stored value.
        PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_HISCORE, _strokes);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択中コースのハイスコアを取得
    /// </summary>
    /// <returns></returns>
    public static int GetChallengeHiscore() {
        return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_HISCORE, 99);
    }

    /// <summary>
    /// チャレンジプレイ日を記録
    /// </summary>
    public static void SetChallengeDate(string _date) {
        PlayerPrefs.SetString(COURSE_EDIT_CHALLENGE_DATE, _date);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// チャレンジプレイ日を取得
    /// </summary>
    /// <returns></returns>
    public static string GetChallengeDate() {
        return PlayerPrefs.GetString(COURSE_EDIT_CHALLENGE_DATE, string.Empty);
    }

    /// <summary>
    /// コース編集_ランキング参照
    /// </summary>
    public static void SetEditReadRanking(int _flg) {
        // Stores the int as given, but GetEditReadRanking treats only 1 as set, so any other value
        // reads back as false.
        PlayerPrefs.SetInt(COURSE_EDIT_READ_RANKING, _flg);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集_ランキング参照
    /// </summary>
    public static bool GetEditReadRanking() {
        return PlayerPrefs.GetInt(COURSE_EDIT_READ_RANKING, 0) == 1;
    }

    /// <summary>
    /// スタミナを記録
    /// </summary>
    public static void SetChallengeStamina(int _stamina) {
        PlayerPrefs.SetInt(COURSE_EDIT_CHALLENGE_STAMINA, _stamina);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// スタミナを取得
    /// </summary>
    /// <returns></returns>
    public static int GetChallengeStamina() {
        return PlayerPrefs.GetInt(COURSE_EDIT_CHALLENGE_STAMINA, 5);
    }

    /// <summary>
    /// チャレンジ報酬を受け取った日時を記録
    /// </summary>
    public static void SetChallengeRewardDate(string _date) {
        PlayerPrefs.SetString(COURSE_EDIT_CHALLENGE_REWARD_DATE, _date);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// チャレンジ報酬を受け取った日時を取得
    /// </summary>
    /// <returns></returns>
    public static string GetChallengeRewardDate() {
        return PlayerPrefs.GetString(COURSE_EDIT_CHALLENGE_REWARD_DATE, string.Empty);
    }

    /// <summary>
    /// 編集コースデータで選択中のマイリストIDを記録
    /// </summary>
    public static void SetMyListIdx(int _idx) {
        // Uses COURSE_EDIT_MYLIST_IDX, a separate key from the CURRENT_MYLIST_IDX used by
        // SetSelectMyListStartCourseId.
        PlayerPrefs.SetInt(COURSE_EDIT_MYLIST_IDX, _idx);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 編集コースデータで選択中のマイリストIDを取得
    /// </summary>
    /// <returns></returns>
    public static int GetMyListIdx() {
        return PlayerPrefs.GetInt(COURSE_EDIT_MYLIST_IDX, 0);
    }
    
    /// <summary>
    /// 選択中したマイリストの開始番号を記録
    /// </summary>
    public static void SetSelectMyListStartCourseId(int _idx) {
        PlayerPrefs.SetInt(CURRENT_MYLIST_IDX, _idx);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択中したマイリストの開始番号を取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectMyListStartCourseId() {
        return PlayerPrefs.GetInt(CURRENT_MYLIST_IDX, 0);
    }

    /// <summary>
    /// コース編集ヘルプダイアログのフラグ更新
    /// </summary>
    public static void SetEditHelpDialog(string _label, bool _enable) {
        // The label is appended to the key, giving one flag per label; GetEditHelpDialog must be
        // called with the same label to read it.
        PlayerPrefs.SetInt(COURSE_EDIT_HELP_DIALOG + _label, _enable ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// コース編集ヘルプダイアログのフラグ取得
    /// </summary>
    public static bool GetEditHelpDialog(string _label) {
        return PlayerPrefs.GetInt(COURSE_EDIT_HELP_DIALOG + _label, 0) == 1;
    }

    /// <summary>
    /// ガチャ用データを記録
    /// </summary>
    /// <param name="_data"></param>
    public static void SetGachaPreview(string _data) {
        PlayerPrefs.SetString(GACHA_PREVIEW, _data);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// ガチャ用データをを取得
    /// </summary>
    public static string GetGachaPreview() {
        return PlayerPrefs.GetString(GACHA_PREVIEW, string.Empty);
    }

    /// <summary>
    /// 選択したチャレンジ用コース番号登録
    /// </summary>
    /// <param name="_no"></param>
    public static void SetSelectChallengeStageNo(int _no) {
        PlayerPrefs.SetInt(SELECT_CHALLENGE_STAGE, _no);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択したチャレンジ用コース番号取得
    /// </summary>
    /// <returns></returns>
    public static int GetSelectChallengeStageNo() {
        return PlayerPrefs.GetInt(SELECT_CHALLENGE_STAGE, 0);
    }

    /// <summary>
    /// 選択したチャレンジ用エリア番号登録
    /// </summary>
    /// <param name="_no"></param>
    public static void SetSelectChallengeAreaNo(int _no) {
        PlayerPrefs.SetInt(SELECT_CHALLENGE_AREA, _no);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 選択したチャレンジ用エリア番号登録取得
    /// </summary>
    public static int GetSelectChallengeAreaNo() {
        return PlayerPrefs.GetInt(SELECT_CHALLENGE_AREA, 0);
    }

    /// <summary>
    /// 指定したエリアのチャレンジモードのステージクリアデータを記録
    /// </summary>
    /// <param name="_areaNo"></param>
    /// <param name="_stageNo"></param>
    /// <param name="_isClear"></param>
    /// <param name="_save"></param>
    public static void SetChallengeClearData(int _areaNo, int _stageNo, bool _isClear = true, bool _save = true) {
        // The key is the clear key with area and stage joined by underscores, e.g. area 1 stage 4
        // is "CHALLENGE_CLEAR_DATA_1_4".
        PlayerPrefs.SetInt(CHALLENGE_CLEAR_DATA + "_" + _areaNo + "_" + _stageNo, _isClear ? 1 : 0);
        if(_save) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 指定したエリアのステージがクリアしているか
    /// </summary>
    /// <param name="_areaNo"></param>
    /// <param name="_stageNo"></param>
    /// <returns></returns>
    public static bool IsChallengeClear(int _areaNo, int _stageNo) {
        return PlayerPrefs.GetInt(CHALLENGE_CLEAR_DATA + "_" + _areaNo + "_" + _stageNo, 0) == 1;
    }

    /// <summary>
    /// 指定したエリア番号のエリア達成報酬ゲットフラグを変更
    /// </summary>
    public static void SetChallengeGotAreaClearReward(int _areaNo, bool _flg = false) {
        // Does not call PlayerPrefs.Save, so the change persists only when a later Save runs or
        // Unity writes PlayerPrefs on quit; calling with just the area clears the flag because
        // _flg defaults to false.
        PlayerPrefs.SetInt(CHALLENGE_GOT_AREA_CLEAR_REWARD + "_" + _areaNo, _flg ? 1 : 0);
    }

    /// <summary>
    /// 指定したエリア番号のエリア達成報酬ゲットフラグを判定
    /// </summary>
    public static bool IsChallengeGotAreaClearReward(int _areaNo) {
        return PlayerPrefs.GetInt(CHALLENGE_GOT_AREA_CLEAR_REWARD + "_" + _areaNo, 0) == 1;
    }

    /// <summary>
    /// 指定したエリアのチャレンジモードのステージが全てクリア状態か確認
    /// </summary>
    /// <param name="_areaNo"></param>
    /// <returns></returns>
    public static bool CheckChallengeClear(int _areaNo) {
        // Stops at the first uncleared stage among stages 0 to ChallengeData.STAGE_ONESET_NUM - 1.
        for (int i = 0; i < ChallengeData.STAGE_ONESET_NUM; i++) {
            if (!IsChallengeClear(_areaNo, i)) { // 一つでもクリアしていなかったら終了
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 指定したエリアのチャレンジモードのステージが既定のステージ数クリアしている場合にtrue
    /// </summary>
    /// <param name="_areaNo"></param>
    /// <returns></returns>
    public static bool CheckChallengeUnlockNeedClear(int _areaNo) {
        int count = 0;
        // Counts every cleared stage in the set instead of stopping early, then compares with
        // ChallengeData.STAGE_UNLOCK_NEED; if a set had 5 stages and needed 3, any three cleared
        // stages would pass.
        for (int i = 0; i < ChallengeData.STAGE_ONESET_NUM; i++) {
            if(IsChallengeClear(_areaNo, i)) {
                count++;
            }
        }

        return count >= ChallengeData.STAGE_UNLOCK_NEED;
    }

    public static int GetNetworkResult() {
        // Returns 0 when no network result has been stored.
        return PlayerPrefs.GetInt(NETWORK_BATTLE_RESULT, 0);
    }

    public static void SetNetworkResult(int _playerNo) {
        PlayerPrefs.SetInt(NETWORK_BATTLE_RESULT, _playerNo);
        PlayerPrefs.Save();
    }
}
