using UnityEngine;

/// <summary>
/// Empty cell view with no behaviour.
/// </summary>
public class BattleGroupListSlotCellView : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
