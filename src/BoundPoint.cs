/*
 * Flashes an object: SetWave restores its starting scale and opaque white color, then fades it
 * toward transparent over 0.5 seconds using iTween.
 */
using UnityEngine;

public class BoundPoint : MonoBehaviourExtension 
{
	Vector3 defScale;
	Material mat;

	public void SetWave()
	{
		// Stops any running tween so an earlier fade cannot keep acting after the restart.
		iTween.Stop(this.gameObject);
		
		transform.localScale = this.defScale;
		this.mat.SetColor( "_Color", new Color( 1, 1, 1, 1 ) );
		
		iTween.ColorTo
		(
			this.gameObject, new Color( 1, 1, 1, 0 ), 0.5f
		);
	}

	void Start () 
	{
		defScale = transform.localScale;
		// SetWave needs these values, so it must not be called before Start has run.
		mat = this.GetComponent<MeshRenderer>().material;
	}
}
