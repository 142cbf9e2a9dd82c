// Stand-in for Unity's rendering, audio, particles and animation components and assets: they
// hold the values set on them and draw, play or simulate nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D( int width, int height ) { }
		// Nothing is rendered here, so reading the screen leaves the texture blank.
		public void ReadPixels( Rect source, int destX, int destY ) { }
		public void Apply() { }
	}
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		private Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Color color { get { return GetColor( "_Color" ); } set { SetColor( "_Color", value ); } }
		public Texture mainTexture { get { return Get<Texture>( "_MainTex" ); } set { m_Props["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset( "_MainTex" ); } set { SetTextureOffset( "_MainTex", value ); } }
		public void SetColor( string prop, Color c ) { m_Props[prop] = c; }
		private Color GetColor( string prop ) { object v; return m_Props.TryGetValue( prop, out v ) ? (Color)v : Color.white; }
		public void SetFloat( string prop, float f ) { m_Props[prop] = f; }
		public void SetTextureOffset( string prop, Vector2 o ) { m_Props[prop + "_ST"] = o; }
		private Vector2 GetTextureOffset( string prop ) { object v; return m_Props.TryGetValue( prop + "_ST", out v ) ? (Vector2)v : Vector2.zero; }
		private T Get<T>( string prop ) where T : class { object v; return m_Props.TryGetValue( prop, out v ) ? v as T : null; }
	}

	public class Renderer : Component
	{
		private Material m_Material;
		private Material[] m_Materials;
		public bool enabled = true;
		// Unity hands out this renderer's own copy of its material the first time it is read.
		public Material material
		{
			get
			{
				if( m_Material == null ) m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}
		public Material[] materials
		{
			get { return m_Materials ?? ( m_Materials = new Material[] { material } ); }
			set { m_Materials = value; }
		}
		/// <summary>
		/// Bounds here are a box at the position, sized by the lossy scale, as if every mesh were
		/// an unrotated unit cube; Unity uses the world-space box of the actual mesh or sprite.
		/// </summary>
		public Bounds bounds { get { return new Bounds( transform.position, transform.lossyScale ); } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class TrailRenderer : Renderer { public float time = 5f, startWidth = 1f, endWidth = 1f; }
	public class MeshFilter : Component { public Mesh mesh; }

	[RequireComponent( typeof( MeshRenderer ) )]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = Color.black;
		public float orthographicSize = 5f;
		// Orthographic projection of the camera's view onto the screen.
		public Vector3 WorldToScreenPoint( Vector3 p )
		{
			Vector3 local = Quaternion.Inverse( transform.rotation ) * ( p - transform.position );
			// Every camera projects orthographically over the whole fixed screen here, so the
			// camera's own position maps to (320, 568); Unity projects in perspective unless the
			// camera is set orthographic.
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3( ( local.x / w * 0.5f + 0.5f ) * Screen.width, ( local.y / h * 0.5f + 0.5f ) * Screen.height, local.z );
		}
		public Vector3 ScreenToWorldPoint( Vector3 s )
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3( ( s.x / Screen.width - 0.5f ) * 2f * w, ( s.y / Screen.height - 0.5f ) * 2f * h, s.z );
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay( Vector3 s ) { return new Ray( ScreenToWorldPoint( s ), transform.forward ); }
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// A null camera throws here; Unity instead returns a ray from the screen point along world
		/// forward.
		/// </summary>
		public static Ray ScreenPointToRay( Camera cam, Vector2 screenPos ) { return cam.ScreenPointToRay( screenPos ); }
	}

	public static class Graphics
	{
		public static void Blit( Texture source, RenderTexture dest, Material mat ) { }
		public static void DrawMesh( Mesh mesh, Matrix4x4 matrix, Material material, int layer ) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawSphere( Vector3 center, float radius ) { }
		public static void DrawWireSphere( Vector3 center, float radius ) { }
		public static void DrawCube( Vector3 center, Vector3 size ) { }
		public static void DrawWireCube( Vector3 center, Vector3 size ) { }
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxGradient
		{
			public Color color;
			public static implicit operator MinMaxGradient( Color c ) { return new MinMaxGradient { color = c }; }
		}
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public MinMaxGradient startColor
			{
				get { return m_System.m_StartColor; }
				set { m_System.m_StartColor = value; }
			}
		}
		internal MinMaxGradient m_StartColor;
		private bool m_Playing;
		internal float m_Duration = 1f;
		internal float m_StartSize = 1f;
		public MainModule main { get { return new MainModule { m_System = this }; } }
		[Obsolete] public float duration { get { return m_Duration; } }
		[Obsolete] public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void Clear() { }
		public void Simulate( float t ) { }
	}

	public class Animator : Behaviour
	{
		// Nothing animates: playing a state or setting a trigger changes nothing.
		public void Play( string stateName ) { }
		public void SetTrigger( string name ) { }
	}
	public class Animation : Behaviour { }

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		// Linear between keys (Unity eases with tangents; no key means 0).
		public float Evaluate( float t )
		{
			if( keys.Length == 0 ) return 0f;
			if( t <= keys[0].time ) return keys[0].value;
			for( int i = 1; i < keys.Length; ++i )
			{
				if( t <= keys[i].time )
				{
					float u = Mathf.InverseLerp( keys[i - 1].time, keys[i].time, t );
					return Mathf.Lerp( keys[i - 1].value, keys[i].value, u );
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
	[Serializable]
	public struct Keyframe
	{
		public float time, value;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float time;
		private bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		/// <summary>
		/// isPlaying turns true only with a clip and then stays true until Stop, looping or not,
		/// while time stays 0; Unity stops a non-looping source at the clip's end.
		/// </summary>
		public void Play() { m_Playing = clip != null; time = 0f; }
		public void Stop() { m_Playing = false; }
	}
}
