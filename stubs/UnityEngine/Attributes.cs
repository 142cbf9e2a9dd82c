// Stand-in for the inspector attributes of UnityEngine that the scripts carry; Unity's
// serialization (Serialization.cs) reads SerializeField and RequireComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property )]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage( AttributeTargets.Field, AllowMultiple = true )]
	public class PropertyAttribute : Attribute { }

	public sealed class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;
		public HeaderAttribute( string header ) { this.header = header; }
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute( float min, float max ) { this.min = min; this.max = max; }
	}

	public sealed class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		public SpaceAttribute() { height = 8; }
		public SpaceAttribute( float height ) { this.height = height; }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent( Type requiredComponent ) { m_Type0 = requiredComponent; }
		public RequireComponent( Type requiredComponent, Type requiredComponent2 ) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute { }
}
