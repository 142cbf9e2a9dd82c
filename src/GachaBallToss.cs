/*
 * Relaunches the ball in a loop. TossStart runs TossLoop, which waits 1.5 s and then repeats a 4 s
 * cycle: hide the trail, wait 0.7 s, call Toss, wait 3.3 s. The loop runs until TossEnd stops it.
 */
using System.Collections;
using UnityEngine;

public class GachaBallToss : MonoBehaviour {
    //--------------------------------------------------------
    // SerializeField
    //--------------------------------------------------------
    [ SerializeField, Header( "ボール" ) ]
    private GachaBall ball;

    [ SerializeField, Header( "リジッドボディ" ) ]
    private Rigidbody rigid;
    public Rigidbody Rigid {
        get{ return rigid; }
        set{ rigid = value; }
    }

    [ SerializeField, Header( "ターゲット" ) ]
    private GameObject Target;

    Coroutine loopCoroutine;
    // Start is called before the first frame update
    void Start(){
        // The ball stays hidden until the first Toss.
        ball.gameObject.SetActive(false);
    }

    public void TossStart(){
        loopCoroutine = StartCoroutine("TossLoop");
    }

    public void TossEnd(){
        StopCoroutine( loopCoroutine );
    }

    void Toss(){
        ball.gameObject.SetActive(true);
        ball.transform.position = this.transform.position;
        // Re-enables the ball's collision and racket handling, which a net or racket hit switches
        // off.
        ball.hitEnable = true;
        Rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
            
        Vector3 force = Target.transform.position-this.transform.position;
        // A velocity change of four times the offset to Target, independent of mass: a target 2
        // units away launches the body at 8 units per second.
        Rigid.AddForce( force*4.0f, ForceMode.VelocityChange );
        ball.SetSmashEffect( false );
        ball.SetTrailEffect( true );
    }

    IEnumerator TossLoop(){
        yield return new WaitForSeconds( 1.5f );
        while( true ){
            ball.SetTrailEffect( false );
            yield return new WaitForSeconds( 0.7f );
            Toss();
            yield return new WaitForSeconds( 3.30f );
        }
    }
}
