/*
 * Poses a thrower's body parts and throws a ball at a keeper. Start sets a charge pose and holds
 * the ball at the catch anchor with gravity off. Update waits until the keeper's hit check counts
 * a hit; a coroutine then waits one second, switches to the throw pose and launches the ball from
 * the anchor with shootVec. Once the stage is marked failed, the ball is dropped under gravity and
 * no shot check runs.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Challenge_Handball : MonoBehaviour
{
	[System.Serializable]
	public struct BodyParts
	{
		[SerializeField, Header("体アンカー")]
		public GameObject bodyAnchor;		// 体アンカー
		public MeshRenderer[] rendererList;     // それぞれの箇所の描画コンポーネント
        public MeshFilter[] filterList;     // それぞれの箇所の描画コンポーネント

        /// <summary>
        /// Both overloads index rendererList by the enum's order, so the array must list parts in
        /// the order HEAD through LEG_R, with nine entries for every enum value to be reachable.
        /// </summary>
        public Transform Parts(BodyPartsList _parts){ return rendererList[(int)_parts].transform; }
		public Transform Parts(int _parts){ return rendererList[_parts].transform; }
	}

    // パーツのリスト
    public enum BodyPartsList
    {
        HEAD,
        BODY,
        HIP,
        SHOULDER_L,
        SHOULDER_R,
        ARM_L,
        ARM_R,
        LEG_L,
        LEG_R
    }

    [SerializeField, Header("体のパーツ")] private BodyParts bodyParts;
    [SerializeField, Header("リジッドボディ")] private Rigidbody rigid;

    //=========================================
    // ボール設定
    //=========================================
    private bool isBallBound = false;
    [SerializeField, Header("ボールアンカー")] private Transform ballCatchAnchor;
    [SerializeField, Header("ボール")] private Rigidbody ball;

    private ChallengeHitCheck hitCheck;                             // 着弾判定
    [SerializeField, Header("キーパー")] private ChallengeHitCheck keeper;
    [SerializeField, Header("シュート力")] private Vector3 shootVec;
    private bool isShoot;


    public bool IsBallBound { set { isBallBound = value; } }

    private void Start()
    {
        ChargeAnimation();
        ball.useGravity = false;
        ball.position = ballCatchAnchor.position;
    }

    private void Update()
    {
        // Checked first each frame, so after a failure the ball keeps gravity and a shot that has
        // not begun can no longer start.
        if(Scene_Challenge.isStageOnceFailed)
        {
            ball.useGravity = true;
            return;
        }
        // isShoot is set inside the coroutine before its first yield, and StartCoroutine runs that
        // part at once, so the next frame already sees it and only one shot starts.
        if(!isShoot && keeper.GetHitCnt() > 0)
        {
            StartCoroutine(_Shoot()); 
        }
    }

    private IEnumerator _Shoot()
    {
        isShoot = true;
        yield return new WaitForSeconds(1.0f);
        ThrowAnimation();
        // The ball is moved back to the anchor before gravity and velocity are set, so the throw
        // starts from the anchor position.
        ball.position = ballCatchAnchor.position;
        ball.useGravity = true;
        ball.velocity = shootVec;
    }

    /// <summary>
    /// Sets only head, body, shoulders and arms; the hip and legs keep whatever rotation they had.
    /// </summary>
    public void ChargeAnimation()
    {
        bodyParts.Parts(BodyPartsList.HEAD).SetLocalEulerAngles(-6.75f, 0,  0 );
         
        bodyParts.Parts(BodyPartsList.BODY).SetLocalEulerAngles(0,25f, 0);

        bodyParts.Parts(BodyPartsList.SHOULDER_L).SetLocalEulerAngles(-112.29f, 0 ,0 );
        bodyParts.Parts(BodyPartsList.SHOULDER_R).SetLocalEulerAngles(-112.29f, 0 ,50.0f );
        bodyParts.Parts(BodyPartsList.ARM_L).SetLocalEulerAngles(0,0,0);
        bodyParts.Parts(BodyPartsList.ARM_R).SetLocalEulerAngles(0,0,0);
    }
    public void ThrowAnimation()
    {
        // Resetting first puts head, hip and legs back to neutral, since the throw pose below only
        // sets body, shoulders and arms.
        ResetMotion();

        // 体の回転
        bodyParts.Parts(BodyPartsList.BODY).SetLocalEulerAngles(10.735f, -41.385f,-6.521f);
        //// 肩の回転
        bodyParts.Parts(BodyPartsList.SHOULDER_L).SetLocalEulerAngles(55.651f, 0, 0); 
        // 腕の回転
        bodyParts.Parts(BodyPartsList.ARM_L).SetLocalEulerAngles(288.906f, 6.106f, -12.504f);
        // 肩の回転
        bodyParts.Parts(BodyPartsList.SHOULDER_R).SetLocalEulerAngles(-78.65701f,  72.608f, -35.664f);
        // 腕の回転
        bodyParts.Parts(BodyPartsList.ARM_R).SetLocalEulerAngles(-8.587001f, 0, 0);
    }
    
    /// <summary>
    /// Sets head, hip position and rotation, body, legs, shoulders and arms to fixed local values,
    /// giving a base that the throw pose then partly overrides.
    /// </summary>
    public void ResetMotion()
    {
        // 体の回転
        bodyParts.Parts(BodyPartsList.HEAD).SetLocalEulerAngles(0 , 0, 0);
        // 胴体の位置
        bodyParts.Parts(BodyPartsList.HIP).SetLocalPosition(0, 0.1284355f, 0);
        //// 胴体の回転
        bodyParts.Parts(BodyPartsList.HIP).SetLocalEulerAngles(0, 0, 0);
        //// 体の回転
        bodyParts.Parts(BodyPartsList.BODY).SetLocalEulerAngles(0, 0, 0);
        //// 足の回転
        bodyParts.Parts(BodyPartsList.LEG_L).SetLocalEulerAngles(0, 0, 0);
        bodyParts.Parts(BodyPartsList.LEG_R).SetLocalEulerAngles(0, 0, 0);
        //// 肩の回転
        bodyParts.Parts(BodyPartsList.SHOULDER_R).SetLocalEulerAngles(0, 0, 0);
        bodyParts.Parts(BodyPartsList.SHOULDER_L).SetLocalEulerAngles(0, 0, 0);
        // 腕の回転
        bodyParts.Parts(BodyPartsList.ARM_R).SetLocalEulerAngles(270f, 0, 0);
        bodyParts.Parts(BodyPartsList.ARM_L).SetLocalEulerAngles(270f, 0, 0);
    }

    public void CatchPrevAnimation()
    {
        // 体の回転
        bodyParts.Parts(BodyPartsList.HEAD).SetLocalEulerAngles(0, 0, 0);
        // 体の回転
        bodyParts.Parts(BodyPartsList.BODY).SetLocalEulerAngles(8, 0, 0);
        //// 肩の回転
        bodyParts.Parts(BodyPartsList.SHOULDER_L).SetLocalEulerAngles(-100, 110, 180);
        bodyParts.Parts(BodyPartsList.SHOULDER_R).SetLocalEulerAngles(-80, 70, 0);
        // 腕の回転
        bodyParts.Parts(BodyPartsList.ARM_L).SetLocalEulerAngles(0,0,0);
        bodyParts.Parts(BodyPartsList.ARM_R).SetLocalEulerAngles(0, 0, 0);
    }
}
