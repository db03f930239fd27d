using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Prize-draw reel cell made of several slot images.
/// </summary>
public class ChouDanSlotCellView : EnhancedScrollerCellView
{
		public Image[] slotImage;
		public int rewardId;

		// called at the beginning by the ListController
		public void SetData (SlotData data)
		{
				// Null sprite data hides every slot image by making it fully transparent.
				if (data.sprite == null) {
						for (int i = 0; i < slotImage.Length; i++) {
								slotImage [i].color = new Color (0, 0, 0, 0);
						}
				} else {
						// One image is filled per sprite, so there must be at least as many slot
						// images as sprites.
						for (int i = 0; i < data.sprite.Length; i++) {
								slotImage [i].sprite = data.sprite [i];
								slotImage [i].color = Color.white;
						}

				}
		}
	

		// the ListController will call this method on the CellView before it moves it into view
		// the values may have changed since the cell was last used
		public override void RefreshCellView ()
		{
	
		}
}
