/*
 * Runs the online-match main screen: it shows the player's card, slides the map, card and button
 * panels on and off screen with iTween, and limits matchmaking to a daily count kept in
 * PlayerPrefs under a key built from the network clock's date. Show picks one of three entry paths
 * from persisted flags and the scene's previous state. After a battle, Login re-fetches the
 * account and posts the stored result. On a re-entry it only refreshes. On a fresh entry it draws
 * local data. ClickFind checks the daily count, then FindRival requests a rival, and on success
 * Fase0 aims the map at the rival's address. Fase1 plays the versus intro, writes the battle
 * hand-off values to PlayerPrefs and calls ToBattle. StateType works as a lock shared by all of
 * these: the click handlers act only in NONE, and the network callbacks set it back.
 */
using UnityEngine;
using System.Collections;
using System;
public class OnlineMain : MonoBehaviour
{

    /// <summary>
    /// Sub-state of this screen. NONE is the only state in which the return, find, ranking and
    /// profile handlers act; every other value marks an action in progress and makes them ignore
    /// clicks.
    /// </summary>
    public enum STATE_TYPE
    {
        NONE,
        WIN_CHECK,
        BATTLE_END,
        POINT_DIALOG,
        FIND_RIVAL,
        APPEAR_RIVAL,
        TITLE,
        RANKING,
        PROFILE,
    }
    /// <summary>
    /// PlayerPrefs key set to 1 just before ToBattle in Fase1. Show reads it to tell a return from
    /// battle apart from other entries, then sets it back to 0 on every path, so the return branch
    /// runs once.
    /// </summary>
    public const string DEFINE_BATTLE = "DEFINE_BATTLE";
    /// <summary>
    /// Reset to 0 before each battle. After the return, Login casts it to
    /// NiftyNetwork.BATTLE_RESULT for CallBattleResult and compares it with WIN and LOSE; any other
    /// value is shown as a draw.
    /// </summary>
    public const string DEFINE_BATTLE_RESULT = "DEFINE_BATTLE_RESULT";
    /// <summary>
    /// Receives the rival's tactics value in Fase1, alongside the other hand-off keys.
    /// </summary>
    public const string DEFINE_BATTLE_AI = "DEFINE_BATTLE_AI";
    /// <summary>
    /// These three keys receive the player's win, lose and draw totals after each Login result has
    /// been shown.
    /// </summary>
    public const string DEFINE_BEFORE_WIN = "DEFINE_BEFORE_WIN";
    public const string DEFINE_BEFORE_LOSE = "DEFINE_BEFORE_LOSE";
    public const string DEFINE_BEFORE_DRAW = "DEFINE_BEFORE_DRAW";
    /// <summary>
    /// The name and title strings for both players are written under these keys in Fase1; Login
    /// rewrites the player's own two.
    /// </summary>
    public const string PREF_MY_NAME = "PREF_MY_NAME";
    public const string PREF_RIVAL_NAME = "PREF_RIVAL_NAME";
    public const string PREF_MY_ACHIEVE = "PREF_MY_ACHIEVE";
    public const string PREF_RIVAL_ACHIEVE = "PREF_RIVAL_ACHIEVE";
    /// <summary>
    /// Written only by Login, from the pen kind returned by the server.
    /// </summary>
    public const string PREF_MY_PEN = "PREF_MY_PEN";
    public STATE_TYPE StateType;

    [SerializeField] private Scene_Online sceneOnline;
    [SerializeField] private GameObject Frame;
    [SerializeField] private OnlineUser myUser;
    [SerializeField] private OnlineUser rivalUser;
    [SerializeField] private GameObject vs;
    [SerializeField] private OnlineJapan japan;
    [SerializeField] private GameObject japanFrame;
    [SerializeField] private GameObject rivalUserFrame;
    [SerializeField] private GameObject myUserFrame;
    [SerializeField] private GameObject buttonFrame;
    [SerializeField] private TextMesh remainingText;
    [SerializeField] private GameObject profileBt;
    [SerializeField] private GameObject newAchieveIcon;
    [SerializeField] private GameObject buttleNum;
    [SerializeField] private GameObject helpBt;
    [SerializeField] private GameObject rewardBt;
    /// <summary>
    /// Once true, CheckAchieve returns at once, so the achievement scan runs at most once until
    /// something sets it false; nothing in this class clears it.
    /// </summary>
    public bool checkAchieveFlg;

    /// <summary>
    /// Daily match cap. GetDayBattleNum clamps the stored count to it, and CheckDayBattle refuses a
    /// match once the raw count reaches it.
    /// </summary>
    private int DailyBattleNum = 5;

