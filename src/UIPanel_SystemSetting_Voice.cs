/*
 * Shows the stored volume on a scrollbar. On each change it applies the value as the global
 * AudioListener volume and saves it; both use the 0 to 1 range.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_SystemSetting_Voice : MonoBehaviour
{
    public Scrollbar scroll_Voice;

    void Start()
    {
        scroll_Voice.value = SystemSingleton.m_Voice;
    }

    [Beebyte.Obfuscator.SkipRename]
    public void OnSliderValueChanged()
    {
        SystemSingleton.m_Voice = scroll_Voice.value;
        AudioListener.volume = SystemSingleton.m_Voice;
        SystemSingleton.SetVoice();
    }
}
