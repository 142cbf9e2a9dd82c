/*
 * Stops iTween movement on a list of path objects when a ball, object or target touches this
 * collider. With IS_MOMENT set, the first enter of a matching trigger or collision stops them.
 * Otherwise the stay handlers stop them only once the touching thing reports it has stopped.
 * IS_LAST_BALL limits either mode to when the stage's stockNum is 1, and each tag check is enabled
 * by its own flag.
 */
using UnityEngine;

public class ObjStopMovePath : MonoBehaviour 
{
	[SerializeField,Header("当たればOK(停止するまで判定しない場合はチェックを外す)"                   )] private bool				IS_MOMENT;					// 当たればOK
	[SerializeField,Header("ボールを確認"				  )] private	bool		IS_BALL_CHECK;							// ボールを確認するかどうか
	[SerializeField,Header("オブジェクトを確認"			  )] private	bool		IS_OBJ_CHECK;							// オブジェクトを確認するかどうか
	[SerializeField,Header("ターゲットを確認"			  )] private	bool		IS_TARGET_CHECK;						// ターゲットを確認するかどうか
    [SerializeField,Header("最後の投球時のみ判定をする"   )] private	bool		IS_LAST_BALL;						    // ラストだけ判定をするかどうか
    /// <summary>
    /// Each entry's GameObject is handed to iTween.Stop; the component type itself is not used
    /// further.
    /// </summary>
    [SerializeField,Header("パス移動を停止させるオブジェクト"  )] private ObjMovePath[]	mStopMovePathObjects;		            // 停止するオブジェクト
    
    //-----------------------------------------------
    // 初期化
    //-----------------------------------------------
	void Start () 
	{
		// Destroy(this) removes only this component, leaving the GameObject, when no path objects
		// are set.
		if (mStopMovePathObjects.Length == 0) Destroy(this);
	}
    //-----------------------------------------------
    // トリガーに接触している時
    //-----------------------------------------------
    void OnTriggerEnter(Collider _col)
    {
        // The enter handlers act only in moment mode and the stay handlers below use the opposite
        // test, so exactly one pair is active.
        if ( !IS_MOMENT                                                                                           ) return;
        // stockNum is read from the current stage on each contact; any value but 1 skips the
        // check.
        if ( IS_LAST_BALL && (SingletonCustom< ChallengeStageManager >.Instance.GetStage().stockNum != 1)     ) return;
        if ((IS_BALL_CHECK  && _col.tag == ConstBase.TAG.BALL                                                ) ||
            (IS_OBJ_CHECK && _col.tag == ConstBase.TAG.OBJECT                                  ) ||
            (IS_TARGET_CHECK && _col.tag == ConstBase.TAG.TARGET                               ))
        {
            StopiTweenPaths();
        }
    }
    //-----------------------------------------------
    // コリジョンに接触している時
    //-----------------------------------------------
    void OnCollisionEnter(UnityEngine.Collision _col)
    {
        if ( !IS_MOMENT                                                                   ) return;
        if ( IS_LAST_BALL && (SingletonCustom< ChallengeStageManager >.Instance.GetStage().stockNum != 1)     ) return;

        // Same tag checks as the trigger version, read through the collision's gameObject.
        if (( IS_BALL_CHECK   && _col.gameObject.tag == ConstBase.TAG.BALL                                ) ||
            ( IS_OBJ_CHECK    && _col.gameObject.tag == ConstBase.TAG.OBJECT                           ) ||
            ( IS_TARGET_CHECK && _col.gameObject.tag == ConstBase.TAG.TARGET                           ))
        {
            Debug.Log("CollisionEnter = " + _col.gameObject.name);
            StopiTweenPaths();
        }
    }
    //-----------------------------------------------
    // トリガーに接触している時
    //-----------------------------------------------
    void OnTriggerStay(Collider _col)
    {
        if ( IS_MOMENT                                                                                              ) return;
        if ( IS_LAST_BALL && (SingletonCustom< ChallengeStageManager >.Instance.GetStage().stockNum != 1)        ) return;
        // The ball branch asks the player manager whether its ball has stopped, rather than asking
        // the colliding object itself. The object and target branches look up the collider's
        // GameObject and test for null before calling IsStop.
        if ((IS_BALL_CHECK   && _col.tag == ConstBase.TAG.BALL                                 && SingletonCustom< ChallengePlayerManager >.Instance.GetBall().IsStop()) ||
            (IS_OBJ_CHECK    && _col.tag == ConstBase.TAG.OBJECT                               && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ) != null && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ).IsStop()) ||
            (IS_TARGET_CHECK && _col.tag == ConstBase.TAG.TARGET                               && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ) != null && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ).IsStop()))
        {
            StopiTweenPaths();
        }
    }
    //-----------------------------------------------
    // コリジョンに接触している時
    //-----------------------------------------------
    void OnCollisionStay(UnityEngine.Collision _col)
    {
        // Stay callbacks repeat each physics step, so the paths are stopped again on every step
        // the conditions hold.
        if ( IS_MOMENT                                                                        ) return;
        if ( IS_LAST_BALL && (SingletonCustom< ChallengeStageManager >.Instance.GetStage().stockNum != 1)                            ) return;

        if ((IS_BALL_CHECK   && _col.gameObject.tag == ConstBase.TAG.BALL                                 && SingletonCustom< ChallengePlayerManager >.Instance.GetBall().IsStop()) ||
            (IS_OBJ_CHECK    && _col.gameObject.tag == ConstBase.TAG.OBJECT                               && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ) != null && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ).IsStop()) ||
            (IS_TARGET_CHECK && _col.gameObject.tag == ConstBase.TAG.TARGET                               && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ) != null && SingletonCustom< ChallengeStageManager >.Instance.GetObj( _col.gameObject ).IsStop()))
        {
            StopiTweenPaths();
        }
    }

    /// <summary>
    /// iTween.Stop on a GameObject stops the tweens running on it, with one call per listed object.
    /// </summary>
    private void StopiTweenPaths()
    {
        for (int i = 0; i < mStopMovePathObjects.Length; i++)
        {
            iTween.Stop(mStopMovePathObjects[i].gameObject);
        }
    }
}
