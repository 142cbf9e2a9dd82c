/*
 * Each frame adds the object's horizontal travel to a running distance and turns it into a wheel
 * angle for every wheel and crank of the referenced RoadBikePartsData. It then moves the left and
 * right leg parts onto pedals 0 and 1 and aims each pedal along the action anchor's forward. Start
 * seeds the stored positions so that the first frame measures no movement.
 */
using UnityEngine;

/// <summary>
/// 自転車に仕組まれた角度を取得して人間も回転させる処理
/// </summary>
public class BicycleCharacter : MonoBehaviour
{
    [SerializeField]
    [Header("自転車のパーツデータ")]
    RoadBikePartsData bicycle;
    /// <summary>
    /// 車輪の距離取得用変数
    /// </summary>
    float wheelDistance;
    /// <summary>
    /// 車輪の直径
    /// </summary>
    const float WHEEL_DIAMETER = 0.2f;
    /// <summary>
    /// 距離を取得用の前フレーム
    /// </summary>
    Vector3 prevPos;
    /// <summary>
    /// 距離を取得用の現在のフレーム
    /// </summary>
    Vector3 nowPos;
    [SerializeField]
    [Header("アクションアンカー")]
    Transform actionAnchor;
    [System.Serializable]
    public struct BodyParts
    {
        [Header("体アンカー")]
        public GameObject bodyAnchor;
        [Header("体パーツリスト")]
        public Transform[] partsList;

        public Transform Parts(BodyPartsList _parts)
        {
            // Indexes partsList by the enum's ordinal, so the array must follow BodyPartsList
            // order (HEAD at 0 through LEG_R at 8).
            return partsList[(int)_parts].transform;
        }
    }
    [SerializeField]
    [Header("体のパーツ")]
    BodyParts bodyParts;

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


    void Start()
    {
        // Both positions start equal, so the first Update adds zero distance.
        nowPos = prevPos = transform.position;
    }
	
	void Update()
    {
        prevPos = nowPos;
        nowPos = transform.position;
        Vector3 moveWay = nowPos - prevPos;
        // Vertical movement is dropped, so rising or falling does not turn the wheels.
        moveWay.y = 0.0f;
        wheelDistance += moveWay.magnitude;

        // Example: 0.314 units travelled gives 0.314 % 0.628 = 0.314, then 0.314 / 0.628 = 0.5,
        // then × 360 = 180 degrees. The modulo keeps the angle in [0, 360).
        float angles = (wheelDistance % (WHEEL_DIAMETER * Mathf.PI)) / (WHEEL_DIAMETER * Mathf.PI) * 360;
        for (int i = 0; i < bicycle.wheels.Length; i++)
        {
            bicycle.wheels[i].SetLocalEulerAngles(angles, 0.0f, 0.0f);
        }

        for (int i = 0; i < bicycle.cranks.Length; i++)
        {
            if (bicycle.cranks[i] == null)
            {
                continue;
            }
            // Cranks get the same angle as the wheels, so they make one revolution per wheel
            // revolution.
            bicycle.cranks[i].SetLocalEulerAngles(angles, 0.0f, 0.0f);
        }

        // ペダルの処理
        for (int i = 0; i < bicycle.pedals.Length; i++)
        {
            if(bicycle.pedals[i] == null)
            {
                continue;
            }
            // LEG_L + i maps pedal 0 to LEG_L and pedal 1 to LEG_R.
            bodyParts.Parts(BodyPartsList.LEG_L + i).position = bicycle.pedals[i].position;
            // The leg is then raised a fixed height above the pedal position.
            bodyParts.Parts(BodyPartsList.LEG_L + i).position += Vector3.up * 0.0490134f;
            // The pedal takes the anchor's facing every frame, so it stays level with the anchor
            // whatever the crank angle.
            bicycle.pedals[i].forward = actionAnchor.forward;
        }

    }
}
