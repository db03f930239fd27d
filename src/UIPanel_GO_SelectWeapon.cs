/*
 * Runs the weapon-choice step before a match. It builds one scroll item per weapon from the game
 * manager, shows up to three chosen weapons in fixed slots, and writes each pick into the shared
 * PUNSingleton.takingWeaponList. Initial must come first: it stores panelmain, builds the items
 * once and then redraws. Every click handler changes the shared list or the slot pointer
 * crrtSelectingSlotIndex and then calls Refresh, which redraws the slots from the list, totals the
 * weapon rent and decides which buttons show. BttnClick_GO checks coins and empty slots before
 * handing over to play.
 */
using UnityEngine;
using ApexGame;
using CodeStage.AntiCheat.ObscuredTypes;

using System.Collections.Generic;

using UnityEngine.UI;



public class UIPanel_GO_SelectWeapon : MonoBehaviour {

	/// <summary>
	/// Set by Initial; its gamemanager supplies the weapon list and the two index-mapping methods
	/// that every other method relies on.
	/// </summary>
	public UIPanel_GO								panelmain;
	public UIPanel_SelectedWeaponAttribute			panel_SelectedWeaponAttribute;

	/// <summary>
	/// These three-entry arrays run parallel: index w in each one is slot w of takingWeaponList,
	/// and the code reads indices 0 to 2.
	/// </summary>
	public Image[]									weaponIcon = new Image[3];
	public UIPanel_HeroSpin[]						weaponModelAnchor = new UIPanel_HeroSpin[3];
	/// <summary>
	/// This class only destroys these models when a slot is cleared; it never creates them.
	/// </summary>
	public GameObject[]								weaponModel = new GameObject[3];
	public Image[]									weaponColor = new Image[3];
	public Image[]									weaponColorBackground = new Image[3];
	public Text[]									weaponLevel = new Text[3];
	public Text[]									weaponName = new Text[3];

	public GameObject								playButton;
	
	public GameObject								tips_PleaseSelectWeapon;

	
	/// <summary>
	/// A template that Inz clones once per weapon under the same parent, which is the grid held in
	/// content.
	/// </summary>
	public GameObject								itemCopy;
	public GridLayoutGroup							content;
	/// <summary>
	/// The slot the next pick fills. Values 0 to 2 name a slot. 3 or more means no slot is open, so
	/// a click only previews. -1 also blocks filling, because the assignment in
	/// BttnClick_SelectWeapon needs a value of zero or more.
	/// </summary>
	public int										crrtSelectingSlotIndex = 0;

	/// <summary>
	/// On GO, the entry for the first empty slot is switched on and enabled to flag that slot.
	/// </summary>
	public CydaLin.Tweener[]						tweener_weaponNotSelect = new CydaLin.Tweener[3];

	/// <summary>
	/// Refresh shows only the panel whose index equals crrtSelectingSlotIndex.
	/// </summary>
	public GameObject[]								BlockPanel = new GameObject[3];


	public GameObject								ButtonNext,
														TipsSelectWeapon;

	
	/// <summary>
	/// Refresh shows exactly one of these: g_Next when the total rent is zero, g_Rent when it is
	/// above zero.
	/// </summary>
	public GameObject								g_Next,
													g_Rent;

	public Text										txt_RentCost;

	/// <summary>
	/// Built once by Inz in the order of gamemanager.weapons. Each item's ID is a weapon index, not
	/// a list position.
	/// </summary>
	private List<UIScrollItem_SelectWeapon>			weaponItemList;

	private bool									initialized;

	/// <summary>
	/// Keeps the grid's starting size; only its height is reused when the width is set.
	/// </summary>
	private Vector2									contentSize;


	//*********************initial**********************//
	
	public void Initial(UIPanel_GO panel){
		panelmain = panel;
		
		// Inz runs only on the first call. Refresh runs on every call, so the slots match the
		// shared list as it stands now.
		if (!initialized) { Inz(); initialized = true; }
		Refresh();
	}
	

