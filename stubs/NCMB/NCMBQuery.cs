// Stand-in for the NCMB Unity SDK's NCMBQuery<T>: not-equal conditions on one backend class, a
// descending order, Skip and Limit, answered from the in-memory backend on the next frame. Without
// an order the newest rows come first (createDate descending). Users are the class "user"
// (NCMBUser.GetQuery()).
using System;
using System.Collections.Generic;
using NCMB.Internal;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		private List<NCMBCondition> m_Where = new List<NCMBCondition>();
		private List<NCMBOrder> m_Order = new List<NCMBOrder>();
		private int m_Limit = NCMBBackend.DEFAULT_LIMIT;
		private int m_Skip;

		public NCMBQuery( string theClassName )
		{
			if( string.IsNullOrEmpty( theClassName ) ) throw new NCMBException( new ArgumentException( "You must specify a class name." ) );
			ClassName = theClassName;
		}

		public string ClassName { get; private set; }

		// 1 to 1000, 100 when not set
		public int Limit
		{
			get { return m_Limit; }
			set
			{
				if( value < 1 || value > NCMBBackend.MAX_LIMIT ) throw new NCMBException( new ArgumentException( "Limit must be between 1 and 1000." ) );
				m_Limit = value;
			}
		}

		public int Skip
		{
			get { return m_Skip; }
			set
			{
				if( value < 0 ) throw new NCMBException( new ArgumentException( "Skip must not be negative." ) );
				m_Skip = value;
			}
		}

		//==================================================================
		// Conditions: a key's new condition replaces its old one
		//==================================================================
		public NCMBQuery<T> WhereNotEqualTo( string key, object value )
		{
			if( string.IsNullOrEmpty( key ) ) throw new NCMBException( new ArgumentException( "The key must not be empty." ) );
			object stored = NCMBBackend.Normalize( value );
			m_Where.RemoveAll( c => c.key == key );
			m_Where.Add( new NCMBCondition { key = key, value = stored } );
			return this;
		}

		//==================================================================
		// Order: starts over with the key, highest first
		//==================================================================
		public NCMBQuery<T> OrderByDescending( string key )
		{
			if( string.IsNullOrEmpty( key ) ) throw new NCMBException( new ArgumentException( "The key must not be empty." ) );
			m_Order.Clear();
			m_Order.Add( new NCMBOrder { key = key, descending = true } );
			return this;
		}

		//==================================================================
		// Requests: the query as it is now is sent; the answer comes on the next frame
		//==================================================================
		// objects is null when error is set
		public void FindAsync( NCMBQueryCallback<T> callback )
		{
			string className = ClassName;
			List<NCMBCondition> where = new List<NCMBCondition>( m_Where );
			List<NCMBOrder> order = new List<NCMBOrder>( m_Order );
			int skip = m_Skip, limit = m_Limit;
			NCMBBackend.Send( () =>
			{
				List<T> objects = null;
				NCMBException error = null;
				try
				{
					NCMBBackend.CheckOnline();
					List<T> found = new List<T>();
					foreach( NCMBRow row in NCMBBackend.Query( className, where, order, skip, limit ) )
					{
						T obj = NCMBObject.FromServer( row ) as T;
						if( obj == null ) throw new NCMBException( new InvalidCastException( "The class '" + className + "' does not give " + typeof( T ).Name + "." ) );
						found.Add( obj );
					}
					objects = found;
				}
				catch( NCMBException e ) { error = e; }
				if( callback != null ) callback( objects, error );
			} );
		}

		// All matching rows, Skip and Limit aside; 0 when error is set
		public void CountAsync( NCMBCountCallback callback )
		{
			string className = ClassName;
			List<NCMBCondition> where = new List<NCMBCondition>( m_Where );
			NCMBBackend.Send( () =>
			{
				int count = 0;
				NCMBException error = null;
				try
				{
					NCMBBackend.CheckOnline();
					count = NCMBBackend.Count( className, where );
				}
				catch( NCMBException e ) { error = e; }
				if( callback != null ) callback( count, error );
			} );
		}
	}
}
