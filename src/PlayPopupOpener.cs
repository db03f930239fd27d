/*
 * Spawns the popup under the canvas, opens it and passes it starsObtained.
 */
using UnityEngine;

public class PlayPopupOpener : PopupOpener {
	public int starsObtained;

	public override void OpenPopup()
	{
		GameObject popup = (GameObject)Instantiate(this.popupPrefab);
		popup.SetActive(true);
		popup.transform.localScale = Vector3.zero;
		// Passing false keeps local transform values, so the zero scale survives parenting.
		popup.transform.SetParent(this.m_canvas.transform, false);
		
		PlayPopup popupComponent = popup.GetComponent<PlayPopup>();
		popupComponent.Open(null, false);
		popupComponent.SetAchievedStars(this.starsObtained);
	}
}
