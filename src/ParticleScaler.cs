/*
 * Multiplies the current start size, so calls compound: scaling by 2 twice gives four times the
 * original.
 */
using UnityEngine;

/// <summary>
/// パーティクルの大きさを倍率で変える
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleScaler : MonoBehaviour
{
	public void SetStartSize( float _scale )
	{
		ParticleSystem particle = GetComponent<ParticleSystem>();
		particle.startSize = particle.startSize * _scale;
	}
}
