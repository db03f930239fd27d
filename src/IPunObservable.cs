/*
 * Implemented by objects that read or write their state through a PhotonStream.
 */
using UnityEngine;

public interface IPunObservable {
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