    // Use this for initialization
    void Start()
    {
        // The VS mark stays hidden until Fase1 reveals it near the end of the intro.
        vs.SetActive(false);
        // Pulses the new-achievement icon between its current scale and 1.1 in an endless linear
        // ping-pong loop of 0.35 s per leg; Show and Login only toggle its visibility.
        iTween.ScaleTo(newAchieveIcon, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.35f, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Does nothing when the app is paused. On resume it shows the disconnect dialog only if a
    /// rival had already been found (APPEAR_RIVAL); resuming in any other state is ignored.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            // ポーズが開始された
        }
        else
        {
            if (StateType == STATE_TYPE.APPEAR_RIVAL)
            {
                // 相手が見つかってからポーズから復帰
                sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.DISCONNECT);
            }
        }
    }

    /// <summary>
    /// Started by name from FindRival's success callback. It hides the access dialog, waits 0.3 s,
    /// then sends the rival's address to the map.
    /// </summary>
    private IEnumerator Fase0()
    {

        sceneOnline.accessDialog.Hide();
        yield return new WaitForSeconds(0.3f);
        japan.SetAddress(sceneOnline.rivalData.address);
    }

    public void PlayFase1()
    {

        // Started by string name, so renaming Fase1 would break this call without a compile error.
        StartCoroutine("Fase1");
    }

    /// <summary>
    /// Scripted intro timeline. The waits add up to 1.0 + 2.0 + 1.5 + 1.0 + 1.0 + 0.3 + 1.5 + 2.5 =
    /// 10.8 s before the battle hand-off values are written and ToBattle is called.
    /// </summary>
    private IEnumerator Fase1()
    {

        japan.Zoom();                                 //ズーム
        yield return new WaitForSeconds(1.0f);
        japan.StartTargetEffect();
        yield return new WaitForSeconds(2.0f);
        japan.StartFadeEffect();                     //フェードエフェクト
        yield return new WaitForSeconds(1.5f);

        // The fade effect is moved under the scene before the map is deactivated. A child of an
        // inactive object is inactive too, so without this step the fade would vanish before it is
        // stopped two seconds later.
        japan.fadeEffect.transform.parent = sceneOnline.transform;
        japan.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.0f);
        // The player card starts off screen on the right, and FindRival places the rival card at x
        // = -900 on the left. Both then slide toward the centre below.
        myUser.transform.localPosition = new Vector3(800, myUser.transform.localPosition.y, myUser.transform.localPosition.z);            //右端へ
        yield return new WaitForSeconds(1.0f);

        japan.fadeEffect.Stop();
        // The VS sound starts as the cards slide in, after the fade has been stopped.
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ONLINE_VS);



        //枠ON
        myUser.frame.gameObject.SetActive(true);

        //定位置へスライド
        iTween.MoveTo(myUser.gameObject, iTween.Hash("x", 10f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Both cards reach x = ±10 in 0.3 s. The ball anchors move to -210, against -233 set by
        // ShowInit for the plain menu layout.
        iTween.MoveTo(rivalUser.gameObject, iTween.Hash("x", -10f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        myUser.SetBallAnchorLocalPosX(-210);
        rivalUser.SetBallAnchorLocalPosX(-210);
        yield return new WaitForSeconds(0.3f);

        //揺れ演出
        iTween.MoveTo(myUser.gameObject, iTween.Hash("x", -20f, "time", 10f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        // A slow 10 s ease-out drift to x = ±20 starts. Only 1.5 s of it elapses before the VS
        // mark appears, and it keeps running into the scene change.
        iTween.MoveTo(rivalUser.gameObject, iTween.Hash("x", 20f, "time", 10f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        yield return new WaitForSeconds(1.5f);

        //VS
        vs.SetActive(true);
        // The VS mark starts five times larger, then shrinks to 1 in 0.35 s while rotating 720
        // degrees, which is two full turns.
        vs.transform.localScale = new Vector3(5f, 5f, vs.transform.localPosition.z);
        iTween.ScaleTo(vs, iTween.Hash("x", 1, "y", 1, "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateAdd(vs, iTween.Hash("z", 720f, "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));
        // The finished VS frame holds for 2.5 s before the hand-off begins.
        yield return new WaitForSeconds(2.5f);

        // These flags tell Show, on the next entry, that a battle took place. They also clear any
        // result left from an earlier match.
        PlayerPrefs.SetInt(DEFINE_BATTLE, 1);                        //オフライン遷移用フラグ
        PlayerPrefs.SetInt(DEFINE_BATTLE_RESULT, 0);                 //勝敗結果をリセット
        PlayerPrefs.SetInt(DEFINE_BATTLE_AI, sceneOnline.rivalData.tactics);

        // The match counts against today's limit when it starts, not when it finishes.
        PlusDayBattleNum();
        sceneOnline.ToBattle();



        // These writes run in the same frame as ToBattle, since no yield follows, and they reach
        // disk at the Save call below.
        PlayerPrefs.SetString(PREF_MY_NAME, sceneOnline.myData.name);
        PlayerPrefs.SetString(PREF_RIVAL_NAME, sceneOnline.rivalData.name);

        // A title is built from three pieces: column 0 of AchiveList for achieve1, then the
        // AchiveLinkList entry for achieveLink, then column 0 of AchiveList for achieve2. Login
        // builds the player's own title the same way.
        String _myAchieve = OnlineUserData.AchiveList[sceneOnline.myData.achieve1, 0] + OnlineUserData.AchiveLinkList[sceneOnline.myData.achieveLink] + OnlineUserData.AchiveList[sceneOnline.myData.achieve2, 0];
        PlayerPrefs.SetString(PREF_MY_ACHIEVE, _myAchieve);

        String _rivalAchieve = OnlineUserData.AchiveList[sceneOnline.rivalData.achieve1, 0] + OnlineUserData.AchiveLinkList[sceneOnline.rivalData.achieveLink] + OnlineUserData.AchiveList[sceneOnline.rivalData.achieve2, 0];
        
        PlayerPrefs.SetString(PREF_RIVAL_ACHIEVE, _rivalAchieve);
        
        PlayerPrefs.Save();

        //バナー表示
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

    }

    /// <summary>
    /// The click sound plays before the guards, so a click that is ignored because of network
    /// access or a non-NONE state still makes a sound.
    /// </summary>
    private void ClickReturn()
    {

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        // Every click handler ignores input while NiftyNetwork reports its access flag, so no
        // second request or scene change starts during one already running.
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        if (StateType != STATE_TYPE.NONE) return;
        StateType = STATE_TYPE.TITLE;
        sceneOnline.ToTitle();
    }

    public void ClickFind()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        if (StateType != STATE_TYPE.NONE) return;
        // Under the daily limit, a rival search starts. At the limit, the point dialog is shown
        // instead, and StateType stays POINT_DIALOG, so the other handlers ignore clicks until
        // something sets it back to NONE.
        if (CheckDayBattle())
        {
            StateType = STATE_TYPE.FIND_RIVAL;
            FindRival();
        }
        else
        {
            StateType = STATE_TYPE.POINT_DIALOG;
            sceneOnline.pointDialog.Show();
        }
    }

    /// <summary>
    /// Unlike ClickReturn and ClickFind, the state guard comes before the sound here, so a click in
    /// a non-NONE state is silent.
    /// </summary>
    private void ClickRanking()
    {
        if (StateType != STATE_TYPE.NONE) return;
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        StateType = STATE_TYPE.RANKING;
        sceneOnline.ToRanking(0.5f);
    }

    private void ClickProfile()
    {
        if (StateType != STATE_TYPE.NONE) return;
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        StateType = STATE_TYPE.PROFILE;
        sceneOnline.ToProfile(0.5f);
    }

    /// <summary>
    /// Entry point each time the main screen is opened. The branch it takes decides whether the
    /// account is fetched from the server or the local myData is drawn at once.
    /// </summary>
    public void Show()
    {
        Frame.SetActive(true);

        // The challenge BGM keeps playing if it is already on, so moving between online screens
        // does not restart it. Otherwise the track at index MAX_NUM is stopped and the challenge
        // BGM is started.
        if (!SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.CHALLENGE))
        {
            SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.CHALLENGE, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);
        }
        japan.DefaultPos();
        ShowInit();

        // The previous scene state is saved before it is overwritten with MAIN. The else-if below
        // relies on this saved value to detect a re-entry from the main screen.
        sceneOnline.StateTypeBefore = sceneOnline.StateType;
        sceneOnline.StateType = Scene_Online.STATE_TYPE.MAIN;

        // The rival card stays hidden until FindRival succeeds and turns it on.
        rivalUser.gameObject.SetActive(false);


        // Three entry paths. After a battle, the battle dialog frame is shown and Login posts the
        // result. On a re-entry from MAIN, Login only refreshes. Otherwise local data is drawn and
        // the panels slide in after 0.5 s.
        if (PlayerPrefs.GetInt(DEFINE_BATTLE, 0) == 1)
        {
            StateType = STATE_TYPE.BATTLE_END;
            sceneOnline.battleDialog.ShowFrame();
            Login();
        }
        else if (sceneOnline.StateTypeBefore == Scene_Online.STATE_TYPE.MAIN)
        {
            StateType = STATE_TYPE.WIN_CHECK;
            Login();
        }
        else
        {
            // This path makes no network call: the card, the remaining-match text and the
            // achievements come straight from sceneOnline.myData.
            StateType = STATE_TYPE.NONE;
            SetMyData();
            CheckAchieve();
            if (OnlineUserData.CheckNewAchieve())
            {
                newAchieveIcon.SetActive(true);
            }
            else
            {
                newAchieveIcon.SetActive(false);
            }
            Invoke("ShowInvoke", 0.5f);

            // The main help dialog opens only on the first visit; the 0 default means it shows
            // when the key has never been written. Login holds the same check for the network
            // paths.
            if (PlayerPrefs.GetInt("DEFINE_FIRST_HELP_MAIN", 0) == 0)
            {
                sceneOnline.helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN);
                PlayerPrefs.SetInt("DEFINE_FIRST_HELP_MAIN", 1);
            }
        }
        // This runs on every path, right after the Login request is issued and without waiting for
        // its callback.
        PlayerPrefs.SetInt(DEFINE_BATTLE, 0);                            //復帰ﾌﾗｸﾞ確認後はﾘｾｯﾄ
        PlayerPrefs.Save();


    }

    /// <summary>
    /// Puts the four panels at their off-screen positions: map 660, rival 550, player -800, buttons
    /// -300. Hide tweens back to these same values, and ShowInvoke tweens from them to (0, 0).
    /// </summary>
    private void ShowInit()
    {
        japanFrame.transform.localPosition = new Vector3(0, 660, japanFrame.transform.localPosition.z);
        rivalUserFrame.transform.localPosition = new Vector3(0, 550, rivalUserFrame.transform.localPosition.z);
        myUserFrame.transform.localPosition = new Vector3(0, -800, myUserFrame.transform.localPosition.z);
        buttonFrame.transform.localPosition = new Vector3(0, -300, buttonFrame.transform.localPosition.z);
        myUser.SetBallAnchorLocalPosX(-233);
        rivalUser.SetBallAnchorLocalPosX(-233);
    }
    private void ShowInvoke()
    {
        //定位置へスライド
        iTween.MoveTo(japanFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(rivalUserFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(myUserFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// Each panel moves off screen in a fixed 0.4 s, and Frame is switched off after `time`
    /// seconds. With a time under 0.4 the frame disappears before the slide ends.
    /// </summary>
    public void Hide(float time)
    {
        iTween.MoveTo(japanFrame, iTween.Hash("x", 0, "y", 660f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(rivalUserFrame, iTween.Hash("x", 0, "y", 550f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(myUserFrame, iTween.Hash("x", 0, "y", -800f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        iTween.MoveTo(buttonFrame, iTween.Hash("x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
        Invoke("HideInvoke", time);
    }

    private void HideInvoke()
    {

        Frame.SetActive(false);
    }

    /// <summary>
    /// Reads the clamped count, adds one and writes it back. The key holds the date of the network
    /// clock, so each new day starts from the default of 0. Example: a stored 7 is read as 5, and 6
    /// is written.
    /// </summary>
    private void PlusDayBattleNum()
    {

        int _num = GetDayBattleNum();

        _num++;
        PlayerPrefs.SetInt("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock().ToString("yyyy/MM/dd"), _num);
        PlayerPrefs.Save();


    }

    /// <summary>
    /// Public counterpart of PlusDayBattleNum, which gives one match back for today. Example: a
    /// stored 5 becomes 4, and CheckDayBattle allows one more match. From 0 it writes -1.
    /// </summary>
    public void MinusDayBattleNum()
    {
        int _num = GetDayBattleNum();

        _num--;
        PlayerPrefs.SetInt("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock().ToString("yyyy/MM/dd"), _num);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A stored value above the cap is reported as DailyBattleNum (5), so the remaining-match text
    /// never drops below zero.
    /// </summary>
    private int GetDayBattleNum()
    {
        int _num = PlayerPrefs.GetInt("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock().ToString("yyyy/MM/dd"), 0);

        if (_num > DailyBattleNum) _num = DailyBattleNum;

        return _num;
    }

    /// <summary>
    /// Reads the raw stored value rather than GetDayBattleNum; because it tests &gt;= the cap, both
    /// give the same answer. Example: 4 allows a match, while 5 or more blocks it.
    /// </summary>
    private bool CheckDayBattle()
    {
        bool _flag = true;

        int _num = PlayerPrefs.GetInt("DEFINE_BATTLE_NUM_" + SingletonCustom<NiftyNetwork>.Instance.GetClock().ToString("yyyy/MM/dd"), 0);

        if (_num >= DailyBattleNum) _flag = false;

        return _flag;
    }

    /// <summary>
    /// Remaining matches are the cap minus the clamped count: with 2 used, the text reads 3 left.
    /// At 0 left, a longer message is shown, so the text scale drops from 27 to 22. A negative
    /// stored count would give more than 5.
    /// </summary>
    private void SetBattleNum()
    {
        DateTime _currentDate = SingletonCustom<NiftyNetwork>.Instance.GetClock();


        int _n = DailyBattleNum - GetDayBattleNum();

        if (_n != 0)
        {
            remainingText.text = "今日は、あと<color=#FFFF00FF>" + _n + "回</color>対戦できます。";
            remainingText.transform.localScale = new Vector3(27, 27, 27);
        }
        else
        {
            remainingText.text = "<color=#FF8282FF>日付が変わる</color>か、<color=#FF8282FF>100P</color>を使うと対戦出来ます。";
            remainingText.transform.localScale = new Vector3(22, 22, 22);
        }

    }

    /// <summary>
    /// Copies every field of sceneOnline.myData into the player card, then calls Commit after all
    /// the setters. Login's callbacks and the fresh-entry path in Show call it once myData is
    /// current.
    /// </summary>
    private void SetMyData()
    {
        SetBattleNum();

        myUser.SetAchieve(sceneOnline.myData.achieve1, sceneOnline.myData.achieve2, sceneOnline.myData.achieveLink);
        myUser.SetName(sceneOnline.myData.name);
        myUser.SetGender(sceneOnline.myData.gender);
        myUser.SetAge(sceneOnline.myData.age);
        myUser.SetSubject(sceneOnline.myData.subject);
        myUser.SetClub(sceneOnline.myData.club);
        myUser.SetAddrress(sceneOnline.myData.address);
        myUser.SetBattle(sceneOnline.myData.win, sceneOnline.myData.lose, sceneOnline.myData.draw);
        myUser.SetClubPen(sceneOnline.myData.kindPen, sceneOnline.myData.penColor);
        myUser.SetTactics(sceneOnline.myData.tactics);
        myUser.Commit();

    }

    /// <summary>
    /// Same as SetRivalData's counterpart for the player, except that a rival pen kind at or above
    /// GameDataParams.GetBallNum() is replaced by 0. Example: with 40 balls, a kind of 45 is shown
    /// as kind 0, and the colour is passed unchanged.
    /// </summary>
    private void SetRivalData()
    {

        rivalUser.SetAchieve(sceneOnline.rivalData.achieve1, sceneOnline.rivalData.achieve2, sceneOnline.rivalData.achieveLink);
        rivalUser.SetName(sceneOnline.rivalData.name);
        rivalUser.SetGender(sceneOnline.rivalData.gender);
        rivalUser.SetAge(sceneOnline.rivalData.age);
        rivalUser.SetSubject(sceneOnline.rivalData.subject);
        rivalUser.SetClub(sceneOnline.rivalData.club);
        rivalUser.SetAddrress(sceneOnline.rivalData.address);
        rivalUser.SetBattle(sceneOnline.rivalData.win, sceneOnline.rivalData.lose, sceneOnline.rivalData.draw);
        int num = sceneOnline.rivalData.kindPen;
        int color = sceneOnline.rivalData.penColor;
        if (GameDataParams.GetBallNum() <= num)
        {
            num = 0;
        }
        rivalUser.SetClubPen(num, color);
        rivalUser.SetTactics(sceneOnline.rivalData.tactics);
        rivalUser.Commit();


    }

    /// <summary>
    /// Fetches the account from the server, copies it into sceneOnline.myData and saves the
    /// player's name, title and pen. It then either posts the stored battle result (BATTLE_END) or
    /// shows the BATTLE_LEFT dialog, and finally refreshes achievements and slides the panels in.
    /// </summary>
    public void Login()
    {
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        //アカウント取得
        Debug.Log("ユーザーデータ取得");
        SingletonCustom<NiftyNetwork>.Instance.CallLogin((NiftyNetwork.ReturnData _data) =>
        {

            // On failure, StateType keeps the BATTLE_END or WIN_CHECK value set by Show, and the
            // failure dialog of type TITLE is shown.
            if (_data.result == NiftyNetwork.RESULT.FAILED)
            {
                sceneOnline.accessDialog.Hide();
                sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.TITLE);
                return;
            }

            // In BATTLE_END the access dialog stays up, because the result post below still has to
            // finish; the inner callback hides it.
            if (StateType != STATE_TYPE.BATTLE_END) sceneOnline.accessDialog.Hide();
            sceneOnline.myData.name = SingletonCustom<NiftyNetwork>.Instance.myData.userName;
            sceneOnline.myData.gender = SingletonCustom<NiftyNetwork>.Instance.myData.gender;
            sceneOnline.myData.age = SingletonCustom<NiftyNetwork>.Instance.myData.age;
            sceneOnline.myData.subject = SingletonCustom<NiftyNetwork>.Instance.myData.subject;
            sceneOnline.myData.club = SingletonCustom<NiftyNetwork>.Instance.myData.club;
            sceneOnline.myData.address = SingletonCustom<NiftyNetwork>.Instance.myData.address;
            sceneOnline.myData.kindPen = SingletonCustom<NiftyNetwork>.Instance.myData.kindPen;
            sceneOnline.myData.penColor = SingletonCustom<NiftyNetwork>.Instance.myData.color;
            sceneOnline.myData.win = SingletonCustom<NiftyNetwork>.Instance.myData.battleWin;
            sceneOnline.myData.lose = SingletonCustom<NiftyNetwork>.Instance.myData.battleLose;
            sceneOnline.myData.draw = SingletonCustom<NiftyNetwork>.Instance.myData.battleDraw;
            sceneOnline.myData.tactics = SingletonCustom<NiftyNetwork>.Instance.myData.tactics;


            sceneOnline.myData.achieve1 = SingletonCustom<NiftyNetwork>.Instance.myData.achieve1;
            sceneOnline.myData.achieve2 = SingletonCustom<NiftyNetwork>.Instance.myData.achieve2;
            sceneOnline.myData.achieveLink = SingletonCustom<NiftyNetwork>.Instance.myData.achieveLink;

            PlayerPrefs.SetString(PREF_MY_NAME, sceneOnline.myData.name);
            String _myAchieve = OnlineUserData.AchiveList[sceneOnline.myData.achieve1, 0] + OnlineUserData.AchiveLinkList[sceneOnline.myData.achieveLink] + OnlineUserData.AchiveList[sceneOnline.myData.achieve2, 0];
            PlayerPrefs.SetString(PREF_MY_ACHIEVE, _myAchieve);
            PlayerPrefs.SetInt(PREF_MY_PEN, sceneOnline.myData.kindPen);
            // Cleared once more after the login data has been saved; Show has already cleared it
            // synchronously.
            PlayerPrefs.SetInt(DEFINE_BATTLE, 0);

            if (StateType == STATE_TYPE.BATTLE_END)
            {

                // The stored result is cast straight to NiftyNetwork.BATTLE_RESULT, so the int
                // written after the battle has to match that enum's values.
                SingletonCustom<NiftyNetwork>.Instance.CallBattleResult((NiftyNetwork.BATTLE_RESULT)PlayerPrefs.GetInt(OnlineMain.DEFINE_BATTLE_RESULT, 0), (NiftyNetwork.ReturnData _battleResultData) =>
                {

                    // On success, the win, lose and draw counts are read again from
                    // NiftyNetwork.myData and redrawn, so the card shows the totals after this
                    // match.
                    if (_battleResultData.result == NiftyNetwork.RESULT.SUCCESS)
                    {
                        sceneOnline.myData.win = SingletonCustom<NiftyNetwork>.Instance.myData.battleWin;
                        sceneOnline.myData.lose = SingletonCustom<NiftyNetwork>.Instance.myData.battleLose;
                        sceneOnline.myData.draw = SingletonCustom<NiftyNetwork>.Instance.myData.battleDraw;
                        sceneOnline.accessDialog.Hide();
                        SetMyData();

                    }
                    else
                    {
                        // On failure, both dialogs are closed, the card is redrawn with the totals
                        // fetched at login, and the method returns before the result dialog or the
                        // BEFORE_* keys are written.
                        sceneOnline.accessDialog.Hide();
                        sceneOnline.battleDialog.Hide();
                        StateType = STATE_TYPE.NONE;
                        SetMyData();
                        sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.NONE);
                        return;
                    }

                    sceneOnline.accessDialog.Hide();
                    StateType = STATE_TYPE.NONE;
                    if (PlayerPrefs.GetInt(DEFINE_BATTLE_RESULT, 0) == (int)NiftyNetwork.BATTLE_RESULT.WIN)
                    {
                        sceneOnline.battleDialog.Show(OnlineBattleDialog.DIALOG_TYPE.BATTLE_WIN);
                    }
                    else if (PlayerPrefs.GetInt(DEFINE_BATTLE_RESULT, 0) == (int)NiftyNetwork.BATTLE_RESULT.LOSE)
                    {
                        sceneOnline.battleDialog.Show(OnlineBattleDialog.DIALOG_TYPE.BATTLE_LOSE);
                    }
                    else
                    {
                        sceneOnline.battleDialog.Show(OnlineBattleDialog.DIALOG_TYPE.BATTLE_DRAW);
                    }
                    // Totals saved here after the result dialog has been opened; the BATTLE_LEFT
                    // path below stores them the same way.
                    PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_WIN, sceneOnline.myData.win);
                    PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_LOSE, sceneOnline.myData.lose);
                    PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_DRAW, sceneOnline.myData.draw);
                    PlayerPrefs.Save();
                });

            }
            else
            {
                // An account with both title slots at 0 gets a default first title from
                // CheckDefaultAchieveWinNum(win), and its second slot and link are reset to 0.
                if (sceneOnline.myData.achieve1 == 0
                  && sceneOnline.myData.achieve2 == 0)
                {
                    // デフォルト称号
                    sceneOnline.myData.achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(sceneOnline.myData.win);
                    sceneOnline.myData.achieve2 = 0;
                    sceneOnline.myData.achieveLink = 0;
                }

                SetMyData();
                sceneOnline.accessDialog.Hide();
                sceneOnline.battleDialog.Show(OnlineBattleDialog.DIALOG_TYPE.BATTLE_LEFT);
                PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_WIN, sceneOnline.myData.win);
                PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_LOSE, sceneOnline.myData.lose);
                PlayerPrefs.SetInt(OnlineMain.DEFINE_BEFORE_DRAW, sceneOnline.myData.draw);
            }

            // This runs right after CallBattleResult is issued, without waiting for its callback,
            // so StateType is set to NONE here on both paths. If checkAchieveFlg is already true,
            // CheckAchieve returns at once and only the icon check runs.
            CheckAchieve();
            if (OnlineUserData.CheckNewAchieve())
            {
                newAchieveIcon.SetActive(true);
            }
            else
            {
                newAchieveIcon.SetActive(false);
            }
            Invoke("ShowInvoke", 0.3f);
            StateType = STATE_TYPE.NONE;

            if (PlayerPrefs.GetInt("DEFINE_FIRST_HELP_MAIN", 0) == 0)
            {
                sceneOnline.helpDialog.Show(OnlineHelpDialog.DIALOG_TYPE.HELP_MAIN);
                PlayerPrefs.SetInt("DEFINE_FIRST_HELP_MAIN", 1);
            }
        });
    }

    /// <summary>
    /// Ignored during network access or once a rival has appeared. The map's random motion starts
    /// at once and runs until the request answers.
    /// </summary>
    public void FindRival()
    {
        if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()) return;
        if (StateType == STATE_TYPE.APPEAR_RIVAL) return;

        japan.RandomStart();
        SingletonCustom<NiftyNetwork>.Instance.CallFindRival((NiftyNetwork.ReturnData _data) =>
        {

            // On failure, everything started here is undone: the map returns to its default, the
            // challenge BGM is restored in place of the online one, and StateType goes back to
            // NONE.
            if (_data.result == NiftyNetwork.RESULT.FAILED)
            {
                //失敗
                sceneOnline.accessDialog.Hide();
                sceneOnline.accessFailedDialog.Show(OnlineAccessFailedDialog.FAILED_TYPE.NONE);
                japan.DefaultPos();
                SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
                SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.CHALLENGE, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);
                StateType = STATE_TYPE.NONE;
                return;
            }
            // The rival fields are copied from NiftyNetwork.rivalData in the same layout as Login
            // uses for the player; the pen colour comes from the field named color.
            sceneOnline.rivalData.name = SingletonCustom<NiftyNetwork>.Instance.rivalData.userName;
            sceneOnline.rivalData.gender = SingletonCustom<NiftyNetwork>.Instance.rivalData.gender;
            sceneOnline.rivalData.age = SingletonCustom<NiftyNetwork>.Instance.rivalData.age;
            sceneOnline.rivalData.subject = SingletonCustom<NiftyNetwork>.Instance.rivalData.subject;
            sceneOnline.rivalData.club = SingletonCustom<NiftyNetwork>.Instance.rivalData.club;
            sceneOnline.rivalData.address = SingletonCustom<NiftyNetwork>.Instance.rivalData.address;
            sceneOnline.rivalData.kindPen = SingletonCustom<NiftyNetwork>.Instance.rivalData.kindPen;
            sceneOnline.rivalData.penColor = SingletonCustom<NiftyNetwork>.Instance.rivalData.color;
            sceneOnline.rivalData.win = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleWin;
            sceneOnline.rivalData.lose = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleLose;
            sceneOnline.rivalData.draw = SingletonCustom<NiftyNetwork>.Instance.rivalData.battleDraw;
            sceneOnline.rivalData.tactics = SingletonCustom<NiftyNetwork>.Instance.rivalData.tactics;
            // お相手の称号情報
            sceneOnline.rivalData.achieve1 = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve1;
            sceneOnline.rivalData.achieve2 = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieve2;
            sceneOnline.rivalData.achieveLink = SingletonCustom<NiftyNetwork>.Instance.rivalData.achieveLink;

            // The rival card is turned on off screen at x = -900; Fase1 later slides it to -10.
            rivalUser.gameObject.SetActive(true);
            rivalUser.transform.localPosition = new Vector3(-900, rivalUser.transform.localPosition.y, rivalUser.transform.localPosition.z);



            // The rival card is filled before Fase0 starts, so it already holds the new rival's
            // data when it slides in.
            SetRivalData();
            StartCoroutine("Fase0");

            //UI移動
            iTween.MoveTo(buttonFrame, iTween.Hash("x", 0, "y", -300f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            // MoveAdd offsets are relative to the current positions: the profile and help buttons
            // move 500 to the left, the battle count 1000 to the left, and the reward button 200
            // up.
            iTween.MoveAdd(profileBt, iTween.Hash("x", -500f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            iTween.MoveAdd(buttleNum, iTween.Hash("x", -1000f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            iTween.MoveAdd(helpBt, iTween.Hash("x", -500f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            iTween.MoveAdd(rewardBt, iTween.Hash("y", 200f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));


            // APPEAR_RIVAL blocks a second FindRival, makes IsEndFindRival return true, and arms
            // the disconnect dialog in OnApplicationPause.
            StateType = STATE_TYPE.APPEAR_RIVAL;
        });

        // Runs as soon as the request is issued, so the online BGM plays during the search; the
        // failure path switches back.
        SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM, true);
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.ONLINE, true, 0f, GameDataParams.BGM_VOLUME, 1f, 0f);

    }



    /// <summary>
    /// With firstFlg true, the scan neither sets checkAchieveFlg nor opens the address, subject and
    /// club achievements. The thresholds are cumulative: an unlocked-ball count of 25 opens
    /// OPEN_BALL indices 2, 1 and 0.
    /// </summary>
    public void CheckAchieve(bool firstFlg = false)
    {
        if (checkAchieveFlg) return;
        if (!firstFlg)checkAchieveFlg = true;
        // New-achieve data is loaded before any achievements are opened and saved only at the end,
        // so all the opens in one scan are stored together.
        OnlineUserData.LoadNewAchieve();

        int unlockNum = GameSaveData.GetNumUnlockBall();
        if (unlockNum >= 40)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.OPEN_BALL, 4);
        }
        if (unlockNum >= 30)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.OPEN_BALL, 3);
        }
        if (unlockNum >= 20)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.OPEN_BALL, 2);
        }
        if (unlockNum >= 10)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.OPEN_BALL, 1);
        }
        if (unlockNum >= 5)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.OPEN_BALL, 0);
        }

        // Opens one CHALLENGE_AREA_CLEAR achievement for each area index that GameSaveData reports
        // as cleared.
        for (int i = 0; i < SingletonCustom<ChallengeStageData>.Instance.GetAreaNum(); i++)
        {
            if (GameSaveData.CheckChallengeClear(i))
            {
                OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.CHALLENGE_AREA_CLEAR, i);
            }
        }

        // Win tiers run from index 0 at 10 wins up to index 10 at 10000. Example: 120 wins opens
        // indices 3, 2, 1 and 0.
        int winNum = sceneOnline.myData.win;
        if (winNum >= 10000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 10);
        }
        if (winNum >= 5000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 9);
        }
        if (winNum >= 3000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 8);
        }
        if (winNum >= 1000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 7);
        }
        if (winNum >= 777)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 6);
        }
        if (winNum >= 600)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 5);
        }
        if (winNum >= 300)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 4);
        }
        if (winNum >= 100)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 3);
        }
        if (winNum >= 60)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 2);
        }
        if (winNum >= 30)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 1);
        }
        if (winNum >= 10)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_WIN, 0);
        }

        int loseNum = sceneOnline.myData.lose;
        if (loseNum >= 1000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 6);
        }
        if (loseNum >= 600)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 5);
        }
        if (loseNum >= 300)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 4);
        }
        if (loseNum >= 100)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 3);
        }
        if (loseNum >= 60)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 2);
        }
        if (loseNum >= 30)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 1);
        }
        if (loseNum >= 10)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_LOSE, 0);
        }

        // Draws are not counted in this total. Example: 40 wins and 15 losses make 55, which opens
        // ONLINE_BATTLE_NUM indices 1 and 0.
        int battleNum = winNum + loseNum;
        if (battleNum >= 10000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 8);
        }
        if (battleNum >= 5000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 7);
        }
        if (battleNum >= 3000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 6);
        }
        if (battleNum >= 1000)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 5);
        }
        if (battleNum >= 500)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 4);
        }
        if (battleNum >= 200)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 3);
        }
        if (battleNum >= 100)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 2);
        }
        if (battleNum >= 50)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 1);
        }
        if (battleNum >= 10)
        {
            OnlineUserData.OpenAchieveType(OnlineUserData.ACHIEVE_TYPE.ONLINE_BATTLE_NUM, 0);
        }

        if (!firstFlg)
        {
            // 住所
            int _addRess = sceneOnline.myData.address;
            // The id opened is the address index plus 92. Example: address 3 opens achievement 95.
            int _ind = 92;
            for (int i = 0; i < OnlineUserData.AddressList.Length; i++)
            {
                OnlineUserData.OpenAchieve(_addRess + _ind);
            }

            // 教科
            int _subject = sceneOnline.myData.subject;
            // The id opened is the subject index plus 150. Example: subject 2 opens 152.
            int _ind2 = 150;
            for (int i = 0; i < OnlineUserData.SubjectList.Length; i++)
            {
                OnlineUserData.OpenAchieve(_subject + _ind2);
            }

            // 部活
            switch (sceneOnline.myData.club)
            {
                // Each club maps to one id worked out in the code. Clubs 0–9 open 161–170, club 10
                // opens 156, clubs 11–14 open 171–174, club 15 opens both 175 and 176, and clubs
                // 16–18 open 177–179. Any other club value opens nothing.
                case 0:
                    OnlineUserData.OpenAchieve(671 - 510);
                    break;
                case 1:
                    OnlineUserData.OpenAchieve(672 - 510);
                    break;
                case 2:
                    OnlineUserData.OpenAchieve(673 - 510);
                    break;
                case 3:
                    OnlineUserData.OpenAchieve(674 - 510);
                    break;
                case 4:
                    OnlineUserData.OpenAchieve(675 - 510);
                    break;
                case 5:
                    OnlineUserData.OpenAchieve(676 - 510);
                    break;
                case 6:
                    OnlineUserData.OpenAchieve(677 - 510);
                    break;
                case 7:
                    OnlineUserData.OpenAchieve(678 - 510);
                    break;
                case 8:
                    OnlineUserData.OpenAchieve(679 - 510);
                    break;
                case 9:
                    OnlineUserData.OpenAchieve(680 - 510);
                    break;
                case 10:
                    OnlineUserData.OpenAchieve(666 - 510);
                    break;
                case 11:
                    OnlineUserData.OpenAchieve(681 - 510);
                    break;
                case 12:
                    OnlineUserData.OpenAchieve(682 - 510);
                    break;
                case 13:
                    OnlineUserData.OpenAchieve(683 - 510);
                    break;
                case 14:
                    OnlineUserData.OpenAchieve(684 - 510);
                    break;
                case 15:
                    OnlineUserData.OpenAchieve(685 - 510);
                    OnlineUserData.OpenAchieve(686 - 510);
                    break;
                case 16:
                    OnlineUserData.OpenAchieve(687 - 510);
                    break;
                case 17:
                    OnlineUserData.OpenAchieve(688 - 510);
                    break;
                case 18:
                    OnlineUserData.OpenAchieve(689 - 510);
                    break;
            }
        }

        OnlineUserData.SaveNewAchieve();
    }

    /// <summary>
    /// Follows Frame's own active flag, which stays true during Hide's delay until HideInvoke
    /// switches the frame off.
    /// </summary>
    public bool IsActive()
    {
        return Frame.activeSelf;
    }

    /// <summary>
    /// True from the moment FindRival's callback finds a rival until something else changes
    /// StateType.
    /// </summary>
    public bool IsEndFindRival()
    {
        return (StateType == STATE_TYPE.APPEAR_RIVAL);
    }

}