	private void Inz(){

		// Starts in the no-rent state; Refresh later picks between Next and Rent from the real
		// cost.
		TipsSelectWeapon.SetActive( false );
		ButtonNext.SetActive( true );
		
		g_Next.SetActive( true );
		g_Rent.SetActive( false );

		//------------create copy----------------//
		weaponItemList = new List<UIScrollItem_SelectWeapon>();
		
		// Slot icons stay hidden until a chosen weapon fills them.
		if (weaponIcon != null){
			for(int q = 0; q < weaponIcon.Length; q++){
				weaponIcon[q].gameObject.SetActive( false );
			}
		}
		
		for (int p = 0; p < panelmain.gamemanager.weapons.Count; p++) {
			int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( panelmain.gamemanager.weapons[p]._weaponIndex );
			int arrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( panelmain.gamemanager.weapons[p]._weaponIndex );

			// The clone is placed at the template's pose. localScale is reset after SetParent
			// because reparenting keeps the world scale.
			GameObject obj = (GameObject)Instantiate( itemCopy, itemCopy.transform.position, itemCopy.transform.rotation );
			obj.transform.SetParent(itemCopy.transform.parent);
			obj.transform.localScale = Vector3.one;
			obj.SetActive( true );
			
			UIScrollItem_SelectWeapon item = obj.GetComponent<UIScrollItem_SelectWeapon>();

			// This weapon index is what slots store in ObIndex, so items and slots are matched on
			// it.
			item.ID = panelmain.gamemanager.weapons[p]._weaponIndex;
			
			obj.transform.name = "item"+(p + 1);
			
			weaponItemList.Add( item );
			
			
			
			
			// The list position of the claimed free weapon, or -1 when there is no claim info. It
			// is compared with p so that the free weapon is not marked locked.
			int freeListIndex = PlayerGameDataSingleton.antiUserClaimInfo == null ? -1 : panelmain.gamemanager.WeaponIndex_To_ListIndex( (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId );

			// The free badge shows only on the claimed free weapon while it is still not unlocked.
			if(item.free)
				item.free.SetActive( PlayerGameDataSingleton.antiUserClaimInfo != null && (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId == item.ID && !PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd );
			
			if(item.locked)
				item.locked.SetActive( !PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd && !(freeListIndex == p) );
		}


		// Cleans up the shared list. A saved pick that names a known weapon the player has not
		// unlocked, and that is not the free claim, becomes 0 (empty). Picks whose weapon is not
		// found, where listIndex is -1, stay as they are.
		if(PUNSingleton.takingWeaponList != null)
		for(int r = 0; r < PUNSingleton.takingWeaponList.Count; r++){

			int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( (int)PUNSingleton.takingWeaponList[r].ObIndex );
			int arrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( (int)PUNSingleton.takingWeaponList[r].ObIndex );
			
			if(listIndex != -1){
				if(!PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd){
					if(PlayerGameDataSingleton.antiUserClaimInfo == null || (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId != (int)PUNSingleton.takingWeaponList[r].ObIndex)
						PUNSingleton.takingWeaponList[r].ObIndex = (ObscuredInt)0;
				}
				
			}
		}
		

		

		if (weaponItemList != null){

			// A marker for the first empty slot. It starts at 4, meaning none found yet. It drops
			// to the lowest empty slot, is forced to 3 when a slot entry is null, and is set to 0
			// when there are no picks at all.
			int tempShortestLen_marksIndex = 4;

			
			for (int q = 0; q < weaponItemList.Count; q++) {

				weaponItemList[q].block.SetActive( false );

				weaponItemList[q].selected = false;
				weaponItemList[q].img_Icon.color = Color.white;

				if(PUNSingleton.takingWeaponList != null && PUNSingleton.takingWeaponList.Count > 0){

					// Capped at three because the UI arrays have three slots, even if the shared
					// list is longer.
					int realTakingWeaponAmount = PUNSingleton.takingWeaponList.Count > 3 ? 3 : PUNSingleton.takingWeaponList.Count;

					for(int w = 0; w < realTakingWeaponAmount; w++){
						
						weaponColor[w].color = Color.grey;
						weaponColorBackground[w].color = Color.grey;
						weaponLevel[w].text = string.Empty;

						weaponIcon[w].gameObject.SetActive( false );
						weaponIcon[w].sprite = null;
						weaponName[w].text = string.Empty;

					
						if(PUNSingleton.takingWeaponList[w] != null){
							// ObIndex 0 marks an empty slot, so a zero ID never matches an item
							// here.
							if(PUNSingleton.takingWeaponList[w].ObIndex != 0 && PUNSingleton.takingWeaponList[w].ObIndex == weaponItemList[q].ID) {
								int tmpArrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( (int)PUNSingleton.takingWeaponList[w].ObIndex );

								int helpListIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( PUNSingleton.takingWeaponList[w].ObIndex );
								if(helpListIndex != -1){
									// In CAREER mode a weapon forbidden in career is dropped from
									// its slot. Otherwise the slot's level is refreshed from
									// player data, and the item is marked taken and dimmed.
									if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER 
									   && panelmain.gamemanager.weapons[helpListIndex]._Forbit_InCareer)
										PUNSingleton.takingWeaponList[w].ObIndex = 0;
									else{
										PUNSingleton.takingWeaponList[w].ObLevel = PlayerGameDataSingleton.antiplayergamedata_weapon[tmpArrayListIndex].clvl;
									
										weaponItemList[q].selected = true;
										weaponItemList[q].block.SetActive( true );
										weaponItemList[q].img_Icon.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);

										weaponIcon[w].gameObject.SetActive( true );
										weaponIcon[w].sprite = panelmain.gamemanager.weapons[ helpListIndex ]._weaponBase.FullBodyIcon;

										weaponColor[w].color = GamePlaySingleton.color_level[ (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tmpArrayListIndex].clvl ];
										weaponColorBackground[w].color = GamePlaySingleton.color_level[ (int)PlayerGameDataSingleton.antiplayergamedata_weapon[tmpArrayListIndex].clvl ];

										// Levels are stored from zero, so clvl 0 is shown as 1.
										// clvl also indexes color_level for the slot colours.
										weaponLevel[w].text =  StrUtil.GetText(FileType.Common, "等级") + (PlayerGameDataSingleton.antiplayergamedata_weapon[tmpArrayListIndex].clvl + 1);

										weaponName[w].text = StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[ helpListIndex ]._weaponBase.FormalName);
									}
								}
							}
							
							if(PUNSingleton.takingWeaponList[w].ObIndex == 0 && tempShortestLen_marksIndex > w){
								tempShortestLen_marksIndex = w;
							}
						}else{
							// A null entry pushes the marker to 3, which the mapping below turns
							// into slot 0.
							tempShortestLen_marksIndex = 3;
						}
					}
				}else{
					// With no picks, slot 0 is the target and all three slots are blanked, and any
					// slot models are destroyed.
					tempShortestLen_marksIndex = 0;

					for(int w = 0; w < 3; w ++){
						weaponColor[w].color = Color.grey;
						weaponColorBackground[w].color = Color.grey;
						weaponLevel[w].text = string.Empty;
						weaponName[w].text = string.Empty;
						weaponIcon[w].gameObject.SetActive( false );
						weaponIcon[w].sprite = null;
					
						if(weaponModel[w])
							Destroy( weaponModel[w] );
					}
				
				}



				int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( weaponItemList[q].ID );
				int arrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( weaponItemList[q].ID );


				// The item's own visuals are filled only for a known, non-zero weapon that has an
				// icon.
				if(listIndex != -1 && weaponItemList[q].ID != 0 && panelmain.gamemanager.weapons[ listIndex ]._weaponBase.Icon != null){
					
					// In CAREER mode the upgrade marker shows exactly when the weapon is forbidden
					// in career.
					if(PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)
						weaponItemList[q].upgrade.SetActive( panelmain.gamemanager.weapons[ listIndex ]._Forbit_InCareer );
					
					weaponItemList[q].img_Icon.sprite = panelmain.gamemanager.weapons[ listIndex ]._weaponBase.Icon;
					
					// The child objects are found by the names Background and WeaponName, so the
					// item prefab must keep those names.
					weaponItemList[q].transform.Find("Background").GetComponent<Image>().color = GamePlaySingleton.color_level[ (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl ];
					
					weaponItemList[q].transform.Find("WeaponName").GetComponent<Text>().text = StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[ listIndex ]._weaponBase.FormalName);
					
					// The level number shows only for unlocked weapons. The rent label's parent
					// shows only for locked ones, with text chosen by _weaponRentable.
					weaponItemList[q].txt_Level.text = PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd ? ("" + (PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl + 1)) : string.Empty;
					
					weaponItemList[q].txt_Rentable.transform.parent.gameObject.SetActive( !PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd );
					weaponItemList[q].txt_Rentable.text = panelmain.gamemanager.weapons[ listIndex ]._weaponRentable ? "可租借" : "不可租借";
				}
			}




			// Maps that marker onto the slot pointer. 0 to 2 are used as is, 4 means every listed slot is
			// filled (so the end of a shorter list, or -1 when all three are used), and 3 falls back to slot 0.
			crrtSelectingSlotIndex = 0;
			// Examples: slots [A, 0, B] give marker 1 and pointer 1. Two filled entries give
			// marker 4 and pointer 2. Three filled entries give pointer -1.
			if(tempShortestLen_marksIndex < 3)		crrtSelectingSlotIndex = tempShortestLen_marksIndex;
			else if(tempShortestLen_marksIndex == 4)		crrtSelectingSlotIndex = (PUNSingleton.takingWeaponList != null && PUNSingleton.takingWeaponList.Count < 3) ? PUNSingleton.takingWeaponList.Count : -1;
			
			contentSize = content.GetComponent<RectTransform>().sizeDelta;
			// Width is cell width times item count, so the scroll area covers every item: 10 items
			// in 200-wide cells make it 2000 wide.
			content.GetComponent<RectTransform>().sizeDelta = new Vector2(content.cellSize.x * weaponItemList.Count, contentSize.y);
		}

		
		// Fills the attribute panel once at setup through the same Show call that item clicks use.
		panel_SelectedWeaponAttribute.Show(panelmain.gamemanager, 11001);


	}
	

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh(){

		
		// Every item's taken mark is cleared here and then redrawn from the shared list below.
		// weaponItemList must already exist, so Initial has to run first.
		for (int order_index = 0; order_index < weaponItemList.Count; order_index++) {
			weaponItemList[order_index].selected = false;

			weaponItemList[order_index].block.SetActive( false );
			weaponItemList[order_index].img_Icon.color = Color.white;
		}


		// Recreates the list after BttnClick_RemoveAllSelectedWeapon has set it to null.
		if(PUNSingleton.takingWeaponList == null)
			PUNSingleton.takingWeaponList = new List<TakingWeaponAttribute>();

		
		// Weapon rent is summed from scratch on each redraw. Hero rent is left as it was set
		// before.
		PUNSingleton.sumRentCost_Weapon = 0;

		if(PUNSingleton.takingWeaponList != null && PUNSingleton.takingWeaponList.Count > 0){

			int realTakingWeaponAmount = PUNSingleton.takingWeaponList.Count > 3 ? 3 : PUNSingleton.takingWeaponList.Count;

			for(int w = 0; w < realTakingWeaponAmount; w++){
				// Null entries become empty attributes, so the ObIndex reads later in this method
				// and elsewhere succeed.
				if(PUNSingleton.takingWeaponList[w] == null)
					PUNSingleton.takingWeaponList[w] = new TakingWeaponAttribute();


				if(crrtSelectingSlotIndex == w){
					BlockPanel[w].SetActive( true );
				}else{
					BlockPanel[w].SetActive( false );
				}

				
				if(PUNSingleton.takingWeaponList[w].ObIndex != 0){
					
					for (int w2 = 0; w2 < weaponItemList.Count; w2++) {
						int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( (int)PUNSingleton.takingWeaponList[w].ObIndex );
						int arrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( (int)PUNSingleton.takingWeaponList[w].ObIndex );

							// Career-forbidden weapons are neither drawn in their slot nor
							// charged.
							if(listIndex != -1)
							if(PUNSingleton.selectedGamePlay.gameplayType != GamePlayType.CAREER
							   || !panelmain.gamemanager.weapons[ listIndex ]._Forbit_InCareer ){
								
							if (weaponItemList[w2].ID == (int)PUNSingleton.takingWeaponList[w].ObIndex){
									weaponItemList[w2].selected = true;
									weaponItemList[w2].block.SetActive( true );
									weaponItemList[w2].img_Icon.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
									
									weaponIcon[w].gameObject.SetActive( true );
									weaponIcon[w].sprite = panelmain.gamemanager.weapons[ listIndex ]._weaponBase.FullBodyIcon;
									
									weaponColor[w].color = GamePlaySingleton.color_level[ (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl ];
									weaponColorBackground[w].color = GamePlaySingleton.color_level[ (int)PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl ];
									
									weaponLevel[w].text = StrUtil.GetText(FileType.Common, "等级") + (PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl + 1);
									
									weaponName[w].text = StrUtil.GetText(FileType.WeaponIntro, panelmain.gamemanager.weapons[ listIndex ]._weaponBase.FormalName);
									

									// Rent is charged only for weapons the player has not unlocked
									// and that are not the free claim. Two such picks costing 50
									// and 80 give 130.
									if (!PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd
									    && (PlayerGameDataSingleton.antiUserClaimInfo == null || (int)PlayerGameDataSingleton.antiUserClaimInfo.freeId != weaponItemList[w2].ID))
										PUNSingleton.sumRentCost_Weapon += panelmain.gamemanager.weapons[ listIndex ]._weaponRentCost;
								}
							}
						}// End of for
					
				}else{
					
					// An empty slot is blanked so an earlier pick's visuals do not linger.
					ClearWeaponSlot(w);
					
				}
				
			}
		}


		


		txt_RentCost.text = "" + (int)(PUNSingleton.sumRentCost_Hero + PUNSingleton.sumRentCost_Weapon);

		// The total turns red when the player's coins fall short. The same check blocks
		// BttnClick_GO.
		if(CurrencySingleton.antyScurrency.coin < (int)(PUNSingleton.sumRentCost_Hero + PUNSingleton.sumRentCost_Weapon) )
			txt_RentCost.color = Color.red;

		g_Next.SetActive((int)(PUNSingleton.sumRentCost_Hero + PUNSingleton.sumRentCost_Weapon) == 0); 
		g_Rent.SetActive((int)(PUNSingleton.sumRentCost_Hero + PUNSingleton.sumRentCost_Weapon) > 0);

		// Non-empty entries are counted over the whole list. The tip shows until there are three,
		// and the play button shows at exactly three.
		int realWeaponAmount = 0;
		foreach(TakingWeaponAttribute w in PUNSingleton.takingWeaponList)
			if(w.ObIndex != 0)
				realWeaponAmount ++;

		tips_PleaseSelectWeapon.SetActive( realWeaponAmount < 3);
		playButton.SetActive(realWeaponAmount == 3 );
	}
	
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_BackToSelectHero(){
		panelmain.ShowHeroPanel();
	}
	
	
	//***********************method*********************//
	

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_SelectWeapon(UIScrollItem_SelectWeapon weapon){

		// Clicks that turn the toggle off are ignored.
		if (!weapon.m_toggle.isOn) {
			return;
		}

		// The attribute preview opens even when no slot is free to take the weapon.
		panel_SelectedWeaponAttribute.gameObject.SetActive( true );
		panel_SelectedWeaponAttribute.Show(panelmain.gamemanager, weapon.ID);

		if (crrtSelectingSlotIndex >= 3) {
			return;
		}

		int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( weapon.ID );
		int arrayListIndex = panelmain.gamemanager.WeaponIndex_To_ArrayListIndex( weapon.ID );


		bool	_continue = false;

		// Owned weapons and the claimed free weapon pass. Any other weapon must be rentable, or a
		// tip is shown and the click stops.
		if(listIndex != -1){
			if(PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd
			   || (PlayerGameDataSingleton.antiUserClaimInfo != null && PlayerGameDataSingleton.antiUserClaimInfo.freeId == weapon.ID))
				_continue = true;
		}

		
		if(!_continue){

			if (!PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].unlckd
			    && !panelmain.gamemanager.weapons[listIndex]._weaponRentable ){

				TipsCenterManager.instance.ShowTips("抱歉，该武器不可租借");
				return ;
			}

		}
	
		
		// A weapon already in a slot is not added a second time.
		if(weapon.selected) return;

		if (panelmain.gamemanager.weapons[ panelmain.gamemanager.WeaponIndex_To_ListIndex(weapon.ID) ]._Forbit_InCareer 
		    && (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER)) return;

		// When the pointer equals the list length, an entry is appended first, so the write just
		// below has a slot at that index.
		if(crrtSelectingSlotIndex >= PUNSingleton.takingWeaponList.Count){
			TakingWeaponAttribute takingWeapon = new TakingWeaponAttribute();
			takingWeapon.ObIndex = weapon.ID;
			takingWeapon.ObLevel = PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl;
			PUNSingleton.takingWeaponList.Add(takingWeapon);
		}

		
		
		if(crrtSelectingSlotIndex >= 0 && PUNSingleton.takingWeaponList != null){
			
			if(PUNSingleton.takingWeaponList.Count > 0){

				PUNSingleton.takingWeaponList[crrtSelectingSlotIndex].ObIndex = weapon.ID;
				PUNSingleton.takingWeaponList[crrtSelectingSlotIndex].ObLevel = PlayerGameDataSingleton.antiplayergamedata_weapon[arrayListIndex].clvl;

				crrtSelectingSlotIndex ++;
			}
		}
		
		// Skips past slots that are already filled. With [A, 0, C], a pick fills slot 1, and the
		// pointer goes to 2 and then to 3, which blocks further picks until a slot is removed.
		while(crrtSelectingSlotIndex >= 0 
		      && crrtSelectingSlotIndex < PUNSingleton.takingWeaponList.Count
		      && PUNSingleton.takingWeaponList[crrtSelectingSlotIndex].ObIndex != 0)
			crrtSelectingSlotIndex ++;

		Refresh();
		
	}
	
	
	/// <summary>
	/// An empty slot: grey, no level, name or icon, and no model.
	/// </summary>
	void ClearWeaponSlot(int w){
		weaponColor[w].color = Color.grey;
		weaponColorBackground[w].color = Color.grey;
		weaponLevel[w].text = string.Empty;
		weaponName[w].text = string.Empty;
		weaponIcon[w].sprite = null;
		weaponIcon[w].gameObject.SetActive( false );
		
		if(weaponModel[w])
			Destroy( weaponModel[w] );
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_RemoveAllSelectedWeapon(){
		
		if(PUNSingleton.takingWeaponList != null){
			// The whole shared list is dropped; Refresh then starts a new empty one.
			PUNSingleton.takingWeaponList = null;
		}
		
		
		crrtSelectingSlotIndex = 0;

		for(int w = 0; w < 3; w ++)
			ClearWeaponSlot(w);

		foreach(UIScrollItem_SelectWeapon weapon in weaponItemList){

			weapon.selected = false;
		}
		
		Refresh();
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Remove1(){

		// Pads the list so that index 0 exists. Only slot 0 is emptied; the other slots are not
		// moved.
		if(PUNSingleton.takingWeaponList.Count < 1) PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute());

		foreach (UIScrollItem_SelectWeapon weapon in weaponItemList)
			if (weapon.ID == (int)PUNSingleton.takingWeaponList[0].ObIndex)
				weapon.selected = false;

		PUNSingleton.takingWeaponList[0].ObIndex = 0;
		crrtSelectingSlotIndex = 0;
		
		Refresh();
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Remove2(){
		
		while(PUNSingleton.takingWeaponList.Count < 2) PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute());

		foreach (UIScrollItem_SelectWeapon weapon in weaponItemList)
			if (weapon.ID == (int)PUNSingleton.takingWeaponList[1].ObIndex)
				weapon.selected = false;
		
		PUNSingleton.takingWeaponList[1].ObIndex = 0;
		
		// The pointer goes to the lowest empty slot among 0 and 1.
		if(PUNSingleton.takingWeaponList[0].ObIndex == 0)	crrtSelectingSlotIndex = 0;
		else	crrtSelectingSlotIndex = 1;
		
		Refresh();
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Remove3(){
		
		while(PUNSingleton.takingWeaponList.Count < 3) PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute());
		
		foreach (UIScrollItem_SelectWeapon weapon in weaponItemList)
			if (weapon.ID == (int)PUNSingleton.takingWeaponList[2].ObIndex)
				weapon.selected = false;
		
		PUNSingleton.takingWeaponList[2].ObIndex = 0;
		
		// The pointer goes to the lowest empty slot among 0 to 2. For example, [A, 0, x] after
		// removing x gives 1.
		if(PUNSingleton.takingWeaponList[0].ObIndex == 0)	crrtSelectingSlotIndex = 0;
		else if(PUNSingleton.takingWeaponList[1].ObIndex == 0)	crrtSelectingSlotIndex = 1;
		else crrtSelectingSlotIndex = 2;
		
		Refresh();
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_GO(){

		// Not enough coins for hero and weapon rent: a tip shows and the redraw colours the cost
		// red.
		if(CurrencySingleton.antyScurrency.coin < (int)(PUNSingleton.sumRentCost_Hero + PUNSingleton.sumRentCost_Weapon) ){
			TipsCenterManager.instance.ShowTips("金币不足");
			Refresh();
			return;
		}

		// A fresh AI manager with an empty AI list is in place before play starts.
		AIManagerSingleton.AI = new AIManager();
		AIManagerSingleton.AI.AIs = new List<AIBehaviourBase>();
		
		// The first empty slot flashes its tweener, and GO stops without starting play.
		for (int i = 0; i < PUNSingleton.takingWeaponList.Count; i++) {
			if(PUNSingleton.takingWeaponList[i].ObIndex == 0){
				tweener_weaponNotSelect[i].gameObject.SetActive( true );
				tweener_weaponNotSelect[i].enabled = true;
				return;
			}
		}


		// If a battle main panel exists in the scene, it is told that the choice is made.
		// Otherwise the game manager starts play.
		if(FindObjectOfType(typeof(UIPanel_BattleMain))){
			UIPanel_BattleMain battleMain = (UIPanel_BattleMain)FindObjectOfType(typeof(UIPanel_BattleMain));
			battleMain.OnSelectedHeroAndWeapon();
		}else
			panelmain.gamemanager.StartToPlay();
		
		// The pool preload reads entries 0 to 2, so it needs three entries in the shared list.
		if(GamePlaySingleton.b_enableSpawnPool){
			if(GamePlaySingleton.b_EnableObjectPoolOnCareer 
			   && PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.CAREER){
				ObjectPoolController.instance.CreatePools_Career();
			}
			
			int[] takingWeaponIndex = new int[]{(int)PUNSingleton.takingWeaponList[0].ObIndex,
				(int)PUNSingleton.takingWeaponList[1].ObIndex,
				(int)PUNSingleton.takingWeaponList[2].ObIndex};
			
			int[] takingWeaponLevel = new int[]{(int)PUNSingleton.takingWeaponList[0].ObLevel,
				(int)PUNSingleton.takingWeaponList[1].ObLevel,
				(int)PUNSingleton.takingWeaponList[2].ObLevel};
			
			ObjectPoolController.instance.ObjectPoolPreload(takingWeaponIndex, takingWeaponLevel);
		}
		
		// The chosen list is handed to PUNSingleton before the panel closes.
		PUNSingleton.SetTakingWeaponList();
		panelmain.BttnClick_Exit();
		
	}
	
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_CloseSelectedWeaponAttribute(){
		panel_SelectedWeaponAttribute.gameObject.SetActive( false );
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Label_All(){
		// Shows every weapon item, undoing any range filter.
		if(weaponItemList != null){

			int shown = 0;
			for (int q = 0; q < weaponItemList.Count; q++) {
				weaponItemList[q].gameObject.SetActive( true );
				shown ++;
			}

		}
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Label_Near(){

		if(weaponItemList != null){
			
			int shown = 0;
			for (int q = 0; q < weaponItemList.Count; q++) {
				int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( weaponItemList[q].ID );

				// Shows only weapons good at NEAR range and hides the rest. The Middle and Far
				// filters work the same way.
				if(panelmain.gamemanager.weapons[listIndex]._weaponGoodAt == GoodAtDistance.NEAR){
					weaponItemList[q].gameObject.SetActive( true );
					shown ++;
				}else
					weaponItemList[q].gameObject.SetActive( false );

			}
			
		}
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Label_Middle(){
		
		if(weaponItemList != null){
			
			int shown = 0;
			for (int q = 0; q < weaponItemList.Count; q++) {
				int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( weaponItemList[q].ID );
				
				// Shows only weapons good at MIDDLE range and hides the rest.
				if(panelmain.gamemanager.weapons[listIndex]._weaponGoodAt == GoodAtDistance.MIDDLE){
					weaponItemList[q].gameObject.SetActive( true );
					shown ++;
				}else
					weaponItemList[q].gameObject.SetActive( false );
				
			}
			
		}
	}

	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_Label_Far(){
		
		if(weaponItemList != null){
			
			int shown = 0;
			for (int q = 0; q < weaponItemList.Count; q++) {
				int listIndex = panelmain.gamemanager.WeaponIndex_To_ListIndex( weaponItemList[q].ID );
				
				// Shows only weapons good at FAR range and hides the rest.
				if(panelmain.gamemanager.weapons[listIndex]._weaponGoodAt == GoodAtDistance.FAR){
					weaponItemList[q].gameObject.SetActive( true );
					shown ++;
				}else
					weaponItemList[q].gameObject.SetActive( false );
				
			}
			
		}
	}

}
