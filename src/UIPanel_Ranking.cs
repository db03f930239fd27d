/*
 * Toggles between the world and friend ranking panels, with the friend panel shown first on Start.
 * It asks the ranking manager for a world ranking by file name. OnGetRanking_World passes the
 * refresh on to the world panel's list view.
 */
using UnityEngine;

public class UIPanel_Ranking : MonoBehaviour {
	public Manager_Ranking manager;
	public GameObject panel_worldRanking;
	public GameObject panel_friendRanking;
	public UIPanel_Ranking_World uipanel_world;

	private void Start(){
		this.BttnClick_FriendRank ();
	}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_WorldRank(){
		panel_worldRanking.SetActive (true);
		panel_friendRanking.SetActive (false);
	}
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_FriendRank(){
		panel_worldRanking.SetActive (false);
		panel_friendRanking.SetActive (true);
	}

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_WorldRank_1_50()
    {
        manager.GetRanking_World("R1-50.txt");
    }

    public void OnGetRanking_World(){
		uipanel_world.RefreshWorldRankingController ();
	}
}
