using UnityEngine;

/// <summary>
/// 子弹拖尾
/// </summary>
public class FX_BulletTrajectory : MonoBehaviour
{
    [HideInInspector]
    public GameObject owner;

    public float destoryTime = 3;

    // Update is called once per frame
    void Update()
    {
        if (owner)
        {
            transform.position = owner.transform.position;
        }

        // Called every frame, but the first scheduled destroy fires destoryTime after the first
        // frame.
        Destroy(this.gameObject, this.destoryTime);
    }
}
