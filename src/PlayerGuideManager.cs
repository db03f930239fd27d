using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The new-player guide of the menu: for the guide step the player is at, the hand points at the
/// button its GuideBase names (hierarchyPath) with the step's description; with no such button
/// showing, the hand and description hide. The menu checks it as it opens.
/// </summary>
public class PlayerGuideManager : MonoBehaviour {
	[SerializeField][Header("----------------按NewPlayerGuide步骤排列")]
	public GuideBase[] guides;
	public Transform guide_hand;
	public Text txt_description;

	void Start () {
		MenuTips.RefreshGuides ();
	}

	public void CheckGuideStep () {
		int step = (int)PlayerGuideSingleton.playerGuideStep;
		GameObject target = null;
		if (step < guides.Length && !string.IsNullOrEmpty (guides [step].hierarchyPath)) {
			target = GameObject.Find (guides [step].hierarchyPath);
		}
		guide_hand.gameObject.SetActive (target != null);
		txt_description.gameObject.SetActive (target != null && !string.IsNullOrEmpty (guides [step].description));
		if (target == null) {
			return;
		}

		GuideBase guide = guides [step];
		guide_hand.position = target.transform.position;
		guide_hand.localScale = new Vector3 (guide.b_reverseHand ? -1f : 1f, 1f, 1f);
		txt_description.text = guide.description;
		if (guide.b_forcePosition) {
			txt_description.transform.localPosition = guide.descriptionPos;
		}
	}
}
