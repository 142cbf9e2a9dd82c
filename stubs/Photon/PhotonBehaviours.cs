// Stand-in for Photon PUN classic's script bases (namespace Photon): MonoBehaviour with the
// object's PhotonView, and PunBehaviour with the callbacks the game's scripts override. The
// callbacks are sent by name (PhotonNetwork.Broadcast), so a script that declares one of them
// without overriding it receives it too.
namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		// The PhotonView on this object (null when it has none, as in PUN).
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}

	public class PunBehaviour : Photon.MonoBehaviour
	{
		public virtual void OnJoinedLobby() { }
		public virtual void OnReceivedRoomListUpdate() { }
		public virtual void OnFailedToConnectToPhoton( DisconnectCause cause ) { }
		public virtual void OnCreatedRoom() { }
		public virtual void OnPhotonCreateRoomFailed( object[] codeAndMsg ) { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnPhotonJoinRoomFailed( object[] codeAndMsg ) { }
		public virtual void OnPhotonPlayerConnected( PhotonPlayer newPlayer ) { }
		public virtual void OnPhotonPlayerDisconnected( PhotonPlayer otherPlayer ) { }
	}
}
