// The host's side of the NCMB stand-in: take the backend off line, fix its clock, add users and set
// their fields directly (no frame, no callback), and read what a class holds. The game never calls it.
using System;
using System.Collections.Generic;
using NCMB;
using NCMB.Internal;

namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		// false: the backend cannot be reached and every NCMB request fails (ErrorCode "408")
		public static bool NcmbOnline
		{
			get { return NCMBBackend.Online; }
			set { NCMBBackend.Online = value; }
		}

		// The backend's time for createDate and updateDate, kept in UTC; null: the machine's clock
		public static DateTime? NcmbClock
		{
			get { return NCMBBackend.Clock; }
			set { NCMBBackend.Clock = value; }
		}

		// Requests sent and not yet answered
		public static int NcmbPending { get { return NCMBBackend.Pending; } }

		// A user as another device would sign it up; returns its objectId. A taken name throws
		// NCMBException E409001.
		public static string NcmbSignUp( string userName, string password, IDictionary<string, object> fields = null )
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if( fields != null ) foreach( KeyValuePair<string, object> kv in fields ) values[kv.Key] = kv.Value;
			values["userName"] = userName;
			return NCMBBackend.Insert( NCMBBackend.USER_CLASS, values, password ).objectId;
		}

		// Sets fields of a stored row (a user's too)
		public static void NcmbUpdate( string className, string objectId, IDictionary<string, object> fields )
		{
			NCMBBackend.Update( className, objectId, fields, null, null );
		}

		// The class's rows in the order they were added, copied: objectId, createDate, updateDate and
		// the fields as the backend keeps them (long, double, string, bool, DateTime); a user's
		// password is left out
		public static List<Dictionary<string, object>> NcmbRows( string className )
		{
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			foreach( NCMBRow row in NCMBBackend.AllRows( className ) )
			{
				Dictionary<string, object> d = NCMBBackend.CopyFields( row );
				d["objectId"] = row.objectId;
				d["createDate"] = row.createDate;
				d["updateDate"] = row.updateDate;
				list.Add( d );
			}
			return list;
		}

		// Forgets the logged-in user, as a fresh install would; the backend keeps its rows
		public static void NcmbLogOut() { NCMBBackend.CurrentUser = null; }
	}
}
