/*
 * Switches a rigidbody's gravity and kinematic state, and can zero its velocity, when it meets a
 * ball- or object-tagged collider or when a linked ObjCollision reports contact. The two gravity
 * flags set the opposite state at start so that contact flips it.
 */
using UnityEngine;

public class ObjRigidGravity : MonoBehaviour
{
	[SerializeField, Header("衝突時、重力を使用する"    )] private bool		         IS_USE_GRAVITY			    			;			//  衝突時、重力を使用する
	[SerializeField, Header("衝突時、重力を使用しない"  )] private bool		         IS_NO_USE_GRAVITY		    			;			//  衝突時、重力を使用しない
	[SerializeField, Header("衝突時、パワーをなくす"    )] private bool		         IS_NONE_POWER			    			;			//  衝突時、パワーをなくす
	[SerializeField, Header("判定：矢"                  ), Space(10.0f)] private bool		IS_CHECK_BALL			    		;			//  ボールに触れた時
	[SerializeField, Header("判定：オブジェクト"        )] private bool		IS_CHECK_OBJECT			    			;			//  オブジェクトに触れた時
	[SerializeField, Header("判定：チャレンジターゲット")] private bool		IS_CHECK_CHALLENGETARGET				;			//  チャレンジターゲットに触れた時
	[SerializeField, Header("判定：ObjCollision"        )] private bool		IS_CHECK_OBJCOLLISION					;			//  ObjCollisionがtrueになった時
	[SerializeField                                     ] private ObjCollision objCollision						;

	private Rigidbody		rigid;

	//------------------------------------------------------
	// 開始時動作
	//------------------------------------------------------
	void Start()
	{
		rigid							= GetComponent< Rigidbody >();

		// If both gravity flags are set, only the first takes effect here.
		if ( IS_USE_GRAVITY   ){ rigid.useGravity = false; return; }
		if ( IS_NO_USE_GRAVITY){ rigid.useGravity = true;  return; }
	}

	//------------------------------------------------------
	// ObjCollisionがtrueゲームオブジェクトと触れた場合
	//------------------------------------------------------
	void Update()
	{
		if ( !IS_CHECK_OBJCOLLISION						 ) return;
		// Polled every frame, so while either flag stays true the changes are applied again each
		// frame, not only once.
		if ( objCollision.isCollision || objCollision.isCollider ){
			if (IS_NONE_POWER							 ){ rigid.velocity = Vector3.zero; }
			if (IS_USE_GRAVITY							 ){ rigid.useGravity = true;  rigid.isKinematic = false; }
			if (IS_NO_USE_GRAVITY						 ){ rigid.useGravity = false; rigid.isKinematic = true;  }
		}
	}

	//------------------------------------------------------
	// ゲームオブジェクトと触れた場合
	//------------------------------------------------------
    void OnCollisionEnter(UnityEngine.Collision col)									
	{
        // && binds before ||, so each tag is paired with its own check flag.
        if ( col.gameObject.tag == ConstBase.TAG.BALL   && IS_CHECK_BALL			   ||
			 col.gameObject.tag == ConstBase.TAG.OBJECT && IS_CHECK_OBJECT			   ) {
			if (IS_NONE_POWER							 ){ rigid.velocity = Vector3.zero; }
			if (IS_USE_GRAVITY							 ){ rigid.useGravity = true;  rigid.isKinematic = false; }
			// With both gravity flags set, this later line wins, leaving the body without gravity
			// and kinematic.
			if (IS_NO_USE_GRAVITY						 ){ rigid.useGravity = false; rigid.isKinematic = true;  }
		} 
	}
}
