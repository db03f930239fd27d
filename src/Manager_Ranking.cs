using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches the world ranking: the file named (e.g. "R1-50.txt") under ServerSingleton.url_rankList,
/// a RankingListBase in JSON, best first. It becomes RankingSingleton.worldRankingList and the
/// ranking panel is told.
/// </summary>
public class Manager_Ranking : MonoBehaviour {

	public void GetRanking_World (string filename) {
		StartCoroutine (toGetRanking_World (filename));
	}

	IEnumerator toGetRanking_World (string filename) {
		WWW www = new WWW (ServerSingleton.url_rankList + filename);
		yield return www;
		if (www.error != null) {
			print (www.error);
			yield break;
		}
		RankingSingleton.worldRankingList = JsonUtility.FromJson<RankingListBase> (www.text);

		UIPanel_Ranking panel = (UIPanel_Ranking)FindObjectOfType (typeof(UIPanel_Ranking));
		if (panel) {
			panel.OnGetRanking_World ();
		}
	}
}
