// Stand-in for the NCMB Unity SDK's NCMBObject: a row of a backend class, its fields by key, saved
// and fetched through the in-memory backend (NCMBBackend). Save sends only what changed since the
// last save or fetch (Increment is added on the backend to what the row holds then). Values come
// back from the backend as the SDK's JSON gives them: whole numbers as long, others as double,
// dates as DateTime in UTC.
using System;
using System.Collections.Generic;
using NCMB.Internal;

namespace NCMB
{
	public class NCMBObject
	{
		internal Dictionary<string, object> m_Fields = new Dictionary<string, object>();
		private HashSet<string> m_Dirty = new HashSet<string>();
		private Dictionary<string, object> m_Increments = new Dictionary<string, object>();

		public NCMBObject( string className )
		{
			if( string.IsNullOrEmpty( className ) || className[0] == '_' )
			{
				throw new NCMBException( new ArgumentException( "You must specify a class name that does not start with '_'." ) );
			}
			ClassName = className;
		}

		public string ClassName { get; private set; }
		public string ObjectId { get; set; }
		public DateTime? UpdateDate { get; internal set; }

		// A missing key throws, as in the SDK: ask ContainsKey first
		public object this[string key]
		{
			get
			{
				object value;
				if( key == null || !m_Fields.TryGetValue( key, out value ) )
				{
					throw new NCMBException( new KeyNotFoundException( "The key '" + key + "' is not on this object." ) );
				}
				return value;
			}
			set
			{
				CheckKey( key );
				NCMBBackend.Normalize( value );
				m_Fields[key] = value;
				m_Dirty.Add( key );
				m_Increments.Remove( key );
			}
		}

		public bool ContainsKey( string key ) { return key != null && m_Fields.ContainsKey( key ); }

		public void Increment( string key )
		{
			object amount = 1L;
			CheckKey( key );
			object cur;
			m_Fields.TryGetValue( key, out cur );
			if( cur != null && !NCMBBackend.IsNumber( cur ) ) throw new NCMBException( new InvalidOperationException( "The field '" + key + "' is not a number." ) );
			m_Fields[key] = NCMBBackend.AddNumbers( cur ?? 0L, amount );
			if( m_Dirty.Contains( key ) ) return;	// a pending set already carries the new value
			object pending;
			m_Increments[key] = m_Increments.TryGetValue( key, out pending ) ? NCMBBackend.AddNumbers( pending, amount ) : amount;
		}

		private void CheckKey( string key )
		{
			if( string.IsNullOrEmpty( key ) ) throw new NCMBException( new ArgumentException( "The key must not be empty." ) );
			if( key == "objectId" || key == "createDate" || key == "updateDate" || key == "acl"
				|| (key == "password" && ClassName == NCMBBackend.USER_CLASS) )
			{
				throw new NCMBException( new ArgumentException( "The key '" + key + "' cannot be set as a field." ) );
			}
		}

		//==================================================================
		// Save and fetch
		//==================================================================
		// An object that is not stored yet (a user: signs up) is added
		public void SaveAsync( NCMBCallback callback ) { Save( ObjectId == null, callback ); }

		public void FetchAsync( NCMBCallback callback )
		{
			string id = ObjectId;
			NCMBBackend.Send( () =>
			{
				NCMBException error = null;
				try
				{
					NCMBBackend.CheckOnline();
					if( id == null ) throw new NCMBException( NCMBException.REQUIRED, "objectId is empty." );
					SetFromServer( NCMBBackend.Get( ClassName, id ) );
				}
				catch( NCMBException e ) { error = e; }
				if( callback != null ) callback( error );
			} );
		}

		// A new object sends all its fields; a stored one what changed. The pending changes go with
		// the request and come back to the object if it fails.
		internal void Save( bool isNew, NCMBCallback callback )
		{
			Dictionary<string, object> sets = new Dictionary<string, object>();
			Dictionary<string, object> increments = new Dictionary<string, object>();
			NCMBException error = null;
			try
			{
				foreach( KeyValuePair<string, object> kv in m_Fields )
				{
					if( isNew || m_Dirty.Contains( kv.Key ) ) sets[kv.Key] = NCMBBackend.Normalize( kv.Value );
				}
				if( !isNew ) foreach( KeyValuePair<string, object> kv in m_Increments ) increments[kv.Key] = kv.Value;
			}
			catch( NCMBException e ) { error = e; }
			if( error != null )
			{
				NCMBBackend.Send( () => { if( callback != null ) callback( error ); } );
				return;
			}
			m_Dirty.Clear();
			m_Increments.Clear();
			string id = ObjectId;
			string password = TakePassword();
			NCMBBackend.Send( () =>
			{
				NCMBException failure = null;
				try
				{
					NCMBBackend.CheckOnline();
					NCMBRow row = isNew ? NCMBBackend.Insert( ClassName, sets, password ) : NCMBBackend.Update( ClassName, id, sets, increments, password );
					ObjectId = row.objectId;
					UpdateDate = row.updateDate;
					// The backend's sum, unless the key was changed again meanwhile
					foreach( string key in increments.Keys )
					{
						object v;
						if( !m_Dirty.Contains( key ) && !m_Increments.ContainsKey( key ) && row.fields.TryGetValue( key, out v ) ) m_Fields[key] = v;
					}
					OnSaved( isNew );
				}
				catch( NCMBException e )
				{
					failure = e;
					Restore( sets, increments, password );
				}
				if( callback != null ) callback( failure );
			} );
		}

		private void Restore( Dictionary<string, object> sets, Dictionary<string, object> increments, string password )
		{
			foreach( string key in sets.Keys )
			{
				if( !m_Fields.ContainsKey( key ) ) continue;
				m_Increments.Remove( key );
				m_Dirty.Add( key );
			}
			foreach( KeyValuePair<string, object> kv in increments )
			{
				if( m_Dirty.Contains( kv.Key ) ) continue;
				object pending;
				m_Increments[kv.Key] = m_Increments.TryGetValue( kv.Key, out pending ) ? NCMBBackend.AddNumbers( pending, kv.Value ) : kv.Value;
			}
			RestorePassword( password );
		}

		// The backend's copy replaces what the object holds
		internal void SetFromServer( NCMBRow row )
		{
			ObjectId = row.objectId;
			UpdateDate = row.updateDate;
			m_Fields = NCMBBackend.CopyFields( row );
			m_Dirty.Clear();
			m_Increments.Clear();
		}

		// The user's password travels beside the fields
		internal virtual string TakePassword() { return null; }
		internal virtual void RestorePassword( string password ) { }
		internal virtual void OnSaved( bool isNew ) { }

		internal static NCMBObject FromServer( NCMBRow row )
		{
			NCMBObject obj = row.className == NCMBBackend.USER_CLASS ? new NCMBUser() : new NCMBObject( row.className );
			obj.SetFromServer( row );
			return obj;
		}
	}
}
