/*
 * Sends a pinned object flying when something named "ball" hits it. The collision frees its
 * movement in the XY plane, and 0.02 s later Accel boosts the velocity the physics step gave it
 * and clamps the result.
 */
using UnityEngine;

public class AccessPinObject : MonoBehaviour {

	/// <summary>
	/// リジッドボディ
	/// </summary>
	[SerializeField, Header("リジッドボディ")]
	Rigidbody rigidBody;

	
	void OnCollisionEnter(Collision _col)
	{
		// 指定のボールだった場合はその方向へ飛ばす
		if(_col.gameObject.name == "ball")
		{
			rigidBody.constraints = RigidbodyConstraints.None;
			// Z position and X/Y rotation stay frozen, so the object moves in the screen plane and
			// spins only about Z.
			rigidBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			// Invoke finds Accel by name, so renaming that method stops the boost without any
			// compile error; the delay lets the collision response set a velocity first.
			Invoke("Accel", 0.02f);
		}
	}

	void Accel(){
		// 飛ばす
		rigidBody.velocity *= 20f;
		rigidBody.angularVelocity *= 10f;
		// Example: a velocity of (-80, 70, 0) becomes (-1600, 1400, 0) after the multiply and is
		// clamped to (-1300, 1200, 0).
		if(rigidBody.velocity.x < -1300)
		{
			rigidBody.velocity = new Vector3(-1300, rigidBody.velocity.y, rigidBody.velocity.z);
		}
		if(rigidBody.velocity.y > 1200)
		{
			rigidBody.velocity = new Vector3(rigidBody.velocity.x, 1200, rigidBody.velocity.z);
		}
		if(rigidBody.angularVelocity.z > 1000)
		{
			rigidBody.angularVelocity = new Vector3(0, 0, rigidBody.angularVelocity.z);
		}
	}
}
