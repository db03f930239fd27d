/*
 * A damageable prop that belongs to an owner object. It ignores damage from killers that share the
 * owner's tag, and when its HP drops to zero or below it asks the owner to broadcast its removal
 * over Photon, then dies locally.
 */
using UnityEngine;

public class ExtraPrefabBaseHandler : DamageManager {

	public int prefabId;
	public GameObject owner;

	public override void ApplyDamage (int damage, BaseRootManager killer = null)
	{
		// Negative HP means the prop is already dead, but HP of exactly zero still passes this
		// check.
		if(HP < 0){
			return;
		}

		// A killer with the owner's tag counts as friendly and does no damage.
		if(killer && killer.transform.tag == this.owner.tag){
			return;
		}

		if(HitSound.Length > 0){
			AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
		}

		this.HP -= damage;
		if(this.HP <= 0){
			RemoveMyselfFromOwner();
			DeadLocally(-1);
		}
	}

	public void RemoveMyselfFromOwner(){
		if(GamePlaySingleton.b_ConnectNetwork && owner && owner.transform.root.GetComponent<NetworkPlayer>()){
			owner.transform.root.GetComponent<NetworkPlayer>().TransmitRemoveSceneProps(owner.GetComponent<PhotonView>().viewID, this.prefabId);
		}
		// The second path only transmits when more than one player is in the room.
		if(GamePlaySingleton.b_ConnectNetwork && owner && owner.transform.root.GetComponent<BaseRootManager>() && PhotonNetwork.playerList.Length > 1){
			owner.transform.root.GetComponent<BaseRootManager>().transmitController.TransmitRemoveSceneProps(owner.GetComponent<PhotonView>().viewID, this.prefabId);
		}
	}
}
