// Stand-in for 2D Toolkit (tk2d, global namespace): sprites, sliced sprites and text meshes hold
// what is set on them (colour, scale, sprite name, dimensions, text) and draw nothing.
// tk2dLocalizer is the maker's own localisation helper; only its debug flag is read.
using UnityEngine;

// A sprite collection asset (no art here: only a field type).
public class tk2dSpriteCollectionData : Object
{
}

// The sprite shown: its name, and its size in world units (no art here: 1 x 1).
public class tk2dSpriteDefinition
{
	public string name = "";
	public Vector3 boundsSize = Vector3.one;
}

// Drawn by a MeshRenderer, which a sprite brings with it.
[RequireComponent( typeof( MeshRenderer ) )]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] private Color m_Color = Color.white;
	[SerializeField] private Vector3 m_Scale = Vector3.one;
	// The sprite shown (art is not here): only its name is known.
	[SerializeField] private string m_SpriteName = "";

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}
	public Vector3 scale
	{
		get { return m_Scale; }
		set { m_Scale = value; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = m_SpriteName ?? "" }; }
	}

	// Shows the sprite of that name.
	public bool SetSprite( string spriteName )
	{
		m_SpriteName = spriteName ?? "";
		return true;
	}

	// Rebuilds the mesh: nothing is drawn here.
	public void Build() { }

	// Local bounds: the sprite's size times scale, centred on the object.
	public Bounds GetBounds()
	{
		return new Bounds( Vector3.zero, Vector3.Scale( CurrentSprite.boundsSize, Abs( m_Scale ) ) );
	}

	private static Vector3 Abs( Vector3 v )
	{
		return new Vector3( Mathf.Abs( v.x ), Mathf.Abs( v.y ), Mathf.Abs( v.z ) );
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

// A nine-sliced sprite stretched to its dimensions (in pixels).
public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] private Vector2 m_Dimensions = new Vector2( 50, 50 );

	public Vector2 dimensions
	{
		get { return m_Dimensions; }
		set { m_Dimensions = value; }
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string m_Text = "";
	[SerializeField] private Color m_Color = Color.white;
	[SerializeField] private Vector3 m_Scale = Vector3.one;

	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? ""; }
	}
	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}
	public Vector3 scale
	{
		get { return m_Scale; }
		set { m_Scale = value; }
	}

	// Applies the changes to the mesh: nothing is drawn here.
	public void Commit() { }
}

public static class tk2dLocalizer
{
	public static bool isDebug = false;
}
