/*
 * Holds the wheel, crank and pedal transforms that BicycleCharacter rotates and attaches legs to.
 */
using UnityEngine;

public class RoadBikePartsData : MonoBehaviour
{

    [SerializeField]
    [Header("タイヤを設定")]
    public Transform[] wheels;
    [SerializeField]
    [Header("クランクを設定")]
    public Transform[] cranks;
    [SerializeField]
    [Header("ペダルを設定")]
    public Transform[] pedals;
}
