/*
 * Shows a friend leaderboard in an EnhancedScroller, acting as that scroller's data delegate. The
 * list holds the local player plus every friend from SocialSingleton, sorted by crrtcup from
 * highest to lowest. It is stored in RankingSingleton.friendRankingList, which the cell callbacks
 * read. Start registers this panel with the friend info manager and builds the list once. The
 * refresh button shows a loading panel and starts a 20-second block before requesting friend data.
 * OnGetAllFriendDataComplete then rebuilds the list.
 */
using UnityEngine;

using EnhancedUI.EnhancedScroller;

using EnhancedUI;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIPanel_Ranking_Friend : GetFriendDataBase, IEnhancedScrollerDelegate {
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;

	public GameObject panel_loading;
	public GameObject panel_blockbutton;

	public Button button_Refresh;
	public Text txt_CountDown;
	private CC_GameManager gamemanager;
	private ServerManager_FriendsInfo friendinfomanager;


	/// <summary>
	/// Time.time at which the refresh block ends; 0 means no block is running.
	/// </summary>
	float timer;
	// Use this for initialization
	void Start () {
		gamemanager = (CC_GameManager) FindObjectOfType(typeof(CC_GameManager)); 

		scroller.Delegate = this;
		friendinfomanager = FindObjectOfType(typeof(ServerManager_FriendsInfo)) as ServerManager_FriendsInfo;
		friendinfomanager.RegisterFriendUI (this);

		panel_blockbutton.SetActive (false);

		this.SetRankingFriendList ();
	}

	void Update(){
		// The timer != 0 check stops this from firing every frame while idle.
		if (Time.time > timer && timer != 0) {
			timer = 0;
			panel_blockbutton.SetActive (false);
		}

		if (timer >= Time.time) {
			// Whole seconds left, truncated: timer 30.0 at time 12.6 shows 17.
			txt_CountDown.text = ((int)(timer - Time.time)).ToString ();
		}
	}


	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_Refresh(){
		panel_loading.SetActive (true);
		button_Refresh.interactable = false;
		panel_blockbutton.SetActive (true);
		timer = Time.time + 20;
		friendinfomanager.GetAllFriendsData ();

	}



	public override void OnGetAllFriendDataComplete ()
	{
		panel_loading.SetActive (false);
		button_Refresh.interactable = true;
		this.SetRankingFriendList ();
		base.OnGetAllFriendDataComplete ();
	}
	private void SetRankingFriendList(){
		RankingSingleton.friendRankingList = new RankingListBase ();
		RankingSingleton.friendRankingList.list = new List<ServeData_PlayerBase> ();
		// The local player goes in first, so the list is never empty before sorting.
		RankingSingleton.friendRankingList.list.Add (PlayerSingleton.pPlayerBase);
		if (SocialSingleton._friendList != null) {
			for (int i = 0; i < SocialSingleton._friendList.Count; i++) {
				// Skips friend data the list already contains, by the list's equality check, so
				// duplicates are not added twice.
				if (!RankingSingleton.friendRankingList.list.Contains (SocialSingleton._friendList [i].friendBaseData)) {
					RankingSingleton.friendRankingList.list.Add (SocialSingleton._friendList [i].friendBaseData);
				}
			}
			// Selection sort, descending by crrtcup. Each pass swaps the largest remaining entry
			// into slot i and appends it, and the last slot is appended after the loop. Cups [5,
			// 9, 7]: pass 0 appends 9, giving [9, 5, 7]; pass 1 appends 7, giving [9, 7, 5]; then
			// 5 is appended.
			List<ServeData_PlayerBase> tempList = RankingSingleton.friendRankingList.list;
			RankingSingleton.friendRankingList.list = new List<ServeData_PlayerBase> ();
			if (tempList != null) {
				for (int i = 0; i < tempList.Count - 1; i++) {
					int smallest = i;
					for (int j = i + 1; j < tempList.Count; j++)
						if (tempList [smallest].crrtcup < tempList [j].crrtcup)
							smallest = j;
					ServeData_PlayerBase smallvar = tempList [smallest];
					tempList [smallest] = tempList [i];
					tempList [i] = smallvar;

					RankingSingleton.friendRankingList.list.Add (smallvar);
				}
				RankingSingleton.friendRankingList.list.Add (tempList [tempList.Count-1]);
			}

		}
		this.LoadLargeData ();

	}
	public void LoadLargeData(){
		// Also clears the loading state, so the panel is usable even when there is no list.
		panel_loading.SetActive (false);
		button_Refresh.interactable = true;
		if (RankingSingleton.friendRankingList == null) {
			return;
		}
		scroller.ReloadData();
	}
	public int GetNumberOfCells(EnhancedScroller scroller){
		// Gives zero cells while the list or its inner list is missing.
		return  RankingSingleton.friendRankingList==null||RankingSingleton.friendRankingList.list==null?0:RankingSingleton.friendRankingList.list.Count;
	}
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){
		// Every row has the same fixed height.
		return 100f;
	}
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){
		RankingSlotCellView cellView = scroller.GetCellView (cellViewPrefab) as RankingSlotCellView;
		cellView.name = "FriendRank_ " + cellIndex.ToString();
		cellView.transform.localPosition = Vector3.zero;
		cellView.SetData (cellIndex, RankingSingleton.friendRankingList.list [cellIndex],null, gamemanager);
		return cellView;
	}
}
