/*
 * Quality setting with low and good options. Start calls GetQuality and reapplies
 * SystemSingleton.m_Quality. Each option sets Unity's quality level, stores the index and calls
 * SetQuality.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using MAD.REPLAY;

public class UIpanel_SystemSetting_Quality : MonoBehaviour {

	public GameObject select_good;
	public GameObject select_low;
	void Start () {
		SystemSingleton.GetQuality();
		// Only levels 0 and 1 are handled; any other stored value applies nothing and leaves both
		// markers unchanged.
		if(SystemSingleton.m_Quality == 0)
			BttnClick_Quality_Low(SystemSingleton.m_Quality);
		else if (SystemSingleton.m_Quality == 1)
			BttnClick_Quality_Good(SystemSingleton.m_Quality);



	}
	
	void Reset()
	{
		select_good.SetActive(false);
		select_low.SetActive(false);
	}

	[SkipRename] public void BttnClick_Quality_Good(int index)
	{
		Reset();
		
		select_good.SetActive(true);
		
		QualitySettings.SetQualityLevel(index,true);
		SystemSingleton.m_Quality = index;
		SystemSingleton.SetQuality();
	}

	[SkipRename] public void BttnClick_Quality_Low(int index)
	{
		Reset();
		
		select_low.SetActive(true);
		
		QualitySettings.SetQualityLevel(index,true);
		SystemSingleton.m_Quality = index;
		SystemSingleton.SetQuality();
	}
}
