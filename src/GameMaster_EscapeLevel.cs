using UnityEngine;

namespace Qualara.GamePlay.Escape
{
	/// <summary>
	/// Master of the escape level: keeps track of the loot box the local player stands by
	/// (crrtApproachedBox, null when none), tells the escape panel when the player comes to a box or
	/// leaves it, and takes items the player puts back into the box.
	/// </summary>
	public class GameMaster_EscapeLevel : MonoBehaviour {

		[HideInInspector] public InteractableProp crrtApproachedBox;

		UIPanel_Escape uipanel_escape;
		InteractableProp[] boxes;

		void Start () {
			uipanel_escape = (UIPanel_Escape)FindObjectOfType (typeof(UIPanel_Escape));
			boxes = (InteractableProp[])FindObjectsOfType (typeof(InteractableProp));
		}

		void Update () {
			if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished) {
				return;
			}

			Transform player = null;
			if (GamePlaySingleton.mainplayerroot) {
				player = GamePlaySingleton.mainplayerroot.m_Character;
			} else if (GamePlaySingleton.m_baseRootManager) {
				player = GamePlaySingleton.m_baseRootManager.m_CharacterMain;
			}
			if (!player) {
				return;
			}

			// The nearest box in reach of the player.
			InteractableProp nearest = null;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < boxes.Length; i++) {
				if (boxes [i] && boxes [i].b_interactable) {
					float distance = Vector3.Distance (player.position, boxes [i].transform.position);
					if (distance <= boxes [i].playerApproachDistance && distance < nearestDistance) {
						nearest = boxes [i];
						nearestDistance = distance;
					}
				}
			}

			if (nearest == crrtApproachedBox) {
				return;
			}
			if (crrtApproachedBox) {
				uipanel_escape.OnPlayerLeave ();
			}
			crrtApproachedBox = nearest;
			if (crrtApproachedBox) {
				uipanel_escape.OnPlayerApproached ();
			}
		}

		/// <summary>
		/// Puts the item into the first empty slot of the current box (ObIndex 0), or a new one while
		/// the box holds fewer than m_maxContent; false, with the full-box tip, when there is no room.
		/// </summary>
		public bool AddDropToCurrentBox (TakingHeroSkillAttribute drop) {
			bool added = false;
			for (int i = 0; i < crrtApproachedBox.m_drops.Count; i++) {
				if (crrtApproachedBox.m_drops [i].ObIndex == 0) {
					crrtApproachedBox.m_drops [i] = drop;
					added = true;
					break;
				}
			}
			if (!added && crrtApproachedBox.m_drops.Count < crrtApproachedBox.m_maxContent) {
				crrtApproachedBox.m_drops.Add (drop);
				added = true;
			}

			if (added) {
				uipanel_escape.OnBoxOpen ();
			} else {
				uipanel_escape.Tips_BoxIsFull ();
			}
			return added;
		}
	}
}
