/*
 * Makes a rigidbody jump with an upward impulse at a fixed interval, optionally only after the
 * game has started and optionally not while it is tipped over.
 */
using UnityEngine;

public class ObjJumping : MonoBehaviour {

	[SerializeField, Header("ジャンプ力"      )] private float				JUMP_POWER									= 10f;				// ジャンプ力
	[SerializeField, Header("ゲームが開始してからジャンプする"     )] private bool				IS_JUMPING_ONCE_GAME_START;				// ゲームが開始してからジャンプする
	[SerializeField, Header("ジャンプする間隔"    )] private float				JUMP_INTERVAL;							// 時間間隔
    [SerializeField, Header("転倒した時にジャンプを止める")] private bool				IS_FALL_STOP_JUMP;						// 転倒した時にジャンプを止める
																																						
	private Rigidbody			rigid;
    private float               jumpIntervalTime;
 
    private Vector3				FALL_CHECK_ROT								= new Vector3(45.0f, 0.0f, 45.0f);		// 転倒判定をする際のオブジェクトの角度
																							
	void Start () {
		rigid									= GetComponent< Rigidbody >();
        jumpIntervalTime						= JUMP_INTERVAL;
	}
	
	void Update () {
		if ( IS_FALL_STOP_JUMP && IsFall()	   ) return;
		if ( IS_JUMPING_ONCE_GAME_START &&
			!Scene_Challenge.isGameStart	   ) return;

		// Countdown timer: with JUMP_INTERVAL 2, the first jump comes once about 2 seconds have
		// passed, and then again roughly every 2 seconds.
		if ( jumpIntervalTime < 0.0f		 ){
			jumpIntervalTime					= JUMP_INTERVAL;
			JumpProcess();
		} else {
			jumpIntervalTime					-= Time.deltaTime;
		}
	}

    // 転倒したか
    private bool IsFall()
	{
        // Counts as fallen when x or z, as returned by GetNegativeNumberRotation, lies from 45 to
        // 315 inclusive; for example, x of 90 is fallen and x of 350 is not.
        return ( ( !( transform.GetNegativeNumberRotation().x < FALL_CHECK_ROT.x ) &&
				   !( transform.GetNegativeNumberRotation().x > 360.0f - FALL_CHECK_ROT.x ) ) || 
				 ( !( transform.GetNegativeNumberRotation().z < FALL_CHECK_ROT.z ) &&
				   !( transform.GetNegativeNumberRotation().z > 360.0f - FALL_CHECK_ROT.z ) ) );
    }

	// ジャンプ処理
	private void JumpProcess()
	{
		rigid.AddForce( Vector3.up * JUMP_POWER, ForceMode.Impulse );
	}
}
