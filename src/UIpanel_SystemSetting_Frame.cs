/*
 * Frame rate setting with three options: 30, 60 and uncapped. Each option applies the rate to
 * Unity, stores it in SystemSingleton.m_FrameQuality, calls SetFrameQuality and shows only its own
 * selection marker.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using MAD.REPLAY;

public class UIpanel_SystemSetting_Frame : MonoBehaviour {

	public GameObject selected_Default_30;
	public GameObject selected_High_60;
	public GameObject selected_Fastest;

	void Start () {
		// Reflects the current rate when the panel opens; any other value, including -1 from the
		// fastest option, leaves the markers as they are in the scene.
		if(Application.targetFrameRate == 30)
			BttnClick_Default_30();
		else if (Application.targetFrameRate == 60)
			BttnClick_High_60();
	}

	[SkipRename] public void BttnClick_Default_30()
	{
		Application.targetFrameRate = 30;
		SystemSingleton.m_FrameQuality = 30;
		SystemSingleton.SetFrameQuality();
		selected_Default_30.SetActive(true);
		selected_High_60.SetActive(false);
		selected_Fastest.SetActive(false);
	}

	[SkipRename] public void BttnClick_High_60()
	{
		Application.targetFrameRate = 60;
		SystemSingleton.m_FrameQuality = 60;
		SystemSingleton.SetFrameQuality();
		selected_Default_30.SetActive(false);
		selected_High_60.SetActive(true);
		selected_Fastest.SetActive(false);
	}

	[SkipRename] public void BttnClick_Fastest()
	{
		// A value of -1 makes Unity use the platform's default rate instead of a fixed target.
		Application.targetFrameRate = -1;
		SystemSingleton.m_FrameQuality = -1;
		SystemSingleton.SetFrameQuality();
		selected_Default_30.SetActive(false);
		selected_High_60.SetActive(false);
		selected_Fastest.SetActive(true);
	}
}
