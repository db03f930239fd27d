/*
 * Builds the ordered list of visible achievements and feeds it to an EnhancedScroller as its
 * delegate. Entries with b_show set come in three groups: reached but not claimed first, then not
 * yet reached, then claimed last. Start must build the list before ReloadData, since the cell
 * count and each cell's data are read from it.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Mad2D;
using Beebyte.Obfuscator;

public class UIPanel_Achievement : MonoBehaviour, IEnhancedScrollerDelegate {

	public UIPanel_GrowGuide panel_GrowGuide;

	public EnhancedScrollerCellView uiitem = null;
	public EnhancedScroller scroller;
	/// <summary>
	/// Null until InitialAchievements runs; GetNumberOfCells returns 0 while it is null.
	/// </summary>
	private List<AchievementListBase> achiv = null;
	
	private CC_GameManager gamemanager;
	
	void Start () {
		scroller.Delegate = this;
		// gamemanager stays null when the scene has no CC_GameManager.
		if(FindObjectOfType(typeof(CC_GameManager)))
		{
			gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		}
		InitialAchievements();
		scroller.ReloadData();

	}

	private void InitialAchievements() {
		achiv = new List<AchievementListBase> ();
		//已达成 未领取
		for (int i = 0; i < AchievementSingleton.achievement.achievements.Count; ++i) 
		{
			if(AchievementSingleton.achievement.achievements[i].b_Get && !AchievementSingleton.achievement.achievements[i].b_Got && AchievementSingleton.achievement.achievements[i].b_show)
			{
				achiv.Add(AchievementSingleton.achievement.achievements[i]);
			}
		}


		List<AchievementListBase>	achievedlist = new List<AchievementListBase>();
		//已领取
		for(int i = 0 ; i < AchievementSingleton.achievement.achievements.Count;++i)
		{
			// Claimed entries are held back here and appended after the unreached group.
			if(AchievementSingleton.achievement.achievements[i].b_Got && AchievementSingleton.achievement.achievements[i].b_show)
			{
				achievedlist.Add(AchievementSingleton.achievement.achievements[i]);
			}
		}


		//未达成
		for (int i = 0; i < AchievementSingleton.achievement.achievements.Count; ++i) 
		{
			if(!achiv.Contains(AchievementSingleton.achievement.achievements[i]) && !achievedlist.Contains(AchievementSingleton.achievement.achievements[i])
			   && AchievementSingleton.achievement.achievements[i].b_show
			   && !AchievementSingleton.achievement.achievements[i].b_Got
			   && !AchievementSingleton.achievement.achievements[i].b_Get)
			{
				//未完成的成就列表 去除同类型的低等级成就(下层列表)
				bool bDo = false;

				// bDo ends true when achiv already holds an entry with this title, either a
				// claimable one or an earlier unreached one, so each title shows at most one
				// unreached entry, the first in list order, and none if it is already claimable.
				for(int j = i ; j < AchievementSingleton.achievement.achievements.Count; ++j)
				{
					if(AchievementSingleton.achievement.achievements[i].title == AchievementSingleton.achievement.achievements[j].title)
					{
						for(int k = 0 ; k < achiv.Count ; ++k)
						{
							if(achiv[k].title ==AchievementSingleton.achievement.achievements[i].title)
							{
								bDo = true;
								break;
							}
						}
					}
				}

				if(!bDo)
				{
					achiv.Add(AchievementSingleton.achievement.achievements[i]);
				}
			}
		}

		achiv.AddRange(achievedlist.ToArray()); 

	}

    public void Refresh()
    {
        this.panel_GrowGuide.Check_NewTips();
    }

	//【界面按钮】开成就界面
	[SkipRename]
	public void BttnClick_OpenAchievement()
	{
		gamemanager.gamecentermanager.OpenAchievement ();
	}
	
	#region EnhancedScrollerDelegate implementation
	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		if(achiv!=null)
			return achiv.Count;
		return 0;
	}
	
	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		// Every row has the same size of 200 units.
		return 200;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		UIItem_Achievement cellView = null;
		// Takes a recycled or new view of the uiitem prefab, resets its position and scale, and
		// binds achiv[dataIndex] to it together with this panel.
		cellView = scroller.GetCellView(uiitem) as UIItem_Achievement;;
		cellView.transform.localPosition = Vector3.zero;
		cellView.transform.localScale = Vector3.one;
		cellView.dataIndex = dataIndex;
		cellView.SetData(achiv[dataIndex],this);
		return cellView;
	}
#endregion
}
