/*
 * Sets the MeshRenderer material from colorMaterial, using index 0 when the index passes the end.
 */
using UnityEngine;

public class RacketScript : MonoBehaviour
{
	[SerializeField]
	private Material[] colorMaterial;

	public void ChangeColor(int _color)
	{
		if (_color > this.colorMaterial.Length - 1)
		{
			_color = 0;
		}
		this.GetComponent<MeshRenderer>().material = this.colorMaterial[_color];
		return;
	}
}
