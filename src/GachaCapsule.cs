/*
 * A prize capsule that GachaCapsuleList spawns into a slot with an index and a kind. Init makes it
 * dynamic and runs a grow-in animation. While it is non-kinematic, a collision with an object
 * tagged Ball asks the list's HitCheck; only an accepted hit frees its constraints, pushes it
 * forward and shows a hit effect, which is destroyed 0.5 s later. Freeze makes it kinematic, which
 * also stops hit handling. Open shakes it and springs the lids apart, and Jump gives a short
 * vertical hop.
 */
using System.Collections;
using UnityEngine;

public class GachaCapsule : MonoBehaviour {

    [SerializeField]
    public  int num;

    [SerializeField]
    private Rigidbody Rigid;

    [SerializeField]
    private GameObject upperLid;

    [SerializeField]
    private GameObject lowerLid;



    private GachaCapsuleList capsuleList;
    private int kindCapsule;
    private GameObject effect;

    bool jumpWaitFlg;


    public void Init(GachaCapsuleList _capsuleList ,int _num, int _kind)
    {
        num = _num;
        capsuleList = _capsuleList;
        kindCapsule = _kind;
        Rigid.isKinematic = false;
        StartCoroutine(_Init());
    }

    IEnumerator _Init()
    {
        // Captures the prefab's scale, snaps to 1 and tweens back over 0.5 s after a 0.1 s pause,
        // so a prefab scaled 3 grows from 1 to 3.
        var scale = transform.localScale.x;
        transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(scale,scale,scale), "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.SE_BALL_SHOT_HEAVY );
    }



    private void OnCollisionEnter(Collision collision)
    {
        if (Rigid.isKinematic)
        {
            return;
        }
        if (collision.gameObject.tag == "Ball")
        {
            Debug.Log("ボールに当たった");
            // HitCheck returns true only for the first hit the list accepts after its Init, so at
            // most one capsule reacts.
            if (capsuleList.HitCheck(num, kindCapsule))
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Rigid.AddForce(Vector3.forward * 2f, ForceMode.VelocityChange);
                effect = Instantiate(capsuleList.hitEffectPrefab);
                effect.transform.parent = transform;
                // The effect appears 0.25 above the first contact point and 0.6 towards -z from
                // it.
                Vector3 pos = collision.contacts[0].point;
                pos.y += 0.25f;
                pos.z -= 0.6f;
                effect.transform.position = pos;
                StartCoroutine(_Effect());
            }
        }
    }

    IEnumerator _Effect()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(effect);
    }

    public void Freeze()
    {
        Rigid.isKinematic = true;
    }

    public void Open()
    {
        StartCoroutine(_Open());
    }

    IEnumerator _Open()
    {
        // Stops any running tweens on the capsule, such as the grow-in, before shaking it for 0.6
        // s.
        iTween.Stop(gameObject);
        iTween.ShakePosition(gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0.3f, iTween.PARAM_LIST.Y, 0.3f, "time", 0.6f));
        yield return new WaitForSeconds(0.6f);
        SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.GACHA_CAPSULE );
        // After the sound, the lids move 5 units up and down in local space over 3 s with an
        // elastic ease.
        iTween.MoveTo(upperLid, iTween.Hash("position", new Vector3(0.1f, 5, 0), "islocal", true, "time", 3f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.RotateTo(upperLid, iTween.Hash("rotation", new Vector3(12, 359, 0), "islocal", true, "time",0.1f, "onComplete", "ballrot", "easetype", iTween.EaseType.easeOutElastic));

        iTween.MoveTo(lowerLid, iTween.Hash("position", new Vector3(0, -5, -0.1f), "islocal", true, "time", 3f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.RotateTo(lowerLid, iTween.Hash("rotation", new Vector3(324, 330, 10), "islocal", true, "time", 0.1f, "onComplete", "ballrot", "easetype", iTween.EaseType.easeOutElastic));
        yield return new WaitForSeconds(1f);
    }


    public void Jump()
    {
        if (jumpWaitFlg)
        {
            return;
        }
        StartCoroutine(_Jump());
    }

    IEnumerator _Jump()
    {
        // X/Z position and rotation are frozen for 0.3 s so the upward impulse of 2 lifts the
        // capsule straight up; jumpWaitFlg drops repeat calls in that window.
        Rigid.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        jumpWaitFlg = true;
        Rigid.AddForce(Vector3.up * 2, ForceMode.Impulse);
        Rigid.AddRelativeTorque(Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), Random.Range(-0.05f, 0.05f), ForceMode.Impulse);
        yield return new WaitForSeconds(0.3f);
        jumpWaitFlg = false;
        Rigid.constraints = RigidbodyConstraints.None;
    }
}
