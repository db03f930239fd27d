using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using EnhancedUI;
using System.Linq;


/// <summary>
/// Feeds the friend list scroller, with online friends sorted first.
/// </summary>
public class FriendListSlotController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;
	public UIPanel_Socialized_Friend panelfriendmain;


	//prop
	private CC_GameManager gamemanager;
	List<FriendListSlotCellView> cells;

	//mem
	List<FriendDataBase> m_FriendDataBaseList;

	public GameObject playerBaseDataInfo;




	/// <summary>
	/// Guards Initial so the list, manager and delegate are set only once.
	/// </summary>
	private bool b_inz = false;
    


	void Start()
	{
		if (!b_inz)
						Initial ();
		LoadLargeData();
	
	}

	void Initial ()
	{
				m_FriendDataBaseList = new List<FriendDataBase> ();
				gamemanager = (CC_GameManager)Object.FindObjectOfType (typeof(CC_GameManager));
				
				b_inz = true;
				scroller.Delegate = this;
	}
	
	public void LoadLargeData()
	{

		if (SocialSingleton._friendUidList == null) {
			return;}	
		// OrderByDescending on b_online puts online friends before offline ones, and ToList takes
		// a snapshot.
		m_FriendDataBaseList = SocialSingleton._friendList.OrderByDescending(e=>e.b_online).ToList();
		// Cells are collected again from scratch on every reload.
		cells = new List<FriendListSlotCellView>();
		scroller.ReloadData();
	}


	public void StartToRefreshFriendData()
	{
		if (cells != null) {
			for (int i = 0; i < cells.Count; i++) {
					}
		}		
	}

	/// <summary>
	/// Refreshes a row only when that index has a collected cell.
	/// </summary>
	public void RefreshedSingleData(int index)
	{
		if(cells != null && cells.Count > index && cells [index] != null)
		{	
			cells [index].SetData (m_FriendDataBaseList [index], gamemanager, null);
		}
	}	


	public void ChatWithFriend()
	{
		panelfriendmain.OpenChatPanel ();

	}

	public void ShowTipsAsNewMessageComing()
	{
		LoadLargeData ();	
	}	
	
	#region EnhancedScroller Handlers

	public void OpenFriendBaseDataInfo(ServeData_PlayerBase data)
	{
		if(playerBaseDataInfo)
		{
			UIMethods.OpenPopUp (playerBaseDataInfo, null, false).GetComponent<UIPanel_PlayerBaseDataInfo>().Initial(data,gamemanager,true);
		}
	}
	/// <summary>
	/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
	/// </summary>
	/// <param name="scroller">The scroller that is requesting the data size</param>
	/// <returns>The number of cells</returns>
	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		// Returns 0 before any data is loaded.
		return m_FriendDataBaseList == null ? 0 :  m_FriendDataBaseList.Count;
	}
	
	/// <summary>
	/// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
	/// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
	/// cell size will be the width.
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell size</param>
	/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
	/// <returns>The size of the cell</returns>
	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		// Every friend row is a fixed 100 units.
		return 100;
	}
	
	/// <summary>
	/// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
	/// Some examples of this would be headers, footers, and other grouping cells.
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell</param>
	/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
	/// <param name="cellIndex">The index of the list. This will likely differ from the dataIndex if the scroller is looping</param>
	/// <returns>The cell for the scroller to use</returns>
	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		FriendListSlotCellView cellView = scroller.GetCellView(cellViewPrefab) as FriendListSlotCellView;
		cellView.name = "Friend " + cellIndex.ToString(); 
		cellView.transform.localPosition=Vector3.zero;
		
		cellView.SetData(m_FriendDataBaseList[cellIndex], gamemanager,null);
		// Each cell is stored in cells at its data index, which RefreshedSingleData then reads by position.
		for (int i = 0; i < cells.Count; i++)
			if (cells [i] == cellView)
				cells [i] = null;
		while (cells.Count <= dataIndex)
			cells.Add (null);
		cells [dataIndex] = cellView;
		return cellView;
	}
	
	
	#endregion
	
}
