// Stand-in for the NCMB Unity SDK's NCMB.Internal.NCMBUtility: the date text the backend keeps
// under "iso" (ISO-8601 in UTC with milliseconds, e.g. 2013-09-06T01:51:03.606Z).
using System;
using System.Globalization;

namespace NCMB.Internal
{
	public static class NCMBUtility
	{
		public const string DATE_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

		// Local and unspecified dates are taken as local time and turned to UTC.
		public static string encodeDate( DateTime dateObject )
		{
			DateTime utc = dateObject.Kind == DateTimeKind.Utc ? dateObject : dateObject.ToUniversalTime();
			return utc.ToString( DATE_FORMAT, CultureInfo.InvariantCulture );
		}
	}
}
