using UnityEngine;

/// <summary>
/// A flag of a career zone. flagIndex is its 1-based place among the level's flags; a flag whose
/// m_belongFriend is 0 is a spring that heals the NPCs standing on it. The flag's model is shown
/// when the zone opens.
/// </summary>
public class Career_FlagHandler : MonoBehaviour {
	public int flagIndex;
	public int m_belongFriend;
	public GameObject m_flagModelGrp;

	public void ShowFlagModelGrp () {
		m_flagModelGrp.SetActive(true);
	}
}
