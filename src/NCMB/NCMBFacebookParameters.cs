using System;
using System.Collections.Generic;
using NCMB.Internal;
using NCMB;

namespace NCMB
{
	/**
	 * A class that defines the model to use the FacebookId account information.
	 */ 
	[NCMBClassName("facebookParameters")]
	public class NCMBFacebookParameters{
		internal Dictionary<string,object> param = new Dictionary<string, object>();

		/**
		* Makes a new facebook parameters.
		* 
		* @param userId user id at Facebook. user id is necessary for Facebook login.
		* @param accessToken access token at Facebook. access token is necessary for Facebook login.
		* @param expirationDate token expiration date at Facebook. expiration date is necessary for Facebook login.
		*/ 
		public NCMBFacebookParameters(string userId,string accessToken,DateTime expirationDate){
			// An empty string is rejected as well as null. The date counts as missing if its
			// encoded form is empty.
			if (string.IsNullOrEmpty (userId) ||
				string.IsNullOrEmpty (accessToken) ||
				string.IsNullOrEmpty (NCMBUtility.encodeDate (expirationDate))) {
				throw new NCMBException (new ArgumentException ("userId or accessToken or expirationDate must not be null."));
			}
			// The expiry is wrapped in the typed Date object form, with the encoded date under
			// "iso".
			Dictionary<string,object> expirationDateDic = new Dictionary<string, object>(){
				{"__type","Date"},
				{"iso",NCMBUtility.encodeDate (expirationDate)}
			};
			Dictionary<string,object> facebookDic = new Dictionary<string, object>(){
				{"id",userId},
				{"access_token",accessToken},
				{"expiration_date",expirationDateDic}
			};
			// Add throws on a duplicate key, but a new instance holds only this one "facebook"
			// entry.
			param.Add ("facebook", facebookDic);
		}
	}
}
