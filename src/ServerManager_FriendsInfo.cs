/*
 * Keeps SocialSingleton._friendList in step with _friendUidList and tells the registered
 * GetFriendDataBase UI when loading ends. GetAllFriendsData removes duplicate uids, clears the
 * friend list and the gotfriendnum cursor, then starts loading. With loadDataWithOld, friends are
 * fetched one at a time: each reply goes through OnGetSingleFriendData, which appends an entry and
 * schedules the next fetch 0.5 s later. Otherwise a single batch reply is parsed in
 * OnGetAllFriendData. These load paths end in SortFriendListWithCup, which orders by crrtcup and
 * notifies the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ServerManager_FriendsInfo : ServerConnectManager, ServerConnectInterface_FriendData{

	public GetFriendDataBase frienduibase;
	public CC_GameManager gamemanager;

	/// <summary>
	/// Index into _friendUidList of the friend being fetched one at a time; it also counts the
	/// replies received so far.
	/// </summary>
	int gotfriendnum;

	// Use this for initialization
	void Start () {
		serverlistener_frienddata = this;

		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
	}

	public void RegisterFriendUI(GetFriendDataBase ui){
		frienduibase = ui;
	}

	/// <summary>
	/// Drops repeated uids and keeps the first occurrence in order, so ["5","3","5"] becomes
	/// ["5","3"]; then rebuilds the friend list.
	/// </summary>
	public void RefreshDuplicateFriendUidList(){
		if (SocialSingleton._friendUidList!=null && SocialSingleton._friendUidList.Count>0){
			List<string> newtemplist=new List<string>();
			for (int i=0; i<SocialSingleton._friendUidList.Count; i++){
				if (!newtemplist.Contains(SocialSingleton._friendUidList[i])){
					newtemplist.Add(SocialSingleton._friendUidList[i]);
				}
			}
			SocialSingleton._friendUidList=newtemplist;
		}

		RefreshFriendListWithFriendUidList();
	}
	
	/// <summary>
	/// Rebuilds the friend list in uid order. Each uid gets a placeholder with avatar 101, unless
	/// an existing entry with the same uid supplies its data; if several match, the last one wins.
	/// A null or empty uid list gives an empty friend list, and long.Parse throws on a non-numeric
	/// uid.
	/// </summary>
	public void RefreshFriendListWithFriendUidList(){
		if (SocialSingleton._friendUidList!=null && SocialSingleton._friendUidList.Count>0){
			List<FriendDataBase> newtemplist=new List<FriendDataBase>();
			for (int i=0; i<SocialSingleton._friendUidList.Count; i++){
				FriendDataBase tempfriendbase=new FriendDataBase{
					b_newMsg=false,
					friendBaseData = new ServeData_PlayerBase{
						uid=long.Parse(SocialSingleton._friendUidList[i]),
						avatarid=101
					}
				};
				
				if (SocialSingleton._friendList!=null){
					for (int j=0; j<SocialSingleton._friendList.Count; j++){
						if (SocialSingleton._friendList[j].friendBaseData.uid.ToString()==SocialSingleton._friendUidList[i]){
							tempfriendbase.friendBaseData=SocialSingleton._friendList[j].friendBaseData;
						}
					}
				}
				
				
				newtemplist.Add(tempfriendbase);
			}
			
			SocialSingleton._friendList=new List<FriendDataBase>();
			SocialSingleton._friendList=newtemplist;
		}
		else{
			SocialSingleton._friendList=new List<FriendDataBase>();
		}
		
		SortFriendListWithCup();
	}

	/// <summary>
	/// Points the cursor at the last uid, so one increment in OnGetSingleFriendData reaches Count
	/// and sorts instead of fetching more. A null list gives 0.
	/// </summary>
	public void GetSingleFriendData(string frienduid){
		if (SocialSingleton._friendUidList==null){
			gotfriendnum=0;
		}
		else{
			gotfriendnum=SocialSingleton._friendUidList.Count-1;
		}

		GetSingleFriendBaseInfo(frienduid);
	}

	public void GetAllFriendsData(){
		if (SocialSingleton._friendUidList!=null && SocialSingleton._friendUidList.Count>0){
			List<string> newtemplist=new List<string>();
			for (int i=0; i<SocialSingleton._friendUidList.Count; i++){
				if (!newtemplist.Contains(SocialSingleton._friendUidList[i])){
					newtemplist.Add(SocialSingleton._friendUidList[i]);
				}
			}
			SocialSingleton._friendUidList=newtemplist;

			gamemanager.rabbitmqclientmanager.ReadFriendListWithBaseInfo();
		}
		else{
			if (frienduibase){
				frienduibase.OnGetAllFriendDataComplete();
			}
			// With no uids, the UI is told the load is complete at once and the friend list is
			// left as it was.
			return;
		}

		// Resets the list and the cursor so that one-by-one replies append from index 0.
		SocialSingleton._friendList=new List<FriendDataBase>();
		SocialSingleton._friendList.Clear();
		gotfriendnum=0;
		
		StartToGetFriendData();
	}
	
	/// <summary>
	/// The one-by-one mode fetches only while the cursor is inside the uid list; the other mode
	/// sends a single batch request.
	/// </summary>
	void StartToGetFriendData(){
		if (SocialSingleton._friendUidList!=null){
			if (GamePlaySingleton.loadDataWithOld){
				if (gotfriendnum<SocialSingleton._friendUidList.Count){
					GetSingleFriendBaseInfo(SocialSingleton._friendUidList[gotfriendnum]);
				}
			}
			else{
				GetAllFriendBaseInfo();
			}
		}
	}
	
	/// <summary>
	/// This coroutine is started by name, so renaming it breaks the delayed next fetch.
	/// </summary>
	IEnumerator waitForAWhile(){
		yield return new WaitForSeconds(0.5f);
		StartToGetFriendData();
	}

	/// <summary>
	/// Old mode parses JSON unless the reply is empty, "0" or "null", and then appends an empty
	/// record. New mode treats "0" as a failure: it keeps only the uid and tells the UI. Either way
	/// each reply appends exactly one entry, so the list stays index-aligned with the uid list.
	/// </summary>
	public void OnGetSingleFriendData(){
		ServeData_PlayerBase tempbase=new ServeData_PlayerBase();
		if (GamePlaySingleton.loadDataWithOld){
			if (!string.IsNullOrEmpty(result_SingleFriendData) && result_SingleFriendData!="0" && result_SingleFriendData!="null"){
				tempbase=JsonUtility.FromJson<ServeData_PlayerBase>(result_SingleFriendData);
			}
		}
		else{
			if (result_SingleFriendData=="0"){
				tempbase.uid=long.Parse(SocialSingleton._friendUidList[gotfriendnum]);
				if (frienduibase){
					frienduibase.OnGetSingleFriendDataFailed();
				}
			}else{
				string rawbaseinfo=IOHelper.deCodeContent(result_SingleFriendData);
				tempbase=stringToPlayerBaseInfo(rawbaseinfo);
			}
		}
		
		if (SocialSingleton._friendList==null) SocialSingleton._friendList=new List<FriendDataBase>();
		SocialSingleton._friendList.Add(new FriendDataBase{
			b_newMsg=false,
			friendBaseData=tempbase
		});
		
		gotfriendnum++;
		
		// After the last uid it sorts, which also notifies the UI. Otherwise it reports the index
		// just filled and waits before the next fetch.
		if (gotfriendnum>=SocialSingleton._friendUidList.Count){
			SortFriendListWithCup();
		}
		else{
			if (frienduibase){
				frienduibase.OnGetSingleFriendDataComplete((int)gotfriendnum-1);
			}
			StartCoroutine("waitForAWhile");
		}
	}
	
	public void OnGetSingleFriendDataFailed(){
		if (frienduibase){
			frienduibase.OnGetSingleFriendDataFailed();
		}
	}

	/// <summary>
	/// Decodes the batch text into "|"-separated records and keeps only records whose uid appears
	/// in the uid list, adding each at most once.
	/// </summary>
	public void OnGetAllFriendData(){
		if (string.IsNullOrEmpty(result_AllFriendData)){
			if (frienduibase){
				frienduibase.OnGetAllFriendDataComplete();
			}
			return;
		}
		
		string rawfrienddata=IOHelper.deCodeContent(result_AllFriendData);
		if (string.IsNullOrEmpty(rawfrienddata)){
			if (frienduibase){
				frienduibase.OnGetAllFriendDataComplete();
			}
			return;
		}
		
		// Drops the final character before splitting, so "A|B|" becomes "A|B" and yields A and B;
		// empty pieces are skipped.
		string[] friendarray=rawfrienddata.Remove(rawfrienddata.Length-1,1).Split("|".ToCharArray());
		SocialSingleton._friendList=new List<FriendDataBase>();
		for (int i=0; i<friendarray.Length; i++){
			if (!string.IsNullOrEmpty(friendarray[i])){
				ServeData_PlayerBase friendbase=stringToPlayerBaseInfo(friendarray[i]);
				if (SocialSingleton._friendUidList!=null){
					for (int j=0; j<SocialSingleton._friendUidList.Count; j++){
						if (SocialSingleton._friendUidList[j]==friendbase.uid.ToString()){
							SocialSingleton._friendList.Add(new FriendDataBase{
								b_newMsg=false,
								friendBaseData=friendbase
								});
							break;
						}
					}
				}
			}
		}
		
		SortFriendListWithCup();
	}
	
	public void OnGetAllFriendDataFailed(){
		if (frienduibase){
			frienduibase.OnGetAllFriendDataFailed();
		}
	}

	/// <summary>
	/// Selection sort by crrtcup, highest first. Each pass moves the largest remaining entry to
	/// position i and appends it, keeping the earlier one on ties; the last entry is appended after
	/// the loop. For example, cups 3, 9, 5 become 9, 5, 3. The UI is notified even when the list is
	/// empty.
	/// </summary>
	void SortFriendListWithCup(){
		if (SocialSingleton._friendList!=null && SocialSingleton._friendList.Count!=0){
			List<FriendDataBase> superlist=SocialSingleton._friendList;
			SocialSingleton._friendList=new List<FriendDataBase>();

			if (superlist!=null){
				for (int i=0; i<superlist.Count-1; i++){
					int temp=i;
					for (int j=i+1; j<superlist.Count; j++){
						if (superlist[temp].friendBaseData.crrtcup<superlist[j].friendBaseData.crrtcup){
							temp=j;
						}
					}
					
					FriendDataBase tempfriend=superlist[temp];
					superlist[temp]=superlist[i];
					superlist[i]=tempfriend;

					SocialSingleton._friendList.Add(tempfriend);
				}		

				SocialSingleton._friendList.Add(superlist[superlist.Count-1]);
			}
		}

		if (frienduibase){
			frienduibase.OnGetAllFriendDataComplete();
		}
	}

	/// <summary>
	/// Reads a 15-element JSON array by position: element 0 is cast to long, 1 is the nickname, and
	/// 2 to 14 are strings parsed as ints. A shorter array or a non-numeric string throws.
	/// </summary>
	private ServeData_PlayerBase stringToPlayerBaseInfo(string str){
		ServeData_PlayerBase tempbase=new ServeData_PlayerBase();
		JArray jbase=PublicFunctions.DeserializeObject<JArray>(str);
		tempbase.uid=(long)jbase[0];
		tempbase.nickname = (string)jbase[1];
		tempbase.avatarid=int.Parse((string)jbase[2]);
		tempbase.plevel=int.Parse((string)jbase[3]);
		tempbase.viplevel=int.Parse((string)jbase[4]);
		
		tempbase.crrtexp=int.Parse((string)jbase[5]);
		tempbase.btpwr=int.Parse((string)jbase[6]);
		tempbase.crrtcuptie=int.Parse((string)jbase[7]);
		tempbase.maxwin=int.Parse((string)jbase[8]);
		tempbase.crrtstar=int.Parse((string)jbase[9]);
		tempbase.maxcup=int.Parse((string)jbase[10]);
		tempbase.hbbyhero=int.Parse((string)jbase[11]);
		tempbase.hbbywpn=int.Parse((string)jbase[12]);
		tempbase.arnmax=int.Parse((string)jbase[13]);
		tempbase.arnwin=int.Parse((string)jbase[14]);

		return tempbase;
	}
}
