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

	/// <summary>
	/// Header, Range and Space drop their arguments here, unlike Unity's, which keep them in
	/// fields.
	/// </summary>
	public sealed class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute( string header ) { }
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute( float min, float max ) { }
	}

	public sealed class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute( float height ) { }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent( Type requiredComponent ) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute { }
}
