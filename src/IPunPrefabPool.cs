/*
 * Declares a pool that creates objects by prefab id and destroys them.
 */
using UnityEngine;

public delegate void DeliverEventHandler(object consumer, DeliverEventArgs e);

public interface IPunPrefabPool{
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
	void Destroy(GameObject gameObject);
}
