/*
 * Gives every MeshRenderer under this object, itself included, one material picked at random from
 * materials when the scene starts.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class Ground_AssignMaterials : MonoBehaviour
{
    public Material[] materials;
    private MeshRenderer[] grounds;
    void Start()
    {
        grounds = transform.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < grounds.Length; i++)
        {
            int pI = Random.Range(0, materials.Length);
            grounds[i].material = materials[pI];
        }
    }
}
