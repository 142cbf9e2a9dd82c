/*
 * Builds and drives the end-of-game result screen. Open registers this object's close callback
 * with the scene manager and then picks one of four layouts from the saved game mode. Solo play
 * shows the score, the record and the points gained. Play against the CPU and online play stack
 * score boards and play a win, lose or draw effect. Local multiplayer shows a ranking view and a
 * score view that the player toggles between. Every button handler checks that this layer is the
 * active one and that the startup click delay has run out before it changes scene or plays a
 * sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultManager : MonoBehaviour
{
    /// <summary>
    /// One row of the multiplayer ranking. rank is 0-based and shared by tied scores, so scores
    /// 300, 250, 250 and 100 get ranks 0, 1, 1 and 3.
    /// </summary>
    public struct RankData//じぶんを表するやつ
    {
        public int rank;
        public int playerNo;
        public int score;

        public RankData(int _rank, int _playerNo, int _score)
        {
            rank = _rank;
            playerNo = _playerNo;
            score = _score;
        }
    }

    [SerializeField, Header("共通ボタンアンカー")]
    private GameObject commonbtnAnchor;
    [SerializeField, Header("戻るボタン")]
    private GameObject rtnButton;
    [SerializeField, Header("タイトル")]
    private GameObject titleButton;
    [SerializeField, Header("リトライ")]
    private GameObject retryButton;
    [SerializeField, Header("レーンセレクト")]
    private GameObject laneSelectButton;
    [SerializeField, Header("シェアボタンアンカー")]
    private Transform shareBtnAnchor;
    [SerializeField, Header("結果発表タイトル")]
    private Transform captionTitle;
    [SerializeField, Header("スコアボードアンカー")]
    private Transform scoreBoardAnchor;
    [SerializeField, Header("記録更新マーク")]
    private tk2dSprite spNewRecordMark;
    [SerializeField, Header("記録更新時エフェクトルート")]
    private GameObject objRecordEffectRoot;

    [SerializeField, Header("一人用スコアアンカー")]
    private GameObject singleScoreAnchor;
    [SerializeField, Header("一人用スコア")]
    private NumberSpriteManager singleScore;
    /// <summary>
    /// Index 0 is filled by ShowSingle and index 1 by ShowSingleVsCpu; highScoreList uses the same
    /// indexing.
    /// </summary>
    [SerializeField, Header("ハイスコアアンカーリスト")]
    private GameObject[] highScoreAnchorList;
    [SerializeField, Header("ハイスコアリスト")]
    private NumberSpriteManager[] highScoreList;
    [SerializeField, Header("一人用獲得ポイントアンカー")]
    private GameObject getPointAnchor;
    [SerializeField, Header("一人用獲得ポイント")]
    private NumberSpriteManager textGetPoint;
    [SerializeField, Header("練習モードエフェクトアンカー")]
    private Transform singleEffectAnchor;
    [SerializeField, Header("１人用リザルト")]
    private GameObject singleResultObj;

    //複数対戦先にが表示する用
    [SerializeField, Header("対戦情報背景")]
    private tk2dSlicedController[] multiDataBack;
    /// <summary>
    /// Index 0 holds the ranking view and index 1 the score view; multiDataBack,
    /// multiDataCreateAnchor, changeShowDataBtn and isMultiShowDataCreate all follow this indexing.
    /// </summary>
    [SerializeField, Header("対戦情報アンカー")]
    private GameObject[] multiDataAnchor;
    [SerializeField, Header("対戦情報生成アンカー")]
    private Transform[] multiDataCreateAnchor;
    /// <summary>
    /// One entry per member, in ranking order, created the first time the ranking view is built.
    /// </summary>
    private ResultPlayerRank[] multiRank;
    /// <summary>
    /// Each toggle button is placed at the bottom edge of the matching background after that
    /// background has been resized.
    /// </summary>
    [SerializeField, Header("表示情報変更ボタン")]
    private Transform[] changeShowDataBtn;
    /// <summary>
    /// Created only on the first score view with FrameNum 10, then reused.
    /// </summary>
    private ResultScoreBoardFull multiScoreBoardFull;
    [SerializeField, Header("対戦用リザルト")]
    private GameObject multiResultObj;

    //通信対戦用
    [SerializeField, Header("通信対戦スコアボードアンカー")]
    private Transform netWorkScoreBoardAnchor;
    [SerializeField, Header("通信対戦リザルトオブジェクト")]
    private GameObject networkResultObj;
    [SerializeField, Header("通信対戦エフェクトアンカー")]
    private Transform networkEffectAnchor;
    [SerializeField, Header("通信対戦データ")]
    private NumberSpriteManager[] networkData;

    //汎用
    private float btnClickInterval = 0.5f;
    /// <summary>
    /// Only index 1 is read: ShowSingleVsCpu raises the score board anchor by 60 before it places
    /// the boards.
    /// </summary>
    float[] singleScoreBoardAnchorOffset = { 0, 60.0f };//タイトルは60.0f
    float[] singleScoreBoardOffset = { 285.9f, 260.6f };
    float[] singleScoreBoardScale = { 0.75f, 0.86f };
    /// <summary>
    /// Filled once by ShowMultiRankData, then sorted and ranked in place.
    /// </summary>
    List<RankData> multiRankDataList = new List<RankData>();
    /// <summary>
    /// Per-view flags so that each multiplayer view builds its objects and grows its background
    /// only once. Later toggles only reposition the title and reactivate the view.
    /// </summary>
    bool[] isMultiShowDataCreate = new bool[2];
    /// <summary>
    /// Vertical step between ranking rows, before any extra height added for first place.
    /// </summary>
    float multiRankCreateOffset = 119.0f;
    /// <summary>
    /// Distance below the top edge of the active background at which the caption title sits.
    /// </summary>
    float multiCaptionTitleOffset = 8.8933f;
    float[] changeShowDataBtnOffset = { 79.5f, 79.5f };
    float networkScoreBoardScale = 0.86f;
    /// <summary>
    /// Height by which each online player frame is lifted above its score board.
    /// </summary>
    float networkUserDataOffset = 142.0f;

    /// <summary>
    /// CancelInvoke clears any Invoke or InvokeRepeating calls pending on this behaviour. The
    /// delayed calls in this class are started through StartCoroutine instead.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Close callback registered by OpenLayer. Its identity is also what IsActive compares against.
    /// </summary>
    private void LayerEnd(SceneManager.LayerCloseType _closeType)
    {
        //戻るタップしてたらリターンしてるはず（self check用）
        ReturnScene();
    }

    /// <summary>
    /// レイヤーをひらく
    /// </summary>
    private void OpenLayer()
    {
        // Registering LayerEnd makes this layer the current one, which IsActive and every button
        // handler depend on.
        SingletonCustom<SceneManager>.Instance.AddNowLayerCloseCallBack(LayerEnd);
    }

    /// <summary>
    /// Delegate equality compares both the target and the method. The check is true only while this
    /// instance's LayerEnd is the scene manager's current close callback, so a layer opened above
    /// this screen blocks its buttons.
    /// </summary>
    private bool IsActive()
    {
        //アクティブレイヤーが設定したレイヤーかどうか
        return SingletonCustom<SceneManager>.Instance.GetNowLayerCloseCallBack() == (SceneManager.LayerClose)LayerEnd;
    }


    /// <summary>
    /// Entry point for the screen. It must run before any button can pass the IsActive check,
    /// because it is what registers the callback.
    /// </summary>
    public void Open()
    {
        OpenLayer();

        // SINGLE with one member shows the solo layout, and with more members the CPU match. MULTI
        // and REAL_TIME share the local multiplayer layout, and NETWORK has its own. If no mode
        // matches, no layout is shown, but the BGM below is still restarted.
        if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.SINGLE))
        {
            if (SingletonCustom<MainPlayerManager>.Instance.MemberNum == 1)
            {
                ShowSingle();
            }
            else
            {
                ShowSingleVsCpu();
            }

        }
        else if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.MULTI))
        {
            ShowMulti();
        }
        else if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.NETWORK))
        {
            ShowNetwork();
        }
        else if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
        {
            ShowMulti();
        }

        // リザルト開始時にBGMを止めてフェードインさせて再生。初期化処理の見た目優先として多めにフェードさせる
        SingletonCustom<AudioManager>.Instance.BgmStop(SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetBgm(), true);
        // Restarts the stage's own BGM at half of GameDataParams.BGM_VOLUME.
        SingletonCustom<AudioManager>.Instance.BgmPlay(SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetBgm(), true, 0f, GameDataParams.BGM_VOLUME * 0.5f, 1f, 0);
    }

    //一人専用リザルト表示
    private void ShowSingle()
    {
        //スコアの生成ポジション移動
        SingletonCustom<ScoreManager>.Instance.MoveSocreBoard(0, scoreBoardAnchor.position);
        //スコアの生成サイズ変更
        SingletonCustom<ScoreManager>.Instance.SetScal(0 ,1.5f * (SingletonCustom<MainGameManager>.Instance.FrameNum == 5 ? singleScoreBoardScale[1] : 1));

        GameSaveData.SetVideoContinue(0);

        DelayCallMethod(() =>  SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_MAIN_GAME_RESULT, false, 0f, 1.0f, 1.0f, 0), 0.5f);

        int score = SingletonCustom<ScoreManager>.Instance.GetTotalScore(0);

        singleScoreAnchor.SetActive(true);
        singleScore.SetNumber(score.ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);

        //ハイスコア
        int recordScore = GameSaveData.GetRecordScore(SingletonCustom<MainGameManager>.Instance.FrameNum);
        bool newRecord = false;
        // The comparison is strict, so a score that only ties the stored record is not saved and
        // does not show the new-record mark or effect.
        if (score > GameSaveData.GetRecordScore(SingletonCustom<MainGameManager>.Instance.FrameNum))
        {
            GameSaveData.SetRecordScore(score, SingletonCustom<MainGameManager>.Instance.FrameNum);
            recordScore = score;
            newRecord = true;
            // The mark starts at zero scale so that it stays hidden until the delayed pop at 1.6
            // seconds.
            spNewRecordMark.transform.SetLocalScale(0.0f, 0.0f, 0.0f);
        }

        // ポイント獲得
        int getPoint = (int)(SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) * 0.5f);
        GameSaveData.AddHavePoint(getPoint);
        GameSaveData.SetSingleAreaPoint(0);

        // 記録更新時のエフェクトを再生
        objRecordEffectRoot.SetActive(newRecord);
        spNewRecordMark.gameObject.SetActive(newRecord);

        // The title is kept invisible at zero scale until the pop scheduled at 0.4 seconds, where
        // it jumps to scale 3 and bounces down to 1 over 0.2 seconds.
        captionTitle.SetLocalScale(0.0f, 0.0f, 1.0f);

        DelayCallMethod(()=> ReviewDialog.Show(), 1.5f);

        DelayCallMethod(() =>
        {
            //結果発表ボード
            captionTitle.SetLocalScale(3.0f, 3.0f, 1.0f);
            iTween.ScaleTo(captionTitle.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, 0.2f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce));
        }, 0.4f);

        //ハイスコア
        highScoreAnchorList[0].SetActive(true);
        if (highScoreAnchorList[0].activeSelf)
        {
            highScoreList[0].SetNumber(recordScore.ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
        }
        //獲得ポイント
        Debug.Log("獲得ポイント設定");
        textGetPoint.SetNumber(getPoint.ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
        // The mark animation is scheduled only for a new record. Otherwise the mark's GameObject
        // was already deactivated above.
        if (newRecord)
        {
            // 記録更新マーク
            DelayCallMethod(() =>
            {
                spNewRecordMark.transform.SetLocalScale(3.0f, 3.0f, 1.0f);
                iTween.ScaleTo(spNewRecordMark.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, 0.7f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBounce));
            }, 1.6f);
        }

        //シェアボタンの位置移動
        shareBtnAnchor.AddLocalPositionX(-19);

        //要らないボタン非表示
        laneSelectButton.gameObject.SetActive(false);

        //画面表示
        singleResultObj.SetActive(true);
    }

    //一人用対戦リザルト表示
    private void ShowSingleVsCpu()
    {
        //エフェクト表示
        if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) == SingletonCustom<ScoreManager>.Instance.GetTotalScore(1))
        {
            Instantiate(Resources.Load("Effect/Result/DrawEffect"), singleEffectAnchor.position, Quaternion.identity, singleEffectAnchor);
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.DRAW, false, 0f, 1.0f, 1.0f, 0f);
        }
        else if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) >= SingletonCustom<ScoreManager>.Instance.GetTotalScore(1))
        {
            // This branch runs only when the two totals differ, so the >= works as a strict win
            // for player 0.
            Instantiate(Resources.Load("Effect/Result/WinEffect"), singleEffectAnchor.position, Quaternion.identity, singleEffectAnchor);
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WIN, false, 0f, 1.0f, 1.0f, 0f);
        }
        else
        {
            Instantiate(Resources.Load("Effect/Result/LoseEffect"), singleEffectAnchor.position, Quaternion.identity, singleEffectAnchor);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.LOSE, false, 0f, 1.0f, 1.0f, 0f);
        }

        // Holds the boards in member order so that the layout loop below can position and scale
        // them.
        List<ScoreBoard> scoreBoardList1 = new List<ScoreBoard>();


        scoreBoardAnchor.AddLocalPositionY(singleScoreBoardAnchorOffset[1]);
        // With FrameNum 10, fresh full score board prefabs are created for every member. Otherwise
        // the boards that ScoreManager already holds are moved under the anchor.
        if (SingletonCustom<MainGameManager>.Instance.FrameNum == 10)
        {
            for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
            {
                //生成
                scoreBoardList1.Add((Instantiate(Resources.Load("UI/ScoreBoard/ScoreBoardFull"), scoreBoardAnchor.position,
                                                            Quaternion.identity, scoreBoardAnchor) as GameObject).GetComponent<ScoreBoard>());
                // MemberOlder[i] supplies the player number for slot i, the same mapping
                // ShowMultiRankData uses.
                scoreBoardList1[i].Init(SingletonCustom<MainGameManager>.Instance.FrameNum, SingletonCustom<MainPlayerManager>.Instance.MemberOlder[i], SingletonCustom<MainGameManager>.Instance.FrameNum, true);
                scoreBoardList1[i].SetData(SingletonCustom<ScoreManager>.Instance.GetScoreData(i), SingletonCustom<MainGameManager>.Instance.FrameNum, true);
            }
        }
        else
        {
            for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
            {
                SingletonCustom<ScoreManager>.Instance.SetParent(i, scoreBoardAnchor);
                scoreBoardList1.Add(SingletonCustom<ScoreManager>.Instance.GetBoard(i));
            }
        }
        //作ったやつ位置調整
        Vector3 offset = CalcManager.mVector3Zero;
        if (SingletonCustom<MainGameManager>.Instance.FrameNum == 10)
        {
            // The first board starts half the stack's height above the anchor, so the stack is
            // centred. With two members and FrameNum 10 the boards land at +142.95 and -142.95.
            offset.y = singleScoreBoardOffset[0] * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1) * 0.5f;
        }
        else
        {
            offset.y = singleScoreBoardOffset[1] * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1) * 0.5f;
        }
        for (int i = 0; i < scoreBoardList1.Count; i++)
        {
            if (SingletonCustom<MainGameManager>.Instance.FrameNum == 10)
            {
                scoreBoardList1[i].ChangeShowType(0);
            }
            else
            {
                scoreBoardList1[i].ChangeShowType(1);
            }
            // The board is placed at the current offset before the offset steps down, so board i
            // ends up one spacing below board i-1.
            scoreBoardList1[i].transform.position = scoreBoardAnchor.position + offset;
            if (SingletonCustom<MainGameManager>.Instance.FrameNum == 10)
            {
                offset.y -= singleScoreBoardOffset[0];
                scoreBoardList1[i].transform.SetLocalScale(singleScoreBoardScale[0], singleScoreBoardScale[0], 1.0f);
            }
            else
            {
                offset.y -= singleScoreBoardOffset[1];
                scoreBoardList1[i].transform.SetLocalScale(singleScoreBoardScale[1], singleScoreBoardScale[1], 1.0f);
            }
        }

        // The solo score and points widgets belong to the shared single result object and are
        // hidden for the CPU match.
        singleScoreAnchor.SetActive(false);
        getPointAnchor.SetActive(false);

        //１プレイだけどスコアハイだったらハイスコア更新
        int highScore = GameSaveData.GetRecordScore(SingletonCustom<MainGameManager>.Instance.FrameNum);
        // Only player 0's total can set the record, and it does so whether that player won or
        // lost.
        if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) > highScore)
        {
            highScore = SingletonCustom<ScoreManager>.Instance.GetTotalScore(0);
            GameSaveData.SetRecordScore(highScore, SingletonCustom<MainGameManager>.Instance.FrameNum);
        }

        //ハイスコア
        highScoreAnchorList[1].SetActive(true);
        highScoreList[1].SetNumber(highScore.ToString(), -1, -1, NumberSpriteManager.FONT_TYPE.MAX);
        //シェアボタンの位置移動
        shareBtnAnchor.AddLocalPositionX(47f);
        //ステージ開放（シングル）
        if (!GameSaveData.IsStageUnlock(GameSaveData.GetSelectStageNo())
        && SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) > SingletonCustom<ScoreManager>.Instance.GetTotalScore(1))
        {
            // The unlock happens only on a strict win over player 1 and only while the stage is
            // still locked, so the message appears once per stage.
            GameSaveData.SetStageUnlock(GameSaveData.GetSelectStageNo(), true);
            SingletonCustom<DM>.Instance.OpenDialog(
                DM.PARAM_LIST.DIALOG_TEXT, SingletonCustom<StageListManager>.Instance.GetStageData(GameSaveData.GetSelectStageNo()).GetNameText() + "レーンが" + Environment.NewLine + "開放されました",
                DM.PARAM_LIST.POS_Y_L, 74.0f);
        }

        //画面表示
        singleResultObj.SetActive(true);

    }

    //複数人対戦リザルト表示
    private void ShowMulti()
    {
        // Local multiplayer always opens on the ranking view. The score view is built only when
        // the toggle button is pressed.
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BATTLE_RESULT, false, 0f, 1.0f, 1.0f, 0f);

        //ランク表示
        ShowMultiRankData();
        

        //シェアボタンの位置移動
        shareBtnAnchor.AddLocalPositionX(47f);

        //画面表示
        multiResultObj.SetActive(true);
    }

    private void ShowMultiRankData()
    {

        //対戦リザルト表示用ランクデータ作成
        if (!isMultiShowDataCreate[0])
        {
            // The array is sized from MemberNum here, so the member count must already be final
            // when the screen opens.
            multiRank = new ResultPlayerRank[SingletonCustom<MainPlayerManager>.Instance.MemberNum];

            // Members are added in reverse slot order. Each entry pairs MemberOlder[i] with slot
            // i's total score and starts with a placeholder rank of 0.
            for (int i = SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1; i >= 0; i--)
            {
                multiRankDataList.Add(new RankData(0, SingletonCustom<MainPlayerManager>.Instance.MemberOlder[i], SingletonCustom<ScoreManager>.Instance.GetTotalScore(i)));
            }

            //降順にソート
            multiRankDataList.Sort((RankData a, RankData b) => { return (b.score - a.score); });
            //ランク確定
            for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
            {
                // After the descending sort, each entry takes the previous entry's rank when the
                // scores tie, and otherwise its own index. Tied players therefore get the same
                // rank whatever order the sort leaves them in.
                if (i == 0)//最初はそのまま
                {
                    // RankData is a struct and the List indexer returns a copy, so each entry is
                    // replaced as a whole rather than having its rank field assigned.
                    multiRankDataList[i] = new RankData(0, multiRankDataList[i].playerNo, multiRankDataList[i].score);
                }
                else if (multiRankDataList[i].score == multiRankDataList[i - 1].score)//もし一つ前のランクと同じだった場合
                {
                    multiRankDataList[i] = new RankData(multiRankDataList[i - 1].rank, multiRankDataList[i].playerNo, multiRankDataList[i].score);
                }
                else
                {
                    multiRankDataList[i] = new RankData(i, multiRankDataList[i].playerNo, multiRankDataList[i].score);
                }
            }

            // Extra downward shift that builds up below first-place rows, on top of the fixed 119
            // spacing.
            float heightOffset = 0;
            //確定したランク通知
            for (int i = 0; i < multiRank.Length; i++)
            {
                multiRank[i] = (Instantiate(Resources.Load("UI/Result/ResultPlayerRank"),
                                                            multiDataCreateAnchor[0].position,
                                                                    Quaternion.identity, multiDataCreateAnchor[0]) as GameObject).GetComponent<ResultPlayerRank>();
                multiRank[i].Init(multiRankDataList[i].rank, multiRankDataList[i].playerNo, multiRankDataList[i].score);

                if (i != 0)
                {
                    // Each step below a first-place row adds the difference between the row's two
                    // GetHeightHalf values. It is added once more when this row is also first
                    // place, so a tie for first adds it twice at row 1.
                    if (multiRankDataList[i - 1].rank == 0)
                    {
                        //１つ上のやつを更新した時の下部分分上げる
                        heightOffset += (multiRank[i].GetHeightHalf(0) - multiRank[i].GetHeightHalf(1));
                        //自分が首位ならまた加算
                        if (multiRankDataList[i].rank == 0)
                        {
                            heightOffset += multiRank[i].GetHeightHalf(0) - multiRank[i].GetHeightHalf(1);
                        }
                    }
                }

                // With no first-place extras, rows sit at local y 0, -119 and -238 for three
                // players.
                multiRank[i].transform.SetLocalPositionY(-(i * multiRankCreateOffset + heightOffset));
            }
            //真ん中位置調整
            multiDataCreateAnchor[0].AddLocalPositionY(((multiRank[0].transform.localPosition.y - multiRank[multiRank.Length - 1].transform.localPosition.y) * 0.5f));

            //背景のサイズ調整
            if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2)
            {
                // With more than two members the background grows by the span from the second row
                // to the last, which is 119 for three players with no extras.
                multiDataBack[0].DimensionsY += multiRank[1].transform.localPosition.y - multiRank[multiRank.Length - 1].transform.localPosition.y;
            }

            //切り替えボタンの位置調整
            changeShowDataBtn[0].SetPositionY(multiDataBack[0].transform.position.y - multiDataBack[0].DimensionsY * 0.5f + changeShowDataBtnOffset[0]);
            // Set only after the rows, the background and the button are all laid out, so toggling
            // back to this view skips the whole block.
            isMultiShowDataCreate[0] = true;
        }

        //タイトルの位置調整
        captionTitle.SetPositionY(multiDataBack[0].transform.position.y + multiDataBack[0].DimensionsY * 0.5f - multiCaptionTitleOffset);

        //リザルトランク表示
        multiDataAnchor[0].SetActive(true);
    }

    private void ShowMultiScoreData()
    {
        if (!isMultiShowDataCreate[1])
        {
            // With FrameNum 10 one combined board prefab is used. Otherwise each member's
            // ScoreManager board is moved under the creation anchor.
            if (SingletonCustom<MainGameManager>.Instance.FrameNum == 10)
            {
                //対戦リザルト表示用スコアボード作成
                if (multiScoreBoardFull == null)
                {
                    //生成
                    multiScoreBoardFull = (Instantiate(Resources.Load("UI/Result/ResultScoreBoardFull"),
                                                                multiDataCreateAnchor[1].position,
                                                                        Quaternion.identity, multiDataCreateAnchor[1]) as GameObject).GetComponent<ResultScoreBoardFull>();

                    multiScoreBoardFull.Init();
                }
                // The background always grows by 90 for the combined board, and by GetAddSize on
                // top of that when there are more than two members.
                multiDataBack[1].DimensionsY += 90;
                if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2)
                {
                    multiDataBack[1].DimensionsY += multiScoreBoardFull.GetAddSize();
                }
            }
            else
            {
                //スコアボード
                Vector3 offset = CalcManager.mVector3Zero;
                // The boards are centred at a 146 spacing: four players start at +219 and then
                // move through 73, -73 and -219.
                offset.y = 146.0f * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 1) * 0.5f;

                Debug.Log("オフセット = " + offset.y);
                for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
                {
                    //保持してるボードを生成位置に置く
                    SingletonCustom<ScoreManager>.Instance.SetParent(i, multiDataCreateAnchor[1]);
                    // The board is moved after it is reparented, and MoveSocreBoard takes a world
                    // position: the anchor position plus the running offset.
                    SingletonCustom<ScoreManager>.Instance.MoveSocreBoard(i, multiDataCreateAnchor[1].position + offset);
                    SingletonCustom<ScoreManager>.Instance.ChangeShowType(i, 0);
                    offset.y -= 146.0f;
                    SingletonCustom<ScoreManager>.Instance.SetScal(i ,0.65f);
                }
                if (SingletonCustom<MainPlayerManager>.Instance.MemberNum > 2)
                {
                    // Each member beyond the second adds one 146 spacing to the background, so
                    // four players add 292.
                    multiDataBack[1].DimensionsY += 146.0f * (SingletonCustom<MainPlayerManager>.Instance.MemberNum - 2);
                }
            }

            //切り替えボタンの位置調整
            changeShowDataBtn[1].SetPositionY(multiDataBack[1].transform.position.y - multiDataBack[1].DimensionsY * 0.5f + changeShowDataBtnOffset[1]);
            // Marks the score view as built so that later toggles only reposition the title and
            // reactivate this view.
            isMultiShowDataCreate[1] = true;
        }

        //タイトルの位置調整
        captionTitle.SetPositionY(multiDataBack[1].transform.position.y + multiDataBack[1].DimensionsY * 0.5f - multiCaptionTitleOffset);

        //リザルトランク表示
        multiDataAnchor[1].SetActive(true);
    }

    /// <summary>
    /// 表示切り替えボタンをクリックした時に呼ばれる
    /// </summary>
    public void ClickChangeShowData()
    {
        // Ignores presses while another layer is on top of this screen.
        if (!IsActive())
        {
            return;
        }

        // Whichever view is currently active is hidden and the other one is shown. The first
        // switch to each view builds it.
        if (multiDataAnchor[0].activeSelf == true)
        {
            multiDataAnchor[0].SetActive(false);
            ShowMultiScoreData();
        }
        else
        {
            multiDataAnchor[1].SetActive(false);
            ShowMultiRankData();
        }
    }


    ////オンライン対戦用
    private void ShowNetwork()
    {
        // Player 0's total is compared with player 1's. The draw is checked first, so the >=
        // branch is reached only on a strict win.
        if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) == SingletonCustom<ScoreManager>.Instance.GetTotalScore(1))
        {
            Instantiate(Resources.Load("Effect/Result/DrawEffect"), networkEffectAnchor.position, Quaternion.identity, networkEffectAnchor);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.DRAW, false, 0f, 1.0f, 1.0f, 0f);
            // Stores the outcome in PlayerPrefs as 0 for a win, 1 for a loss and 2 for a draw.
            PlayerPrefs.SetInt("DEFINE_BATTLE_RESULT", 2);
        }
        else if (SingletonCustom<ScoreManager>.Instance.GetTotalScore(0) >= SingletonCustom<ScoreManager>.Instance.GetTotalScore(1))
        {
            Instantiate(Resources.Load("Effect/Result/WinEffect"), networkEffectAnchor.position, Quaternion.identity, networkEffectAnchor);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.WIN, false, 0f, 1.0f, 1.0f, 0f);
            PlayerPrefs.SetInt("DEFINE_BATTLE_RESULT", 0);
        }
        else
        {
            Instantiate(Resources.Load("Effect/Result/LoseEffect"), networkEffectAnchor.position, Quaternion.identity, networkEffectAnchor);

            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.LOSE, false, 0f, 1.0f, 1.0f, 0f);
            PlayerPrefs.SetInt("DEFINE_BATTLE_RESULT", 1);
        }

        // All boards are reparented before any are positioned, so that each board's world position
        // is set under its final parent.
        for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
        {
            SingletonCustom<ScoreManager>.Instance.SetParent(i, netWorkScoreBoardAnchor);
        }
        // The offset starts at zero, so board 0 sits on the anchor and each following board sits
        // 327.4 lower, with no centring.
        Vector3 offset = CalcManager.mVector3Zero;
        for (int i = 0; i < SingletonCustom<MainPlayerManager>.Instance.MemberNum; i++)
        {
            SingletonCustom<ScoreManager>.Instance.GetBoard(i).ChangeShowType(2);
            SingletonCustom<ScoreManager>.Instance.GetBoard(i).transform.position = netWorkScoreBoardAnchor.position + offset;

            //プレイヤーアイコン生成
            var userDataFrame = (Instantiate(Resources.Load("UI/Result/ResultUserDataFrame"), netWorkScoreBoardAnchor.position + offset,
                Quaternion.identity, netWorkScoreBoardAnchor) as GameObject).GetComponent<UserDataFrame>();
            //自分かそうでないかで色を分ける
            if (i == 0)
            {
                // Slot 0 uses the local player's online data and every other slot uses the
                // rival's, with the title text built from two AchiveList entries joined by an
                // AchiveLinkList entry.
                userDataFrame.SetData(OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve1, 0] + OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink] + OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve2, 0], SingletonCustom<NiftyNetwork>.Instance.myData.userName, SingletonCustom<NiftyNetwork>.Instance.myData.kindPen);
            }
            else
            {
                userDataFrame.SetData(OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1, 0] + OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink] + OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2, 0], SingletonCustom<NiftyNetwork>.Instance.rivalData.userName, SingletonCustom<NiftyNetwork>.Instance.rivalData.kindPen);
            }


            //プレイヤーアイコンをスコアボードの位置から上に配置
            userDataFrame.transform.AddLocalPositionY(networkUserDataOffset);
            // The frame's colour depends only on the slot index.
            userDataFrame.SetPlayerColor(i);


            offset.y -= 327.4f;
            SingletonCustom<ScoreManager>.Instance.GetBoard(i).transform.SetLocalScale(networkScoreBoardScale, networkScoreBoardScale, 1.0f);
        }
        // The anchor is scaled after the boards and frames are placed, so the whole group grows by
        // 1.15 around the anchor.
        netWorkScoreBoardAnchor.SetLocalScale(1.15f, 1.15f, 1.0f);
        // The online layout hides the common button group.
        commonbtnAnchor.SetActive(false);
        networkResultObj.SetActive(true);
    }






    private void Update()
    {
        // The countdown starts at 0.5 and is never reset, so button presses are ignored for
        // roughly the first half second after Update starts running, and are accepted after that.
        btnClickInterval -= Time.deltaTime;
    }



    ////演出制御
    public void ShowResultProduction()
    {
    }

    private void StartOnlineResultNetwork()
    {

    }

    /// <summary>
    /// Like every button handler here, it returns early unless this layer is active and the startup
    /// delay has run out, and only then changes scene and plays the button sound.
    /// </summary>
    public void ClickTitleButton()
    {

        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.TITLE, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    public void ClickRetryButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.MAIN_GAME, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);

    }

    public void ClickReturnButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        // Goes to the ONLINE_BATTLE scene.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.ONLINE_BATTLE, LoadingManager.FADE_TYPE.OUT, false);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    public void ClickLaneSelectButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        // Goes to the STAGE_SELECT scene. ShowSingle hides this button in the solo layout.
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SceneType.STAGE_SELECT, LoadingManager.FADE_TYPE.OUT, false);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    public void ClickRtnButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        // Runs the same ReturnScene step that LayerEnd calls when the layer is closed.
        ReturnScene();
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    /// <summary>
    /// 戻る際の処理
    /// </summary>
    private void ReturnScene()
    {

    }

    public void ClickLineButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }

        // Hands an empty message to the share helper.
        PostShare.ToLINE(string.Empty);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    public void ClickTwitterButton()
    {
        if (!IsActive())
        {
            return;
        }

        if (btnClickInterval > 0)
        {
            return;
        }


        // Hands empty text to the share helper's other target.
        PostShare.ToTwitter(string.Empty, string.Empty);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON, false, 0f, 1.0f, 1.0f, 0);
    }

    /// <summary>
    /// Runs an action after a delay on this behaviour's coroutine runner. ShowSingle uses it to
    /// stagger its animations and sounds.
    /// </summary>
    public void DelayCallMethod(Action _method, float _waitTime)
    {
        StartCoroutine(_DelayCallMethod(_method, _waitTime));
    }

    private IEnumerator _DelayCallMethod(Action _method, float _waitTime)
    {
        // WaitForSeconds counts scaled time, so changes to Time.timeScale stretch or pause these
        // delays. A null action is skipped once the wait ends.
        yield return new WaitForSeconds(_waitTime);

        if (_method != null)
            _method();
    }
}
