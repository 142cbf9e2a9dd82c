// Stand-in for TextMeshPro (namespace TMPro): the 3D text component holds its text and draws
// nothing. It is a renderer-backed object, so it brings a MeshRenderer as the real one does.
using UnityEngine;

namespace TMPro
{
	[RequireComponent( typeof( MeshRenderer ) )]
	public class TextMeshPro : MonoBehaviour
	{
		[SerializeField] private string m_text = "";

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}
	}
}
