/*
 * Fills each capsulePos slot with a capsule of a shuffled kind and decides which hit counts.
 * HitCheck accepts only the first hit after Init and forwards it to Scene_Gacha. SlowMotion
 * reports a miss if no hit has arrived 0.17 s after slow motion begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaCapsuleList : MonoBehaviour {

    [SerializeField]
    private Scene_Gacha sceneGacha;

    [SerializeField]
    private GachaCapsuleList capsuleList;

    [SerializeField]
    private GameObject[] capsulePos = new GameObject[6];

    public GachaCapsule[] capsule = new GachaCapsule[5];

    bool hitCheckFlg;

    int hitNumCapsule;
    int hitKindCapsule;




    public GameObject hitEffectPrefab;




    public void Init()
    {
        capsule = new GachaCapsule[capsulePos.Length];
        hitCheckFlg = false;
        StartCoroutine("_Init");
    }

    IEnumerator _Init()
    {
        for (int i = 0; i < capsulePos.Length; i++)
        {
            if (capsule[i] != null)
            {
                Destroy(capsule[i].gameObject);
                capsule[i] = null;
            }
        }
        // Fisher–Yates shuffle of 0..n-1, so each kind appears exactly once; with three slots, one
        // possible result is [2, 0, 1]. sceneGacha.capsulePrefab needs at least as many entries as
        // there are slots.
        int[] ary = new int[capsulePos.Length];
        for (int i = 0; i < ary.Length; i++)
        {
            ary[i] = i;
        }
        System.Random rng = new System.Random();
        int n = ary.Length;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            int value = ary[k];
            ary[k] = ary[n];
            ary[n] = value;
        }

        // Spawns one capsule every 0.1 s, 5 units above its slot, passing it the slot index and
        // its kind.
        for (int i = 0; i < capsulePos.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            capsule[i] = Instantiate(sceneGacha.capsulePrefab[ary[i]]);
            capsule[i].transform.parent = capsulePos[i].transform;
            capsule[i].transform.localPosition = new Vector3(0, 5, 0);
            capsule[i].Init(capsuleList, i, ary[i]);
        }
    }

    public bool HitCheck(int _num, int _kind)
    {
        // Later hits return false until Init clears the flag.
        if (hitCheckFlg)
        {
            return false;
        }
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SE_PIN_SHOT);
        hitCheckFlg = true;
        hitNumCapsule = _num;
        hitKindCapsule = _kind;

        sceneGacha.HitCapsule(hitNumCapsule, hitKindCapsule);
        return true;
    }

    public void SlowMotion()
    {
        if (hitCheckFlg)
        {
            return;
        }
        StartCoroutine("_SlowMotion");
    }

    IEnumerator _SlowMotion()
    {
        sceneGacha.SlowMotion();
        yield return  new WaitForSeconds(0.17f);
        // A hit during the wait suppresses the no-hit report.
        if (!hitCheckFlg)
        {
            sceneGacha.NohitCapsule();
        }

    }

    public GachaCapsule[] GetCapsule()
    {
        return capsule;
    }

}
