// Stand-in for the NCMB Unity SDK's NCMBClassNameAttribute: names the backend class that an SDK
// type maps to ([NCMBClassName("facebookParameters")] in src/NCMB/NCMBFacebookParameters.cs).
using System;

namespace NCMB
{
	[AttributeUsage( AttributeTargets.Class, Inherited = false )]
	public sealed class NCMBClassNameAttribute : Attribute
	{
		public NCMBClassNameAttribute( string className ) { }
	}
}
