using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using EnhancedUI;
using System.Linq;


/// <summary>
/// Feeds the prize-draw reel scroller and can set its scroll speed.
/// </summary>
public class ChouDanSlotController : MonoBehaviour,IEnhancedScrollerDelegate
{
	private SmallList<SlotData> _data;
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView slotCellViewPrefab;


	private void Awake()
	{
		// Created in Awake so Reload can be called before Start.
		_data = new SmallList<SlotData>();
	}

	
	// Use this for initialization
	void Start()
	{
		scroller.Delegate = this;
	}
	

	/// <summary>
	/// Replaces every sprite of one row with the same sprite.
	/// </summary>
	public void ResetOneData(int dataIndex,Sprite s)
	{
		for (int i = 0; i < _data [dataIndex].sprite.Length; i++)
						_data [dataIndex].sprite [i] = s;
	}

	public void Reload(Sprite[] t)
	{
		_data.Clear();
		for(var i=0;i<t.Length;i++)
			{ _data.Add(new SlotData(){sprite=new Sprite[]{t[i]}});}
		scroller.ReloadData();
	}
	
	/// <summary>
	/// Each array in the list becomes one row.
	/// </summary>
	public void ReloadGroup(List<Sprite[]> t)
	{
		_data.Clear();
		for(var i=0;i<t.Count;i++)
		{ _data.Add(new SlotData(){sprite=t[i]});}
		scroller.ReloadData();
	}
	
	/// <summary>
	/// Sets the scroller's linear velocity directly instead of adding to it.
	/// </summary>
	public void AddVelocity(float amount)
	{
		scroller.LinearVelocity = amount;
	}
	
	#region EnhancedScroller Handlers
	
	/// <summary>
	/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
	/// </summary>
	/// <param name="scroller">The scroller that is requesting the data size</param>
	/// <returns>The number of cells</returns>
	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		return _data.Count;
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
		// Every reel row is a fixed 150 units.
		return 150;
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
		ChouDanSlotCellView cellView = scroller.GetCellView(slotCellViewPrefab) as ChouDanSlotCellView;

		// set the cellView's data
		cellView.SetData(_data[dataIndex]);
		cellView.dataIndex=dataIndex;
		cellView.cellIndex=cellIndex;
		cellView.name = "Slot_"+dataIndex;
		// Z is reset to 0 so reused cells stay in the canvas plane.
		cellView.transform.localPosition=new Vector3(cellView.transform.localPosition.x,cellView.transform.localPosition.y,0);
		// return the cell to the scroller
		return cellView;
	}
	
	
	#endregion




}
