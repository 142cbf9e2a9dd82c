// Stand-in for the NCMB (Nifty Cloud mobile backend) Unity SDK: NCMBException, the error that the
// SDK's calls hand to their callbacks (ErrorCode is the backend's code, e.g. "E409001"), and the
// callback delegates. src/NCMB/*.cs builds one from an ArgumentException.
using System;
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBCallback( NCMBException error );
	public delegate void NCMBQueryCallback<T>( List<T> objects, NCMBException error );
	public delegate void NCMBCountCallback( int count, NCMBException error );

	public class NCMBException : Exception
	{
		// The backend's codes that this stand-in gives
		public static readonly string INVALID_TYPE = "E400002";
		public static readonly string REQUIRED = "E400003";
		public static readonly string INCORRECT_PASSWORD = "E401002";
		public static readonly string DATA_NOT_FOUND = "E404001";
		public static readonly string DUPPLICATION_ERROR = "E409001";

		private string m_ErrorMessage;

		public NCMBException( string message )
		{
			ErrorCode = "";
			m_ErrorMessage = message ?? "";
		}
		public NCMBException( Exception error ) : base( error == null ? "" : error.Message, error )
		{
			ErrorCode = "";
			m_ErrorMessage = error == null ? "" : error.Message;
		}
		internal NCMBException( string code, string message ) : this( message ) { ErrorCode = code; }

		public string ErrorCode { get; set; }
		public string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set { m_ErrorMessage = value ?? ""; }
		}
		public override string Message { get { return m_ErrorMessage; } }
		public override string ToString() { return "NCMBException " + ErrorCode + ": " + m_ErrorMessage; }
	}
}
