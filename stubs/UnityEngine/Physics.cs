// Stand-in for Unity's physics: bodies and colliders hold the values set on them; nothing moves
// a body and no collision message is sent unless the host sends it. Raycast tests the ray
// against the active colliders' boxes and spheres.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float maxAngularVelocity = 7f;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}
		// No simulation: forces, torques and sleep change nothing.
		public void AddForce( Vector3 force, ForceMode mode ) { }
		public void AddForce( float x, float y, float z ) { }
		public void AddTorque( Vector3 torque, ForceMode mode ) { }
		public void AddRelativeTorque( float x, float y, float z, ForceMode mode ) { }
		/// <summary>
		/// The transform moves at once; Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition( Vector3 p ) { transform.position = p; }
		public void Sleep() { }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		private PhysicMaterial m_Material;
		// Unity hands out this collider's own material the first time it is read.
		public PhysicMaterial material
		{
			get { return m_Material ?? ( m_Material = new PhysicMaterial() ); }
			set { m_Material = value; }
		}
		internal virtual bool Hit( Ray ray, float maxDistance, out float distance ) { distance = 0f; return false; }
		public bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance )
		{
			float d = 0f;
			bool hit = enabled && Hit( ray, maxDistance, out d );
			// Only point is filled in; Unity's RaycastHit also carries distance, normal, collider
			// and more.
			hitInfo = hit ? new RaycastHit { point = ray.origin + ray.direction * d } : default( RaycastHit );
			return hit;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override bool Hit( Ray ray, float maxDistance, out float distance )
		{
			// The ray in the box's space against its axis-aligned extents.
			Vector3 o = transform.InverseTransformPoint( ray.origin ) - center;
			Vector3 e = transform.InverseTransformPoint( ray.origin + ray.direction ) - center - o;
			float tMin = 0f, tMax = float.MaxValue;
			for( int i = 0; i < 3; ++i )
			{
				float half = size[i] * 0.5f;
				if( Math.Abs( e[i] ) < 1e-8f )
				{
					if( o[i] < -half || o[i] > half ) { distance = 0f; return false; }
					continue;
				}
				float t1 = ( -half - o[i] ) / e[i], t2 = ( half - o[i] ) / e[i];
				if( t1 > t2 ) { float t = t1; t1 = t2; t2 = t; }
				tMin = Math.Max( tMin, t1 );
				tMax = Math.Min( tMax, t2 );
				if( tMin > tMax ) { distance = 0f; return false; }
			}
			// A ray whose origin lies inside the box hits at distance 0, while Unity's raycasts do
			// not detect a collider that contains the origin.
			distance = tMin;
			return distance <= maxDistance;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override bool Hit( Ray ray, float maxDistance, out float distance )
		{
			Vector3 c = transform.TransformPoint( center );
			float r = radius * Math.Max( Math.Abs( transform.lossyScale.x ), Math.Max( Math.Abs( transform.lossyScale.y ), Math.Abs( transform.lossyScale.z ) ) );
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot( oc, ray.direction ), q = oc.sqrMagnitude - r * r;
			float disc = b * b - q;
			distance = 0f;
			if( disc < 0f ) return false;
			// An origin inside the sphere is clamped to a hit at distance 0, unlike Unity, which
			// ignores colliders that contain the ray's origin.
			distance = Math.Max( 0f, -b - (float)Math.Sqrt( disc ) );
			return distance <= maxDistance;
		}
	}

	public class ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct LayerMask
	{
		// Layer names the host gives; unnamed layers are not found.
		internal static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>();
		public static int NameToLayer( string layerName )
		{
			int layer;
			return s_Layers.TryGetValue( layerName, out layer ) ? layer : -1;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3( 0, -9.81f, 0 );

		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask )
		{
			hitInfo = default( RaycastHit );
			float best = float.MaxValue;
			foreach( Object o in Engine.FindAll( typeof( Collider ) ) )
			{
				Collider c = (Collider)o;
				float d;
				if( !c.enabled || ( layerMask & ( 1 << c.gameObject.layer ) ) == 0 ) continue;
				if( c.Hit( ray, maxDistance, out d ) && d < best )
				{
					best = d;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * d };
				}
			}
			return best < float.MaxValue;
		}
	}
}
