/*
 * Builds one player's score board at runtime and keeps it updated: Init creates a row of score
 * frames from prefabs, lays them out edge to edge, places the total-score frame, player badge and
 * masks, and centres everything on boardAnchor. When there are more frames than showFrameNum, only
 * a window of them is visible between two masks, and UpdateFramePos slides frameAnchor left one
 * frame step at a time. SetData fills frames and the running total, and the foul and disconnect
 * methods switch icon objects. ChangeShowType rearranges the finished board. Init must run first,
 * because it creates scoreFrameList and sets the total-frame index and boardWidth that every other
 * member reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBoard : MonoBehaviourExtension
{
    [SerializeField, Header("背景")]
    tk2dSlicedController back;

    [SerializeField, Header("プレイヤー表記背景")]
    ScoreFrame[] playerBackFrame;
    [SerializeField, Header("プレイヤー表記")]
    tk2dSpriteController[] playerNo;
    /// <summary>
    /// Created by Init with one entry per frame; it stays null until Init runs.
    /// </summary>
    ScoreFrame[] scoreFrameList;
    [SerializeField, Header("総合スコア")]
    ScoreFrame[] totalScoreList;
    /// <summary>
    /// Running total copied from the newest completed frame in SetData, so ChangeShowType can
    /// redraw it when it swaps total frames.
    /// </summary>
    int totalScoreNum = 0;
    /// <summary>
    /// Index into totalScoreList that TotalScoreFrame returns. Init sets it to 1 for three or more
    /// members outside results; ChangeShowType can reset it to 0.
    /// </summary>
    int useTotalScoreFrameNo = 0;
    [SerializeField, Header("ボードアンカー")]
    Transform boardAnchor;
    [SerializeField, Header("フレームアンカー")]
    Transform frameAnchor;
    /// <summary>
    /// Horizontal extent of the visible board, computed in Init and reduced again by NETWORK setup
    /// and ChangeShowType type 1.
    /// </summary>
    float boardWidth = 0f;
    [SerializeField, Header("マスク")]
    GameObject[] mask;
    int showFrameNum = 0;
    /// <summary>
    /// Index of the first visible frame while scrolling. It is stored even when UpdateFramePos
    /// returns early.
    /// </summary>
    int nowShowFrameNo = 0;

    [SerializeField, Header("マスク")]
    GameObject[] maskTop;
    [SerializeField, Header("ユーザー情報背景")]
    tk2dSlicedController userDataBack;
    [SerializeField, Header("ユーザー名")]
    TextMesh userNameText;
    [SerializeField, Header("ファール表示アンカー")]
    BoxCollider foulTexAnchor;
    [SerializeField, Header("ファール表示リスト")]
    GameObject[] foulTexList;
    [SerializeField, Header("接続切れ表示")]
    GameObject disConnectTex;
    bool isDisConnect = false;

    /// <summary>
    /// Only filled in REAL_TIME mode for player 0 or 1: one raised copy per frame, followed by one
    /// copy of the total frame as the last entry.
    /// </summary>
    List<GameObject> scoreFrameListHeadLine = new List<GameObject>();
    UserDataFrame userDataFrame;

    int frameNum;

    /// <summary>
    /// Masks are offset by this amount beyond a frame edge so that the mask's inner edge lands on
    /// that edge.
    /// </summary>
    float maskHalfWidth = 500f;
    /// <summary>
    /// Adjacent frames overlap by this amount so their borders share one line.
    /// </summary>
    float lineSize = 6f;

    float foulTexOffset = 5f;

    public ScoreFrame[] ScoreFrameList
    {
        get
        {
            return scoreFrameList;
        }
    }

    public bool IsDisConnect
    {
        get
        {
            return isDisConnect;
        }
    }

    /// <summary>
    /// _frameNum must be at least 1. When it exceeds _showFrameNum, _showFrameNum must be between 1
    /// and _frameNum, and mask must have two entries. _result selects the results layout, which
    /// always uses total frame 0.
    /// </summary>
    public void Init(int _frameNum, int _playerNo, int _showFrameNum, bool _result)
    {
        frameNum = _frameNum;
        showFrameNum = _showFrameNum;

        if (SingletonCustom<MainPlayerManager>.Instance.MemberNum >= 3 && !_result)
        {
            useTotalScoreFrameNo = 1;
        }
        else
        {
            useTotalScoreFrameNo = 0;
        }
        // The chosen total frame is activated before it is measured and positioned below.
        TotalScoreFrame.gameObject.SetActive(true);

        scoreFrameList = new ScoreFrame[frameNum];
        Vector2 pos = Vector2.zero;
        for (int i = 0; i < scoreFrameList.Length; i++)
        {

            // The last frame comes from its own prefab, which UpdateFramePos treats as possibly
            // wider than the others.
            if (i == scoreFrameList.Length - 1)
            {
                scoreFrameList[i] = (Instantiate(Resources.Load("UI/ScoreBoard/ScoreFrameLast"), frameAnchor.position, Quaternion.identity, frameAnchor) as GameObject).GetComponent<ScoreFrame>();
            }
            else
            {
                scoreFrameList[i] = (Instantiate(Resources.Load("UI/ScoreBoard/ScoreFrame"), frameAnchor.position, Quaternion.identity, frameAnchor) as GameObject).GetComponent<ScoreFrame>();
            }

            scoreFrameList[i].Init(i);
            if (i != 0)
            {
                // Centre-to-centre step is half of each width minus the overlap. With frames 100
                // wide and lineSize 6: 50 - 6 + 50 = 94, so frame 1 sits at x 94 and frame 2 at x
                // 188.
                pos.x += scoreFrameList[i - 1].FrameSize.x * 0.5f - lineSize;
                pos.x += scoreFrameList[i].FrameSize.x * 0.5f;

                // On an object whose name contains "Full", every index that is a multiple of 6
                // starts over at x 0. Its y is set to one frame height, less the overlap, below
                // the origin row.
                if (gameObject.name.IndexOf("Full") >= 0)
                {
                    if (i % 6 == 0)
                    {
                        pos.x = 0f;
                        pos.y = -scoreFrameList[i - 1].FrameSize.y * 0.5f + lineSize;
                        pos.y -= scoreFrameList[i].FrameSize.y * 0.5f;
                    }
                }
            }
            scoreFrameList[i].transform.SetLocalPosition(pos.x, pos.y, 0f);

            if (SingletonCustom<MainPlayerManager>.Instance.MemberNum >= 2)
            {
                scoreFrameList[i].SetPlayerColor(_playerNo);
            }
        }

        // For players 0 and 1 in REAL_TIME mode, a second copy of the row is placed 57.5 units
        // higher. Its z is taken from maskTop[0] so the top masks sit at its depth.
        if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME) && _playerNo < 2)
        {
            ScoreFrame frame = null;
            for (int i = 0; i < scoreFrameList.Length; i++)
            {
                if (i == scoreFrameList.Length - 1)
                {
                    frame = (Instantiate(Resources.Load("UI/ScoreBoard/ScoreFrameLast"), frameAnchor.position, Quaternion.identity, frameAnchor) as GameObject).GetComponent<ScoreFrame>();
                }
                else
                {
                    frame = (Instantiate(Resources.Load("UI/ScoreBoard/ScoreFrame"), frameAnchor.position, Quaternion.identity, frameAnchor) as GameObject).GetComponent<ScoreFrame>();
                }
                frame.Init(i);
                frame.transform.SetLocalPosition(scoreFrameList[i].transform.localPosition.x, scoreFrameList[i].transform.localPosition.y + 57.5f, maskTop[0].transform.localPosition.z);
                scoreFrameListHeadLine.Add(frame.gameObject);
            }

            // The copy of the total frame is parented beside the original. Init later moves it
            // above the total frame once that frame has its final position.
            scoreFrameListHeadLine.Add(Instantiate(TotalScoreFrame.gameObject, TotalScoreFrame.transform.position, Quaternion.identity, TotalScoreFrame.transform.parent));
        }

        if (SingletonCustom<MainPlayerManager>.Instance.MemberNum >= 2)
        {
            for (int i = 0; i < playerNo.Length; i++)
            {
                if (SingletonCustom<MainPlayerManager>.Instance.IsPlayer(_playerNo) == false && !GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
                {
                    // Replace swaps every "0" in the texture name. Non-player slots outside
                    // REAL_TIME use "4" in place of the player number.
                    playerNo[i].TextureName = playerNo[i].TextureName.Replace("0", "4");
                }
                else
                {
                    playerNo[i].TextureName = playerNo[i].TextureName.Replace("0", _playerNo.ToString());
                }
            }
            // Activating the badge here must come before the IsShowPlayerNo checks below, which
            // decide from active state whether to make room for it.
            if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
            {
                playerBackFrame[2].gameObject.SetActive(true);
            }
            else
            {
                playerBackFrame[0].gameObject.SetActive(true);
            }
            
        }

        // Case where every frame fits. Example: three frames of width 100 at x 0, 94 and 188 give
        // 188 + (100+100)/2 = 288. A total frame 120 wide, placed to overlap the last frame by 6,
        // adds 114, giving 402.
        if (frameNum <= showFrameNum)
        {
            boardWidth = scoreFrameList[scoreFrameList.Length - 1].transform.localPosition.x - scoreFrameList[0].transform.localPosition.x;
            boardWidth += (scoreFrameList[0].FrameSize.x + scoreFrameList[scoreFrameList.Length - 1].FrameSize.x) / 2;
            TotalScoreFrame.transform.SetLocalPositionX(scoreFrameList[scoreFrameList.Length - 1].transform.localPosition.x + scoreFrameList[scoreFrameList.Length - 1].FrameSize.x * 0.5f + TotalScoreFrame.FrameSize.x * 0.5f - lineSize);
            TotalScoreFrame.transform.SetLocalPositionY(scoreFrameList[scoreFrameList.Length - 1].transform.localPosition.y);
            boardWidth += TotalScoreFrame.FrameSize.x - lineSize;

            // Starting at half the first frame's width puts the row's left edge at the anchor
            // origin before the later centring shift.
            boardAnchor.SetLocalPositionX(scoreFrameList[0].FrameSize.x * 0.5f);
            if (IsShowPlayerNo())
            {
                // The badge goes left of frame 0 with the usual overlap, and the anchor moves
                // right by the same amount so the badge's left edge becomes the new origin.
                playerBackFrame[0].transform.SetLocalPositionX(-scoreFrameList[0].FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f + lineSize);
                playerBackFrame[0].SetPlayerColor(_playerNo);
                boardAnchor.AddLocalPositionX(playerBackFrame[0].FrameSize.x - lineSize);
                boardWidth += playerBackFrame[0].FrameSize.x - lineSize;

                for (int i = 0; i < totalScoreList.Length; i++)
                {
                    totalScoreList[i].SetPlayerColor(_playerNo);
                }
            }

            // Shifting back by half the total width centres the whole board on the anchor's
            // parent.
            boardAnchor.AddLocalPositionX(-boardWidth * 0.5f);
            Debug.Log("通常表示");
        }
        else
        {
            // Scrolling case: only the first showFrameNum frames count toward the width. The total
            // frame follows frame showFrameNum - 1, and its y is left unchanged.
            boardWidth = scoreFrameList[showFrameNum - 1].transform.localPosition.x - scoreFrameList[0].transform.localPosition.x;
            boardWidth += (scoreFrameList[0].FrameSize.x + scoreFrameList[showFrameNum - 1].FrameSize.x) / 2;
            TotalScoreFrame.transform.SetLocalPositionX(scoreFrameList[showFrameNum - 1].transform.localPosition.x + scoreFrameList[showFrameNum - 1].FrameSize.x * 0.5f + TotalScoreFrame.FrameSize.x * 0.5f - lineSize);
            boardWidth += TotalScoreFrame.FrameSize.x - lineSize;

            boardAnchor.SetLocalPositionX(scoreFrameList[0].FrameSize.x * 0.5f);
            if (IsShowPlayerNo())
            {
                playerBackFrame[0].transform.SetLocalPositionX(-scoreFrameList[0].FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f + lineSize);
                playerBackFrame[0].SetPlayerColor(_playerNo);
                boardAnchor.AddLocalPositionX(playerBackFrame[0].FrameSize.x - lineSize);
                boardWidth += playerBackFrame[0].FrameSize.x - lineSize;

                for (int i = 0; i < totalScoreList.Length; i++)
                {
                    totalScoreList[i].SetPlayerColor(_playerNo);
                }
            }


            boardAnchor.AddLocalPositionX(-boardWidth * 0.5f);
            Debug.Log("マスク座標設定");
            for (int i = 0; i < mask.Length; i++)
            {
                mask[i].SetActive(true);
            }
            // mask[0] covers everything left of frame 0 and mask[1] everything right of the last
            // visible frame, hiding frames that frameAnchor slides out of the window.
            mask[0].transform.SetLocalPositionX(scoreFrameList[0].transform.localPosition.x - scoreFrameList[0].FrameSize.x * 0.5f - maskHalfWidth);
            mask[1].transform.SetLocalPositionX(scoreFrameList[showFrameNum - 1].transform.localPosition.x + scoreFrameList[showFrameNum - 1].FrameSize.x * 0.5f + maskHalfWidth);

            if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME) && _playerNo < 2)
            {
                for (int i = 0; i < maskTop.Length; i++)
                {
                    maskTop[i].SetActive(true);
                }
                maskTop[0].transform.SetLocalPositionX(scoreFrameList[0].transform.localPosition.x - scoreFrameList[0].FrameSize.x * 0.5f - maskHalfWidth);
                maskTop[1].transform.SetLocalPositionX(scoreFrameList[showFrameNum - 1].transform.localPosition.x + scoreFrameList[showFrameNum - 1].FrameSize.x * 0.5f + maskHalfWidth);
            }
                Debug.Log("スクロール表示");
        }

        if (playerBackFrame.Length >= 2){
            // The alternate badge takes the main badge's spot, so ChangeShowType can swap them in
            // place.
            playerBackFrame[1].transform.position = playerBackFrame[0].transform.position;
        }

        // REAL_TIME layout relies on playerBackFrame having at least three entries and on
        // Scene_RoomMatch.playerDataList having an entry at _playerNo.
        if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
        {
            userDataBack.gameObject.SetActive(true);
            userDataBack.transform.SetLocalPositionX(playerBackFrame[2].FrameSize.x * 0.5f - lineSize * 0.5f);
            // The user-info background spans the board minus the third badge and one overlap.
            userDataBack.DimensionsX = boardWidth - playerBackFrame[2].FrameSize.x - lineSize;
            userDataBack.Color = TotalScoreFrame.GetPlayerColor(_playerNo);

            userNameText.text = Scene_RoomMatch.playerDataList[_playerNo].name;
            foulTexAnchor.transform.SetPositionX(TotalScoreFrame.transform.position.x);

            // Total frame 0 is the one used in results and with fewer than three members. In those
            // cases the foul-icon anchor is drawn at 1.3 scale.
            if (useTotalScoreFrameNo == 0)
            {
                foulTexAnchor.transform.SetLocalScale(1.3f, 1.3f, 1f);
            }

            // With a the left edge of the scaled foul anchor and b = -DimensionsX / 2, the
            // expression a - (a - b) / 2 equals (a + b) / 2. The name is therefore centred between
            // the background's left end and the foul icons.
            userNameText.transform.SetLocalPositionX(foulTexAnchor.transform.localPosition.x - foulTexAnchor.size.x * foulTexAnchor.transform.localScale.x * 0.5f - ((foulTexAnchor.transform.localPosition.x - foulTexAnchor.size.x * foulTexAnchor.transform.localScale.x * 0.5f) - -userDataBack.DimensionsX * 0.5f) * 0.5f);

            playerBackFrame[2].transform.SetLocalPositionX(playerBackFrame[0].transform.localPosition.x);
            playerBackFrame[2].SetPlayerColor(_playerNo);

            if (scoreFrameListHeadLine.Count > 0)
            {
                // The last headline entry is the total-frame copy. It follows the total frame's
                // final spot, raised 57.5 units like the other copies, at depth 15.
                scoreFrameListHeadLine[scoreFrameListHeadLine.Count - 1].transform.localPosition = TotalScoreFrame.transform.localPosition;
                scoreFrameListHeadLine[scoreFrameListHeadLine.Count - 1].transform.AddLocalPositionY(57.5f);

                scoreFrameListHeadLine[scoreFrameListHeadLine.Count - 1].transform.SetLocalPositionZ(15f);
            }
        }
        else if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.NETWORK))
        {
            userDataFrame = (Instantiate(Resources.Load("UI/ScoreBoard/UserDataFrame"), transform.position, Quaternion.identity, transform) as GameObject).GetComponent<UserDataFrame>();
            userDataFrame.transform.SetLocalPositionZ(-10f);
            if (_playerNo == 0)
            {
                userDataFrame.SetData(OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve1, 0] + OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink] + OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.myData.achieve2, 0], SingletonCustom<NiftyNetwork>.Instance.myData.userName, SingletonCustom<NiftyNetwork>.Instance.myData.kindPen);
            }
            else
            {
                userDataFrame.SetData(OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1, 0] + OnlineUserData.AchiveLinkList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink] + OnlineUserData.AchiveList[SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2, 0], SingletonCustom<NiftyNetwork>.Instance.rivalData.userName, SingletonCustom<NiftyNetwork>.Instance.rivalData.kindPen);
            }
            userDataFrame.SetPlayerColor(_playerNo);
            // The two steps combine to anchor.x - frame0/2 + lineSize - badge/2, which is the slot
            // the badge would fill. The anchor then moves right by half the size difference.
            userDataFrame.transform.SetLocalPositionX(boardAnchor.localPosition.x - scoreFrameList[0].FrameSize.x * 0.5f + lineSize - userDataFrame.FrameSize.x * 0.5f);
            userDataFrame.transform.AddLocalPositionX(userDataFrame.FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f);
            boardAnchor.AddLocalPositionX(userDataFrame.FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f);
            // The badge's earlier contribution is removed from the width, since the user data
            // frame replaces it.
            boardWidth -= playerBackFrame[0].FrameSize.x - lineSize;
        }
    }

    /// <summary>
    /// Scrolls so that frame _frameNo occupies the second-to-last visible slot. Example with 10
    /// frames and showFrameNum 5: _frameNo 4 gives nowShowFrameNo 1 and one step left. _frameNo 8
    /// reaches slot 8 = Length - 2 and also applies the last-frame width adjustment. _frameNo 9
    /// moves nothing.
    /// </summary>
    public void UpdateFramePos(int _frameNo)
    {
        if (scoreFrameList.Length <= showFrameNum)
        {
            return;
        }

        // Repeating the current target is ignored, so a second call for the same frame cannot
        // shift the row twice.
        if (_frameNo == nowShowFrameNo + (showFrameNum - 2))
        {
            return;
        }

        nowShowFrameNo = _frameNo - (showFrameNum - 2);
        if (nowShowFrameNo <= 0)
        {
            return;
        }
        if (nowShowFrameNo + (showFrameNum - 2) <= scoreFrameList.Length - 2)
        {
            // Each qualifying call moves the row by exactly one frame step (width minus overlap),
            // whatever the gap since the previous _frameNo.
            frameAnchor.AddLocalPositionX(-(scoreFrameList[0].FrameSize.x - lineSize));
            if (nowShowFrameNo + (showFrameNum - 2) == scoreFrameList.Length - 2)
            {
                // Once the window reaches the last frame, the difference between its width and a
                // normal frame's width is added. The total frame and right mask move out by that
                // amount, and the board is recentred by half of it.
                var size = scoreFrameList[scoreFrameList.Length - 1].FrameSize.x - scoreFrameList[0].FrameSize.x;
                TotalScoreFrame.transform.AddLocalPositionX(size);
                mask[1].transform.AddLocalPositionX(size);
                boardAnchor.transform.AddLocalPositionX(-size * 0.5f);

                if (GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
                {
                    maskTop[1].transform.AddLocalPositionX(size);
                    userDataBack.DimensionsX += size;
                    foulTexAnchor.transform.SetPositionX(TotalScoreFrame.transform.position.x);
                    // Same midpoint formula as in Init, recomputed because the background and the
                    // total frame have both moved.
                    userNameText.transform.SetLocalPositionX(foulTexAnchor.transform.localPosition.x - foulTexAnchor.size.x * foulTexAnchor.transform.localScale.x * 0.5f - ((foulTexAnchor.transform.localPosition.x - foulTexAnchor.size.x * foulTexAnchor.transform.localScale.x * 0.5f) - -userDataBack.DimensionsX * 0.5f) * 0.5f);

                    if (scoreFrameListHeadLine.Count > 0)
                    {
                        scoreFrameListHeadLine[scoreFrameListHeadLine.Count - 1].transform.AddLocalPositionX(size);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Frames already marked complete are skipped, so calling this repeatedly with growing data
    /// only touches unfinished frames. _data.frameList must cover every index that is still
    /// incomplete.
    /// </summary>
    public void SetData(ScoreManager.ScoreData _data, int _frameNo, bool _result = false)
    {
        for (int i = 0; i < scoreFrameList.Length; i++)
        {
            if(scoreFrameList[i].IsCompSetting == false)
            {
                scoreFrameList[i].SetScore(_data.frameList[i]);

                // Only a frame that became complete during this call updates the total, so the
                // last one completed in index order wins.
                if(scoreFrameList[i].IsCompSetting)
                {
                    totalScoreNum = _data.frameList[i].GetTotalScore();
                    TotalScoreFrame.SetTotalScore(_data.frameList[i].GetTotalScore(), 1.25f);
                }
            }
        }

        // The results layout shows the foul count on the total frame itself; otherwise the count
        // is shown as icons.
        if(_result)
        {
            TotalScoreFrame.SetFoulData(_data.GetFoulCnt());
        }
        else
        {
            SetFoulData(_data.GetFoulCnt());
        }
    }

    public ScoreFrame TotalScoreFrame
    {
        get
        {
            // The frame returned depends on useTotalScoreFrameNo, which Init and ChangeShowType
            // can change, so callers should not cache it.
            return totalScoreList[useTotalScoreFrameNo];
        }
    }

    public int GetTotalScore()
    {
        return totalScoreNum;
    }

    public float GetBoardWidth()
    {
        return boardWidth;
    }

    /// <summary>
    /// Returns true if any badge is active and false for an empty array. Init calls it after
    /// activating a badge, so the result depends on that order.
    /// </summary>
    public bool IsShowPlayerNo()
    {
        if(playerBackFrame.Length > 0)
        {
            for (int i = 0; i < playerBackFrame.Length; i++)
            {
                if (playerBackFrame[i].gameObject.activeSelf)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Type 0 swaps to badge 1 and recentres by half the width difference. If total frame 1 is in
    /// use, total frame 0 takes its place with left edges aligned: p1 + (w0 - w1)/2 - w0/2 = p1 -
    /// w1/2.
    /// </summary>
    public void ChangeShowType(int _type)
    {
        if (_type == 0)
        {
            playerBackFrame[0].gameObject.SetActive(false);
            playerBackFrame[1].gameObject.SetActive(true);
            boardAnchor.AddLocalPositionX((playerBackFrame[1].FrameSize.x - playerBackFrame[0].FrameSize.x) * 0.5f);
            if (totalScoreList[0].gameObject.activeSelf == false)
            {
                useTotalScoreFrameNo = 0;
                totalScoreList[1].gameObject.SetActive(false);
                totalScoreList[0].transform.localPosition = totalScoreList[1].transform.localPosition;
                totalScoreList[0].transform.AddLocalPositionX((totalScoreList[0].FrameSize.x - totalScoreList[1].FrameSize.x) * 0.5f);
                totalScoreList[0].SetTotalScore(totalScoreNum, 1.25f);
                totalScoreList[0].gameObject.SetActive(true);

                boardAnchor.AddLocalPositionX(-(totalScoreList[0].FrameSize.x - totalScoreList[1].FrameSize.x) * 0.5f);
            }
            // Active masks mean the board was scrolling. Hiding them reveals all frames, and the
            // anchor moves by half the hidden frames' combined step to recentre the full row.
            if (mask.Length != 0 && mask[0].gameObject.activeSelf)
            {
                for (int i = 0; i < mask.Length; i++)
                {
                    mask[i].SetActive(false);
                }
                if (IsShowPlayerNo())
                {
                    playerBackFrame[1].transform.SetPositionX(scoreFrameList[0].transform.position.x);
                    playerBackFrame[1].transform.AddLocalPositionX(-scoreFrameList[0].FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f + lineSize);
                }

                boardAnchor.AddLocalPositionX((scoreFrameList[0].FrameSize.x - lineSize) * (frameNum - showFrameNum) * 0.5f);

            }
        }
        else if (_type == 1)
        {
            // Type 1 drops badge 0 from the width and moves the board left and down. Badge 1 is
            // then placed above the first frame's top edge, offset by the size of playerNo[1].
            playerBackFrame[0].gameObject.SetActive(false);
            boardAnchor.AddLocalPositionX(-(playerBackFrame[0].FrameSize.x * 0.5f));

            boardAnchor.AddLocalPositionY(-(playerBackFrame[1].FrameSize.y * 0.5f));


            boardWidth -= playerBackFrame[0].FrameSize.x - lineSize;

            playerBackFrame[1].gameObject.SetActive(true);
            playerBackFrame[1].transform.SetLocalPositionX(-scoreFrameList[0].FrameSize.x * 0.5f + boardWidth * 0.5f - lineSize + playerNo[1].GetSize().x * 0.5f);
            playerBackFrame[1].transform.SetLocalPositionY(scoreFrameList[0].FrameSize.y * 0.5f + playerBackFrame[1].FrameSize.y * 0.5f - (playerBackFrame[1].FrameSize.y - playerNo[1].GetSize().y));

            if (totalScoreList[0].gameObject.activeSelf == false)
            {
                useTotalScoreFrameNo = 0;
                totalScoreList[1].gameObject.SetActive(false);
                totalScoreList[0].transform.localPosition = totalScoreList[1].transform.localPosition;
                totalScoreList[0].transform.AddLocalPositionX((totalScoreList[0].FrameSize.x - totalScoreList[1].FrameSize.x) * 0.5f);
                totalScoreList[0].SetTotalScore(totalScoreNum, 1.25f);
                totalScoreList[0].gameObject.SetActive(true);

                boardAnchor.AddLocalPositionX(-(totalScoreList[0].FrameSize.x - totalScoreList[1].FrameSize.x) * 0.5f);
            }
            if (mask.Length != 0 && mask[0].gameObject.activeSelf)
            {
                for (int i = 0; i < mask.Length; i++)
                {
                    mask[i].SetActive(false);
                }
                if (IsShowPlayerNo())
                {
                    playerBackFrame[1].transform.SetPositionX(scoreFrameList[0].transform.position.x);
                    playerBackFrame[1].transform.AddLocalPositionX(-scoreFrameList[0].FrameSize.x * 0.5f - playerBackFrame[0].FrameSize.x * 0.5f + lineSize);
                }

                boardAnchor.AddLocalPositionX((scoreFrameList[0].FrameSize.x - lineSize) * (frameNum - showFrameNum) * 0.5f);

            }
        }
        else if(_type == 2)
        {
            // Type 2 needs userDataFrame, which only the NETWORK branch of Init creates. The
            // anchor is re-set from the current boardWidth.
            playerBackFrame[0].gameObject.SetActive(false);
            userDataFrame.gameObject.SetActive(false);
            boardAnchor.SetLocalPositionX(scoreFrameList[0].FrameSize.x * 0.5f - boardWidth * 0.5f);
        }

        // REAL_TIME cleanup hides the headline row, top masks, third badge and user background.
        // The foul count then moves from the icons to the total frame, unless the player
        // disconnected.
        if(GameSaveData.CheckSelectGameMode(GameSaveData.MainGameMode.REAL_TIME))
        {
            for (int i = 0; i < maskTop.Length; i++)
            {
                maskTop[i].SetActive(false);
            }
            playerBackFrame[2].gameObject.SetActive(false);
            userDataBack.gameObject.SetActive(false);
            for(int i = 0; i < scoreFrameListHeadLine.Count; i++)
            {
                scoreFrameListHeadLine[i].SetActive(false);
            }

            if (isDisConnect)
            {
                TotalScoreFrame.SetDisConnectData();
            }
            else
            {
                // Counts active icons from the front. Example with three icons, two shown: i = 2
                // is inactive, so the count is 2. With all three shown the count is 3, and with
                // none shown nothing is set.
                for (int i = 0; i < foulTexList.Length; i++)
                {
                    if (foulTexList[i].activeSelf == false)
                    {
                        if (i != 0)
                        {
                            TotalScoreFrame.SetFoulData(i);
                        }
                        break;
                    }
                    else if (i == foulTexList.Length - 1)
                    {
                        TotalScoreFrame.SetFoulData(i + 1);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignored after a disconnect. Icons below _foulCnt are shown, so zero or negative hides all of
    /// them and a count above the array length shows all of them.
    /// </summary>
    public void SetFoulData(int _foulCnt)
    {
        if (isDisConnect)
        {
            return;
        }

        for (int i = 0; i < foulTexList.Length; i++)
        {
            foulTexList[i].SetActive(i < _foulCnt);
        }

        if (foulTexList.Length > 0)
        {
            // Because icons are shown as a prefix, the first and last both being active means all
            // are shown, and only then does the total text take FoulColor.
            if (foulTexList[0].activeSelf && foulTexList[foulTexList.Length - 1].activeSelf)
            {
                TotalScoreFrame.SetTextColor(TotalScoreFrame.FoulColor);
            }
        }
    }

    /// <summary>
    /// Sets a one-way flag: later SetFoulData calls do nothing, and ChangeShowType shows the
    /// disconnect state on the total frame instead of a foul count.
    /// </summary>
    public void SetDisConnectData()
    {
        isDisConnect = true;
        disConnectTex.SetActive(true);
        for (int i = 0; i < foulTexList.Length; i++)
        {
            foulTexList[i].SetActive(false);
        }
    }
}
