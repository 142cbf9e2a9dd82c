/*
 * Holds serializable data for an Apple sign-in response, along with a manager whose login and
 * Update methods have empty bodies. NCMBAppleResponse carries a credential, an error and flags
 * that say which of the two is present. Read-only properties expose each field of the response,
 * error and credential types.
 */
using UnityEngine;

namespace NCMB
{
	public class NCMBAppleAuthenManager
	{
		//iOS用メソッド　独自SDKのため未使用
		public void NCMBiOSNativeLoginWithAppleId (System.Action<NCMBAppleCredential> successCallback, 
			System.Action<NCMBAppleError> errorCallback)
		{}

		public void Update ()
		{}

	}

	[System.Serializable]
		public class NCMBAppleResponse : UnityEngine.ISerializationCallbackReceiver
	{
		public bool isHasCredential;
		public bool isHasError;
		public NCMBAppleCredential credential;
		public NCMBAppleError error;
		public NCMBAppleError Error {
			get {
				return error;
			}
		}

        public NCMBAppleCredential NCMBAppleCredential {
			get {
				return credential;
			}
		}
        
        public void OnBeforeSerialize(){}
        
		/// <summary>
		/// After deserialization, the error or the credential is set to null when its flag is
		/// false, so a caller can test the property for null.
		/// </summary>
		public void OnAfterDeserialize()
		{
			if (!isHasError) {
				error = null;
			}
			if (!isHasCredential) {
				credential = null;
			}
		}
	}

    [System.Serializable]
	public class NCMBAppleError
    {
		public int code;
		public string domain;
		public string userInfo;

		public int Code {
			get {
				return code;
			}
		}

		public string Domain {
			get {
				return domain;
			}
		}

		public string UserInfo {
			get {
				return userInfo;
			}
		}
	}

	[System.Serializable]
	public class NCMBAppleCredential
    {
		public string authorizationCode;
		public string userId;

		public string AuthorizationCode {
			get {
				return authorizationCode;
			}
		}

		public string UserId {
			get {
				return userId;
			}
		}
	}
}
