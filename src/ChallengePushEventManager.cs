/*
 * Releases a set of push objects one at a time in a random order. All of them are held waiting at
 * start and the first in a shuffled order is released. Each frame the current one is watched until
 * it reports it has pushed, and then the next one is released.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengePushEventManager : MonoBehaviour
{
    [SerializeField, Header("押す順番を変えるオブジェクト")] private ObjPushEvent[]  objPushEvents;

    private int[] pushObjOrderNoArray;
    private int   nowPushObjOrderNo;

    private void Start()
    {
        pushObjOrderNoArray = new int[objPushEvents.Length];
        nowPushObjOrderNo   = 0;

        List<int>   pushOrderArray  = new List<int>();

        for (int i = 0; i < objPushEvents.Length; i++)
        {
            pushOrderArray.Add(i);
            objPushEvents[i].SetPushWait(true);
        }

        for (int i = 0; i < pushObjOrderNoArray.Length; i++)
        {
            // Pick-and-remove shuffle: int Random.Range excludes its max, so any remaining index
            // can be drawn, and removing it keeps each index used exactly once.
            pushObjOrderNoArray[i] = pushOrderArray[Random.Range(0, pushOrderArray.Count)];
            pushOrderArray.Remove(pushObjOrderNoArray[i]);
        }

        objPushEvents[pushObjOrderNoArray[nowPushObjOrderNo]].SetPushWait(false);
    }

    private void Update()
    {
        if (objPushEvents[pushObjOrderNoArray[nowPushObjOrderNo]].IsPush())
        {
            if (nowPushObjOrderNo + 1 == objPushEvents.Length) return;
            nowPushObjOrderNo++;
            objPushEvents[pushObjOrderNoArray[nowPushObjOrderNo]].SetPushWait(false);
        }
    }
}
