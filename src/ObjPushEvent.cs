/*
 * Gives its rigidbody one impulse along a chosen axis after a wait, optionally adding a torque
 * about a chosen axis. The wait is either fixed or drawn at start between a minimum and
 * PUSH_WAIT_TIME. Its timer runs only after the game-start gate, if enabled, and only while no
 * hold from SetPushWait is set. IsPush lets other code see that the single push has happened.
 */
using UnityEngine;

public class ObjPushEvent : MonoBehaviour {
    public enum PushDirection{
        Up     , Down        ,
        Back   , Forward     ,
        Left   , Right
    }
    
	[SerializeField, Header("押す力"            )] private float				PUSH_POWER						    		= 10f;				    // 押す力
	[SerializeField, Header("回転する力"        )] private float				ROTATE_POWER					    		= 15f;				    // 回転する力
	[SerializeField, Header("ゲームが開始してから押す"    )] private bool				IS_PUSH_ONCE_GAME_START;				    // ゲームが開始してから押す
	[SerializeField, Header("押す方向"          )] private PushDirection	PUSH_DIRECTION							    ;		                // 押す方向
	[SerializeField, Header("押すまで待機する時間"    )] private float				PUSH_WAIT_TIME							    ;		            // 押すまで待機する時間
    [SerializeField, Header("押すまで待機する時間をランダムにする"    )] private bool				                            IS_PUSH_WAIT_TIME_RANDOM;		        // 押すまで待機する時間をランダムにする
    [SerializeField, Header("待機時間をランダムにする場合の最小値")] private float                                              PUSH_WAIT_TIME_RANDOM_MIN;
    [SerializeField, Header("押した際に回転させるかどうか")] private bool				                                        IS_ROTATE;			                    // 押した際に回転させるかどうか
	[SerializeField, Header("回転方向"          )] private PushDirection	ROTATE_DIRECTION						    	;		                // 回転方向

	private Rigidbody			rigid;                                      // 物理演算
    private float               pushWaitTime;                               // プッシュまでの待機時間
    private float               currentPushWaitTime;                        // 経過時間
    private bool                isPush;                                     // 押したかどうか
    private bool                isPushWaiting;                              // 押す際に待機するかどうか

	void Start () {
		rigid								= GetComponent< Rigidbody >();
        // Raises the angular speed cap a hundredfold so the torque from a push can spin the body
        // faster than the rigidbody's previous limit.
        rigid.maxAngularVelocity           *= 100f;

        if (IS_PUSH_WAIT_TIME_RANDOM)
        {
            // Float Random.Range includes both ends, so a minimum of 1 and a PUSH_WAIT_TIME of 3
            // give a wait anywhere from 1 to 3 seconds.
            pushWaitTime                        = Random.Range(PUSH_WAIT_TIME_RANDOM_MIN, PUSH_WAIT_TIME);
        }
        else
        {
            pushWaitTime                        = PUSH_WAIT_TIME;
        }
    }
	
	void Update () {
		if ( IS_PUSH_ONCE_GAME_START &&
			!Scene_Challenge.isGameStart ) return;
        // While held by SetPushWait(true) the elapsed time does not grow, so the wait counts only
        // from release.
        if (isPushWaiting) return;
        // isPush makes this a one-time push; after it fires, the else branch only keeps adding to
        // the elapsed time.
        if (currentPushWaitTime > pushWaitTime && !isPush) { isPush = true; Push(); }
        else currentPushWaitTime += Time.deltaTime;
	}
	//------------------------------------------------------
	// 押す
	//------------------------------------------------------
	private void Push()
	{
		switch(PUSH_DIRECTION){
			case PushDirection.Up		: rigid.AddForce( Vector3.up		* PUSH_POWER	, ForceMode.Impulse ); break;
			case PushDirection.Down		: rigid.AddForce( Vector3.down		* PUSH_POWER	, ForceMode.Impulse ); break;
            case PushDirection.Back		: rigid.AddForce( Vector3.back		* PUSH_POWER	, ForceMode.Impulse ); break;
            case PushDirection.Forward	: rigid.AddForce( Vector3.forward	* PUSH_POWER	, ForceMode.Impulse ); break;
            case PushDirection.Left		: rigid.AddForce( Vector3.left		* PUSH_POWER	, ForceMode.Impulse ); break;
            case PushDirection.Right	: rigid.AddForce( Vector3.right		* PUSH_POWER	, ForceMode.Impulse ); break;
        }

		// The torque is added once with ForceMode.Force in the same frame as the impulse.
		if ( IS_ROTATE ){
			switch(ROTATE_DIRECTION){
				case PushDirection.Up		: rigid.AddTorque( Vector3.up		* ROTATE_POWER	, ForceMode.Force ); break;
				case PushDirection.Down		: rigid.AddTorque( Vector3.down		* ROTATE_POWER	, ForceMode.Force ); break;
				case PushDirection.Back 	: rigid.AddTorque( Vector3.back		* ROTATE_POWER	, ForceMode.Force ); break;
				case PushDirection.Forward	: rigid.AddTorque( Vector3.forward	* ROTATE_POWER	, ForceMode.Force ); break;
				case PushDirection.Left		: rigid.AddTorque( Vector3.left		* ROTATE_POWER	, ForceMode.Force ); break;
				case PushDirection.Right	: rigid.AddTorque( Vector3.right	* ROTATE_POWER	, ForceMode.Force ); break;
			}
		}
	}

    public bool  IsPush() { return isPush; }
    /// <summary>
    /// Holding is under the caller's control; ChallengePushEventManager uses it to hold every
    /// object and release them in turn.
    /// </summary>
    public void  SetPushWait(bool _isFlg) { isPushWaiting = _isFlg; }
}
