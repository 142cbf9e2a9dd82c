/*
 * Declares a callback that receives a token string and an NCMBException error.
 */
using NCMB;
using NCMB.Internal;
using UnityEngine;
using UnityEngine.Android;

namespace NCMB
{
	public delegate void NCMBGetTokenCallback (string token, NCMBException error);
}
