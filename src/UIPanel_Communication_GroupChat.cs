using UnityEngine;

/// <summary>
/// Placeholder component that has no behaviour yet.
/// </summary>
public class UIPanel_Communication_GroupChat : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
