// Stand-in for the NCMB Unity SDK's NCMBUser: a row of the backend's "user" class with a unique
// userName and a password. SignUpAsync and LogInAsync make it the CurrentUser; a duplicate name
// fails with E409001, a wrong name or password with E401002.
using System;
using System.Collections.Generic;
using NCMB.Internal;

namespace NCMB
{
	public class NCMBUser : NCMBObject
	{
		private string m_Password;
		private string m_PendingPassword;

		public NCMBUser() : base( NCMBBackend.USER_CLASS ) { }

		public static NCMBUser CurrentUser { get { return NCMBBackend.CurrentUser; } }

		public string UserName
		{
			get
			{
				object v;
				return m_Fields.TryGetValue( "userName", out v ) ? v as string : null;
			}
			set { this["userName"] = value; }
		}

		// Sent with the next sign-up or save; the backend never gives it back
		public string Password
		{
			get { return m_Password; }
			set
			{
				m_Password = value;
				m_PendingPassword = value;
			}
		}

		public static NCMBQuery<NCMBUser> GetQuery() { return new NCMBQuery<NCMBUser>( NCMBBackend.USER_CLASS ); }

		//==================================================================
		// Sign up, log in
		//==================================================================
		public void SignUpAsync( NCMBCallback callback ) { Save( true, callback ); }

		public static void LogInAsync( string name, string password, NCMBCallback callback )
		{
			NCMBBackend.Send( () =>
			{
				NCMBException error = null;
				try
				{
					NCMBBackend.CheckOnline();
					NCMBUser user = new NCMBUser();
					user.SetFromServer( NCMBBackend.LogIn( name, password ) );
					NCMBBackend.CurrentUser = user;
				}
				catch( NCMBException e ) { error = e; }
				if( callback != null ) callback( error );
			} );
		}

		internal override string TakePassword()
		{
			string p = m_PendingPassword;
			m_PendingPassword = null;
			return p;
		}

		internal override void RestorePassword( string password )
		{
			if( m_PendingPassword == null ) m_PendingPassword = password;
		}

		internal override void OnSaved( bool isNew )
		{
			if( isNew ) NCMBBackend.CurrentUser = this;
		}
	}
}
