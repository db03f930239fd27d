// Stand-in for Photon PUN classic 1.x (not served on NuGet): Photon.PunBehaviour, a MonoBehaviour with the
// Photon callbacks as overridable methods (PhotonNetwork calls them by name). Runs locally, in the process.
// There is no Photon.MonoBehaviour: files with `using UnityEngine; using Photon;` name MonoBehaviour.
namespace Photon
{
	public class PunBehaviour : UnityEngine.MonoBehaviour
	{
		PhotonView pvCache;

		public PhotonView photonView
		{
			get
			{
				if (!pvCache)
					pvCache = PhotonView.Get(this);
				return pvCache;
			}
		}

		public virtual void OnConnectedToMaster() { }
		public virtual void OnJoinedLobby() { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnDisconnectedFromPhoton() { }
		public virtual void OnConnectionFail(DisconnectCause cause) { }
		public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
		public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
		public virtual void OnPhotonInstantiate(PhotonMessageInfo info) { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
		public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
		public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
		public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
		public virtual void OnPhotonMaxCccuReached() { }
	}
}
