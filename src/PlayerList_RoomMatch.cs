/*
 * Mirrors the room's shared player data into a fixed set of list rows. Start clears and hides
 * every row. AccessStart shows only the first PlayerMax rows and sets the flag that lets Update
 * run. From then on, Update refreshes those rows every frame from Scene_RoomMatch.playerDataList
 * and switches off rows whose index has no registered player yet.
 */
using UnityEngine;

public class PlayerList_RoomMatch : MonoBehaviour {

    [SerializeField]
    public PlayerListData_RoomMatch[] playerList;

    private bool accessFlg = false;

    // Use this for initialization
    void Start () {
        // Rows stay blank and hidden until AccessStart is called, because Update returns early
        // while accessFlg is false.
        for (int i = 0; i < playerList.Length; ++i) {
            playerList [i].SetData (string.Empty, string.Empty, 0);
            playerList [i].gameObject.SetActive (false);
        }
    }

    // Update is called once per frame
    void Update () {
        // アクセス開始時に実行
        if (!accessFlg) {
            return;
        }

        for (int i = 0; i < playerList.Length; ++i) {
            // 人数以上のプレイヤーリストは非表示に
            if (i >= Scene_RoomMatch.PlayerMax) {
                playerList [i].gameObject.SetActive (false);
                continue;
            } else {
                playerList [i].gameObject.SetActive (true);

                // プレイヤーマックスに達していない場合は登録されていないプレイヤー
                if (i >= Scene_RoomMatch.playerDataList.Count) {
                    playerList [i].SwitchOff ();
                }
                // プレイヤーが登録できている場合は表示
                else {
                    playerList [i].SwitchOn ();
                    playerList [i].SetData (Scene_RoomMatch.playerDataList [i].achieve, Scene_RoomMatch.playerDataList [i].name, Scene_RoomMatch.playerDataList [i].ball);
                }
            }
        }
    }

    /// <summary>
    /// アクセスフラグスイッチオン
    /// </summary>
    public void AccessStart() {
        for (int i = 0; i < playerList.Length; ++i) {
            // 人数以上のプレイヤーリストは非表示に
            if (i >= Scene_RoomMatch.PlayerMax) {
                playerList [i].gameObject.SetActive (false);
                continue;
            } else {
                playerList [i].gameObject.SetActive (true);
            }
        }

        accessFlg = true;
    }
}
