/*
 * Opens the declaration popup from the fiftieth click on, once for every click after that.
 */
using UnityEngine;

public class UIButton_MultiplePointOnStar : MonoBehaviour {

	public GameObject panel_declare;
	int num = 0;
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick()
	{
		num ++;
		if (num >= 50)
			UIMethods.OpenPopUp (panel_declare, null, false);
	}
	
}
