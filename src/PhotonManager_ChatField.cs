/*
 * Sends a chat line to every client in the room, the sender included, tagged with the local
 * nickname; outside a room nothing is sent.
 */
using UnityEngine;

public class PhotonManager_ChatField : Photon.PunBehaviour
{
    public UIMod_ChatField panel;

    void Start()
    {
        photonView.viewID = 104;
    }

    public void SendChatMessage(string message)
    {
        if (PhotonNetwork.inRoom)
            photonView.RPC("ChatMessage", PhotonTargets.All, PlayerSingleton.player_NickName,message);
    }

    [PunRPC]
    public void ChatMessage(string senderuun,string message)
    {
        panel.OnGetChatMessage(senderuun, message);
    }



}
