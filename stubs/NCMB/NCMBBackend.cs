// Stand-in for the NCMB backend itself (the server the SDK talks to), kept in memory: rows by class
// with their fields, users with their passwords, queries, and the request queue that answers each
// call on the next frame, as the SDK's callbacks come later. Reset with the engine (Host.Reset).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NCMB.Internal
{
	// One stored object; its own columns (objectId, createDate, updateDate) are kept beside the fields
	internal sealed class NCMBRow
	{
		public string className;
		public string objectId;
		public DateTime createDate;
		public DateTime updateDate;
		public long seq;
		public string password;
		public Dictionary<string, object> fields = new Dictionary<string, object>();

		// A field by name, the row's own columns included; the password is never readable
		public bool TryGet( string key, out object value )
		{
			switch( key )
			{
			case "objectId": value = objectId; return true;
			case "createDate": value = createDate; return true;
			case "updateDate": value = updateDate; return true;
			case "password": value = null; return false;
			}
			return fields.TryGetValue( key, out value );
		}
	}

	// key $ne value: a matching row's key holds something else (or nothing)
	internal sealed class NCMBCondition
	{
		public string key;
		public object value;
	}

	internal sealed class NCMBOrder
	{
		public string key;
		public bool descending;
	}

	internal static class NCMBBackend
	{
		internal const string USER_CLASS = "user";
		internal const int DEFAULT_LIMIT = 100;
		internal const int MAX_LIMIT = 1000;
		private const string ID_CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		private struct Request
		{
			public int frame;
			public Action run;
		}

		private static Dictionary<string, List<NCMBRow>> s_Classes = new Dictionary<string, List<NCMBRow>>();
		private static HashSet<string> s_Ids = new HashSet<string>();
		private static List<Request> s_Queue = new List<Request>();
		private static readonly Action s_Pump = Pump;
		private static System.Random s_IdRandom;
		private static long s_Seq;
		private static DateTime? s_Clock;

		internal static bool Online;
		internal static NCMBUser CurrentUser;

		static NCMBBackend()
		{
			Engine.ResetHooks.Add( Reset );
			Reset();
		}

		internal static void Reset()
		{
			s_Classes.Clear();
			s_Ids.Clear();
			s_Queue.Clear();
			// The id generator is seeded with the same value on every reset, so the same inserts
			// give the same objectIds run after run; the NCMB server hands out its own ids, which
			// a client cannot predict.
			s_IdRandom = new System.Random( 1 );
			s_Seq = 0;
			s_Clock = null;
			Online = true;
			CurrentUser = null;
		}

		// The server's clock in UTC: the host's fixed time, else the machine's
		internal static DateTime? Clock
		{
			get { return s_Clock; }
			set { s_Clock = value.HasValue ? ToUtc( value.Value ) : (DateTime?)null; }
		}
		internal static DateTime Now { get { return s_Clock ?? DateTime.UtcNow; } }

		//------------------------------------------------------------------
		// Requests: answered on a later frame than the one they were sent in
		//------------------------------------------------------------------
		internal static void Send( Action run )
		{
			s_Queue.Add( new Request { frame = Time.frameCount, run = run } );
			if( !Engine.FrameHooks.Contains( s_Pump ) ) Engine.FrameHooks.Add( s_Pump );
		}

		internal static int Pending { get { return s_Queue.Count; } }

		private static void Pump()
		{
			int frame = Time.frameCount;
			List<Request> due = s_Queue.FindAll( r => r.frame < frame );
			if( due.Count == 0 ) return;
			s_Queue.RemoveAll( r => r.frame < frame );
			foreach( Request r in due )
			{
				try { r.run(); }
				catch( Exception e ) { Debug.LogException( e ); }
			}
		}

		// Every request begins here: no answer comes while the host keeps the backend unreachable
		internal static void CheckOnline()
		{
			if( !Online ) throw new NCMBException( "408", "Request timeout: the mobile backend could not be reached." );
		}

		//------------------------------------------------------------------
		// Objects
		//------------------------------------------------------------------
		private static List<NCMBRow> Rows( string className )
		{
			List<NCMBRow> rows;
			if( !s_Classes.TryGetValue( className, out rows ) )
			{
				rows = new List<NCMBRow>();
				s_Classes[className] = rows;
			}
			return rows;
		}

		private static string NewId()
		{
			while( true )
			{
				char[] id = new char[16];
				for( int i = 0; i < id.Length; ++i ) id[i] = ID_CHARS[s_IdRandom.Next( ID_CHARS.Length )];
				string s = new string( id );
				if( s_Ids.Add( s ) ) return s;
			}
		}

		private static NCMBRow Find( string className, string objectId )
		{
			if( objectId == null ) return null;
			foreach( NCMBRow row in Rows( className ) ) if( row.objectId == objectId ) return row;
			return null;
		}

		private static NCMBRow FindUserByName( string userName )
		{
			foreach( NCMBRow row in Rows( USER_CLASS ) )
			{
				object v;
				if( row.fields.TryGetValue( "userName", out v ) && v as string == userName ) return row;
			}
			return null;
		}

		// A new row; a user needs a unique userName and a password
		internal static NCMBRow Insert( string className, IDictionary<string, object> fields, string password )
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach( KeyValuePair<string, object> kv in fields ) values[kv.Key] = Normalize( kv.Value );
			if( className == USER_CLASS )
			{
				values.Remove( "password" );
				object name;
				values.TryGetValue( "userName", out name );
				if( string.IsNullOrEmpty( name as string ) ) throw new NCMBException( NCMBException.REQUIRED, "userName is empty." );
				if( string.IsNullOrEmpty( password ) ) throw new NCMBException( NCMBException.REQUIRED, "password is empty." );
				if( FindUserByName( (string)name ) != null ) throw new NCMBException( NCMBException.DUPPLICATION_ERROR, "userName is duplication." );
			}
			NCMBRow row = new NCMBRow();
			row.className = className;
			row.objectId = NewId();
			row.createDate = row.updateDate = Now;
			row.seq = ++s_Seq;
			row.password = className == USER_CLASS ? password : null;
			row.fields = values;
			Rows( className ).Add( row );
			return row;
		}

		// Sets the fields, adds the increments to what the row holds now, and changes a user's password
		internal static NCMBRow Update( string className, string objectId, IDictionary<string, object> sets, IDictionary<string, object> increments, string password )
		{
			NCMBRow row = Find( className, objectId );
			if( row == null ) throw new NCMBException( NCMBException.DATA_NOT_FOUND, "No data available." );
			if( className == USER_CLASS && sets.ContainsKey( "userName" ) )
			{
				string name = sets["userName"] as string;
				if( string.IsNullOrEmpty( name ) ) throw new NCMBException( NCMBException.REQUIRED, "userName is empty." );
				NCMBRow other = FindUserByName( name );
				if( other != null && other != row ) throw new NCMBException( NCMBException.DUPPLICATION_ERROR, "userName is duplication." );
			}
			if( increments != null )
			{
				foreach( KeyValuePair<string, object> kv in increments )
				{
					object cur;
					row.fields.TryGetValue( kv.Key, out cur );
					if( cur != null && !IsNumber( cur ) ) throw new NCMBException( NCMBException.INVALID_TYPE, kv.Key + " is invalid." );
				}
			}
			foreach( KeyValuePair<string, object> kv in sets )
			{
				if( kv.Key == "password" ) continue;
				row.fields[kv.Key] = Normalize( kv.Value );
			}
			if( increments != null )
			{
				foreach( KeyValuePair<string, object> kv in increments )
				{
					object cur;
					row.fields.TryGetValue( kv.Key, out cur );
					row.fields[kv.Key] = AddNumbers( cur ?? 0L, Normalize( kv.Value ) );
				}
			}
			if( className == USER_CLASS && !string.IsNullOrEmpty( password ) ) row.password = password;
			row.updateDate = Now;
			if( row.updateDate < row.createDate ) row.updateDate = row.createDate;
			return row;
		}

		internal static NCMBRow Get( string className, string objectId )
		{
			NCMBRow row = Find( className, objectId );
			if( row == null ) throw new NCMBException( NCMBException.DATA_NOT_FOUND, "No data available." );
			return row;
		}

		internal static NCMBRow LogIn( string userName, string password )
		{
			NCMBRow row = userName == null ? null : FindUserByName( userName );
			if( row == null || string.IsNullOrEmpty( password ) || row.password != password )
			{
				throw new NCMBException( NCMBException.INCORRECT_PASSWORD, "Authentication error with ID/PASS incorrect." );
			}
			return row;
		}

		internal static List<NCMBRow> AllRows( string className )
		{
			List<NCMBRow> list = new List<NCMBRow>( Rows( className ) );
			list.Sort( ( a, b ) => a.seq.CompareTo( b.seq ) );
			return list;
		}

		//------------------------------------------------------------------
		// Queries
		//------------------------------------------------------------------
		// Matching rows in order (createDate descending when no order is given), then skip and limit
		internal static List<NCMBRow> Query( string className, List<NCMBCondition> where, List<NCMBOrder> order, int skip, int limit )
		{
			List<NCMBRow> list = Matching( className, where );
			if( order == null || order.Count == 0 )
			{
				list.Sort( ( a, b ) =>
				{
					int c = b.createDate.CompareTo( a.createDate );
					return c != 0 ? c : b.seq.CompareTo( a.seq );
				} );
			}
			else
			{
				list.Sort( ( a, b ) =>
				{
					foreach( NCMBOrder o in order )
					{
						object va, vb;
						if( !a.TryGet( o.key, out va ) ) va = null;
						if( !b.TryGet( o.key, out vb ) ) vb = null;
						int c = OrderCompare( va, vb );
						if( c != 0 ) return o.descending ? -c : c;
					}
					return a.seq.CompareTo( b.seq );
				} );
			}
			List<NCMBRow> result = new List<NCMBRow>();
			for( int i = Math.Max( skip, 0 ); i < list.Count && result.Count < limit; ++i ) result.Add( list[i] );
			return result;
		}

		internal static int Count( string className, List<NCMBCondition> where )
		{
			return Matching( className, where ).Count;
		}

		private static List<NCMBRow> Matching( string className, List<NCMBCondition> where )
		{
			List<NCMBRow> list = new List<NCMBRow>();
			foreach( NCMBRow row in Rows( className ) )
			{
				bool ok = true;
				foreach( NCMBCondition c in where )
				{
					if( !Matches( row, c ) ) { ok = false; break; }
				}
				if( ok ) list.Add( row );
			}
			return list;
		}

		private static bool Matches( NCMBRow row, NCMBCondition c )
		{
			object v;
			bool has = row.TryGet( c.key, out v ) && v != null;
			// Only $ne is modelled here, with a null value meaning that the key holds a non-null
			// value; NCMB queries also offer equality, $lt, $gt, $in and other operators, which
			// have no form in this stub.
			return c.value == null ? has : !has || !ValueEquals( v, c.value );
		}

		//------------------------------------------------------------------
		// Values: what the backend keeps is JSON-like: long, double, string, bool, DateTime (UTC), null
		//------------------------------------------------------------------
		internal static bool IsNumber( object v )
		{
			return v is long || v is double || v is int || v is short || v is byte || v is sbyte || v is ushort
				|| v is uint || v is ulong || v is float || v is decimal;
		}

		private static bool IsIntegral( object v )
		{
			return v is long || v is int || v is short || v is byte || v is sbyte || v is ushort || v is uint;
		}

		internal static DateTime ToUtc( DateTime d )
		{
			return d.Kind == DateTimeKind.Utc ? d : d.ToUniversalTime();
		}

		// The stored form of a value the SDK would send; other types are refused as the SDK does
		internal static object Normalize( object value )
		{
			if( value == null ) return null;
			if( value is string || value is bool ) return value;
			if( value is char ) return value.ToString();
			if( value is DateTime ) return ToUtc( (DateTime)value );
			if( value is Enum ) return Convert.ToInt64( value, CultureInfo.InvariantCulture );
			if( IsIntegral( value ) ) return Convert.ToInt64( value, CultureInfo.InvariantCulture );
			if( value is ulong )
			{
				ulong u = (ulong)value;
				return u <= long.MaxValue ? (object)(long)u : (object)(double)u;
			}
			if( value is float ) return double.Parse( ((float)value).ToString( "R", CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
			if( value is double || value is decimal ) return Convert.ToDouble( value, CultureInfo.InvariantCulture );
			throw new NCMBException( new ArgumentException( "Invalid type for value: " + value.GetType() ) );
		}

		// A copy of a row's fields, so that the caller's changes stay out of the backend
		internal static Dictionary<string, object> CopyFields( NCMBRow row )
		{
			return new Dictionary<string, object>( row.fields );
		}

		// Sum of two numbers: long when both are whole, else double
		internal static object AddNumbers( object a, object b )
		{
			if( IsIntegral( a ) && IsIntegral( b ) ) return Convert.ToInt64( a ) + Convert.ToInt64( b );
			return Convert.ToDouble( a, CultureInfo.InvariantCulture ) + Convert.ToDouble( b, CultureInfo.InvariantCulture );
		}

		// Sort order across types: null, numbers, strings, bools, dates
		private static int TypeRank( object v )
		{
			if( v == null ) return 0;
			if( IsNumber( v ) ) return 1;
			if( v is string ) return 2;
			if( v is bool ) return 3;
			if( v is DateTime ) return 4;
			return 5;
		}

		internal static int OrderCompare( object a, object b )
		{
			int ra = TypeRank( a ), rb = TypeRank( b );
			if( ra != rb ) return ra.CompareTo( rb );
			switch( ra )
			{
			case 1:
				if( IsIntegral( a ) && IsIntegral( b ) ) return Convert.ToInt64( a ).CompareTo( Convert.ToInt64( b ) );
				return Convert.ToDouble( a, CultureInfo.InvariantCulture ).CompareTo( Convert.ToDouble( b, CultureInfo.InvariantCulture ) );
			case 2: return string.CompareOrdinal( (string)a, (string)b );
			case 3: return ((bool)a).CompareTo( (bool)b );
			case 4: return ToUtc( (DateTime)a ).CompareTo( ToUtc( (DateTime)b ) );
			}
			return 0;
		}

		internal static bool ValueEquals( object a, object b )
		{
			if( a == null || b == null ) return a == null && b == null;
			if( TypeRank( a ) != TypeRank( b ) ) return false;
			return OrderCompare( a, b ) == 0;
		}
	}
}
