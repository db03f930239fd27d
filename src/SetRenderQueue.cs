/*
 * Assigns render queues from a serialized list to this object's renderer materials on Awake,
 * paired by index.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
    [SerializeField] protected int[] m_queues = new int[]{3000};

    protected void Awake() {
        Material[] materials = GetComponent<Renderer>().materials;
        // Stops at the shorter array, so any extra materials keep their existing queue.
        for ( int i =0; i < materials.Length && i < m_queues.Length; i++ ) {
            materials[i].renderQueue = m_queues[i];
        }
    }
}
