using UnityEngine;

/// <summary>
/// An item lying in the scene (a pickup, or one a skill spawned): what it does to the fighter that
/// takes it (attributebase), its effects, and who may take it (TargetTag, by the fighter's or its
/// root's tag). id is given by GamePlayManager.AddItemInScene. m_baseManager is the
/// BulletBaseManager on the same object, which names the fighter that spawned it.
/// </summary>
public class ItemBase : MonoBehaviour {
	public ItemAttributeBase attributebase = new ItemAttributeBase();
	public GameObject[] HitFX;
	public GameObject[] FollowHitterFX;
	public string[] TargetTag = new string[] { "Friend", "Enemy" };
	public bool destoryOnHit = true;
	[HideInInspector] public int id;
	public BulletBaseManager m_baseManager { get { return GetComponent<BulletBaseManager>(); } }

	public bool DoDamageCheck (GameObject gob) {
		for (int i = 0; i < TargetTag.Length; i++) {
			if (TargetTag[i] == gob.tag || TargetTag[i] == gob.transform.root.tag) {
				return true;
			}
		}
		return false;
	}
}
