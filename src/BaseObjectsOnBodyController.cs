using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a BaseRootManager fighter has put into the scene, the sibling of NetworkActor's projectile
/// list and Actor's animal and prop lists: its bullets in flight (by projectile id), its little
/// animals and its scene props (numbered in the order it spawned them, the same on every client),
/// and the scene items it picks up.
/// </summary>
public class BaseObjectsOnBodyController : BaseController {
	[HideInInspector] public List<DamageBase> m_projectile = new List<DamageBase>();
	[HideInInspector] public List<LittleAnimalTargetHandler> m_littleAnimals = new List<LittleAnimalTargetHandler>();
	[HideInInspector] public List<ExtraPrefabBaseHandler> m_sceneProps = new List<ExtraPrefabBaseHandler>();
	int lastAnimalId = 0;
	int lastPropId = 0;

	public void AddProject (DamageBase projectile) {
		m_projectile.Add (projectile);
	}

	public void RemoveProject (GameObject projectile) {
		m_projectile.Remove (projectile.GetComponent<DamageBase> ());
	}

	/// <summary>
	/// Finds the fighter whose view id is viewid and takes the first of its projectiles with this id
	/// off its list.
	/// </summary>
	public void DestoryTHEProject (int projectileid, int viewid) {
		foreach (BaseRootManager root in baseRootManager.gameplaymanager.m_baseRoots) {
			if (root && root.networkListener.photonView.viewID == viewid) {
				List<DamageBase> list = root.objectsOnBodyController.m_projectile;
				list.RemoveAll (item => item == null);
				DamageBase find = list.Find (item => item.projectileId == projectileid);
				if (find != null) {
					list.Remove (find);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Applies the scene item with this id to this fighter and takes it out of the scene; an id no
	/// longer in the scene (already picked up) does nothing.
	/// </summary>
	public void ItemHittedLocally (int itemid, bool isMine) {
		ItemBase item = baseRootManager.gameplaymanager.m_items.Find (i => i != null && i.id == itemid);
		if (item == null) {
			return;
		}
		baseRootManager.skillresultController.GetHitBySkill (item, isMine);
		baseRootManager.gameplaymanager.RemoveItemInScene (item);
	}

	/// <summary>
	/// Listed here and in the scene's list, which targeting reads.
	/// </summary>
	public void AddLittleAnimalInScene (LittleAnimalTargetHandler animal) {
		lastAnimalId++;
		animal.animalId = lastAnimalId;
		m_littleAnimals.Add (animal);
		baseRootManager.gameplaymanager.AddLittleAnimalInScene (animal);
	}

	public void RemoveAnimalInScene (int animalId) {
		LittleAnimalTargetHandler animal = m_littleAnimals.Find (a => a != null && a.animalId == animalId);
		if (animal != null) {
			m_littleAnimals.Remove (animal);
			animal.GetComponent<BulletBaseManager> ().Active (false);
		}
		RemoveAnimalInSceneList ();
	}

	public void RemoveAnimalInSceneList () {
		m_littleAnimals.RemoveAll (a => a == null);
		baseRootManager.gameplaymanager.RemoveAnimalInSceneList ();
	}

	public void AddSceneProps (ExtraPrefabBaseHandler prop) {
		lastPropId++;
		prop.prefabId = lastPropId;
		m_sceneProps.Add (prop);
	}

	/// <summary>
	/// Drops the prop from the list; a copy that is still standing (on the clients that did not
	/// break it) is broken here.
	/// </summary>
	public void RemoveSceneProp (int prefabId) {
		ExtraPrefabBaseHandler prop = m_sceneProps.Find (p => p != null && p.prefabId == prefabId);
		m_sceneProps.RemoveAll (p => p == null || p == prop);
		if (prop != null && prop.HP > 0) {
			prop.HP = 0;
			prop.DeadLocally ();
		}
	}
}
