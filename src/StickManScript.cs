/*
 * Makes a stick figure squat and then jump up and along +x once the game is running. It squats and
 * jumps again, with a smaller impulse, each time it touches an object-tagged collider.
 */
using UnityEngine;

public class StickManScript : MonoBehaviourExtension
{
    [SerializeField, Header("アニメーター")] private Animator animator;
    [SerializeField, Header("物理")] private Rigidbody rigid;

    private const string GO_SQUAT = "go_squat";
    private const string GO_JUMP = "go_jump";

    private bool isStartJump = false;
    private bool isSecondJump = false;

    private const float JUMP_POWER_FIRST = 2.9f;
    private const float JUMP_POWER_SECOND = 2.6f;

    void Update()
    {
        if (Scene_Challenge.IsDuringGame(true) && !isStartJump)
        {
            isStartJump = true;
            JumpStart();
        }
    }

    private void OnCollisionEnter( UnityEngine.Collision _col )
    {
        if (!isStartJump) return;

        if (_col.gameObject.tag == ConstBase.TAG.OBJECT)
        {
            rigid.velocity = Vector3.zero;
            NextJump();
        }
    }

    private void JumpStart()
    {
        animator.SetTrigger(GO_SQUAT);
        // Jump runs 2 seconds after the squat trigger, scheduled through WaitAfterExec.
        WaitAfterExec(2.0f, () => Jump() );
    }
    private void Jump()
    {
        // 初速度を0にしてジャンプ
        rigid.velocity = Vector3.zero;

        if (isSecondJump)
        {
            // up minus left is (1, 1, 0), so the second impulse is (2.6, 2.6, 0) and the first is
            // (2.9, 2.9, 0); velocity is zeroed first so the impulse alone sets the launch.
            rigid.AddForce((Vector3.up - Vector3.left) * JUMP_POWER_SECOND, ForceMode.Impulse);
        }
        else
        {
            rigid.AddForce((Vector3.up - Vector3.left) * JUMP_POWER_FIRST, ForceMode.Impulse);
        }
        animator.SetTrigger(GO_JUMP);
    }

    private void NextJump() 
    {
        isSecondJump = true;
        JumpStart();
    }
}
