/*
 * Builds a character by combining meshes. A hidden source model holds the part variants, and a
 * separate skeleton model receives the result. Source skinned meshes are indexed by part and
 * variant. InitAvatar clears the buffers, gathers each chosen variant's mesh, materials and
 * name-matched bones, then merges them into one SkinnedMeshRenderer on the skeleton. Start loads
 * the source, loads the skeleton, builds the index and does the first build, in that order,
 * because each step reads fields the step before it sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarSys2 : MonoBehaviour
{
    public static AvatarSys2 instance;
    private Transform source;
    private Transform target;
    private SkinnedMeshRenderer targetSmr;

    /// <summary>
    /// Keyed by the first and second underscore-separated pieces of each renderer name, so
    /// "outlook_2" is filed under ["outlook"]["2"]. A name with no underscore throws, and a
    /// repeated part and variant pair throws on Add.
    /// </summary>
    public Dictionary<string, Dictionary<string, SkinnedMeshRenderer>> sourceData
        = new Dictionary<string, Dictionary<string, SkinnedMeshRenderer>>();

    private Transform[] hips;

    private List<CombineInstance> combineInstances = new List<CombineInstance>();
    private List<Material> materials = new List<Material>();
    private List<Transform> bones = new List<Transform>();

    /// <summary>
    /// Rows of part and variant keys that InitAvatar applies in order. Each pair must exist in
    /// sourceData, or ChangeMesh throws.
    /// </summary>
    public string[,] avatarStr = {
                                 { "outlook", "1" }
                                };
    void Start ()
    {
        instance = this;

        IntantiateSource();
        IntantiateTarget();
        SaveData();
        InitAvatar();
    }

    /// <summary>
    /// 初始化source
    /// </summary>
    private void IntantiateSource()
    {
        GameObject go = Instantiate(Resources.Load("Chick_Odd")) as GameObject;
        source = go.transform;
        // Kept inactive so its renderers serve only as data for combining.
        go.SetActive(false);
    }
    /// <summary>
    /// 初始化target
    /// </summary>
    private void IntantiateTarget()
    {
        GameObject go = Instantiate(Resources.Load("Chick_Odd_Bip")) as GameObject;
        target = go.transform;

        // Holds the root and every descendant. ChangeMesh looks bones up here by name.
        hips = target.GetComponentsInChildren<Transform>();
        targetSmr = target.gameObject.AddComponent<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    private void SaveData()
    {
        if (source == null || target == null)
        {
            return;
        }

        SkinnedMeshRenderer[] sourceSmrs = source.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        foreach (SkinnedMeshRenderer smr in sourceSmrs)
        {
            string[] strs = smr.name.Split('_');
            if (!sourceData.ContainsKey(strs[0]))
            {
                sourceData.Add(strs[0], new Dictionary<string, SkinnedMeshRenderer>());
            }
            sourceData[strs[0]].Add(strs[1], smr);
        }
    }
    /// <summary>
    /// agent function.
    /// </summary>
    public void InitAvatar()
    {
        Empty();
        for(int i=0,max=avatarStr.GetLength(0);i<max;i++)
            ChangeMesh(avatarStr[i, 0], avatarStr[i, 1]);
        Combine();
    }

    void Update ()
    {
        // Keys 1 and 3 swap the outlook variant and rebuild the whole avatar from empty buffers.
        if (Input.GetKeyDown("1"))
        {
            avatarStr = new string[,]{
                                 { "outlook", "1" }
                                };
            InitAvatar();
        }

        if (Input.GetKeyDown("3"))
        {
            avatarStr = new string[,]{
                                 { "outlook", "2" }
                                };
            InitAvatar();
        }
    }


    /// <summary>
    /// 换装
    /// </summary>
    public void ChangeMesh(string part, string num)
    {
        SkinnedMeshRenderer smr = sourceData[part][num];
        // Each source bone maps to the first skeleton transform with the same name. A name with no
        // match is skipped, so this list can end up shorter than the mesh's bone list.
        foreach (Transform item in smr.bones)
        {
            foreach (Transform hip in hips)
            {
                if (hip.name == item.name)
                {
                    bones.Add(hip);
                    break;
                }
            }
        }

        CombineInstance ci = new CombineInstance();
        ci.mesh = smr.sharedMesh;
        combineInstances.Add(ci);

        materials.AddRange(smr.materials);
    }

    /// <summary>
    /// 将数据置空
    /// </summary>
    private void Empty()
    {
        combineInstances.Clear();
        materials.Clear();
        bones.Clear();
    }

    /// <summary>
    /// 合并数据
    /// </summary>
    private void Combine()
    {
        targetSmr.sharedMesh = new Mesh();
        // With merging off, each combine instance stays its own submesh in list order, matching
        // the order in which ChangeMesh added materials. With matrices off, vertices keep their
        // own space.
        targetSmr.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);

        targetSmr.materials = materials.ToArray();
        targetSmr.bones = bones.ToArray();
    }
}
