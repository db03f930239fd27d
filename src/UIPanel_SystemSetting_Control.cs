/*
 * Mirrors the auto-target setting in a switcher on open. On each toggle it writes the switcher's
 * state back and saves it.
 */
using UnityEngine;

public class UIPanel_SystemSetting_Control : MonoBehaviour
{
    public UIButtonSwitcher switcher_AutoLock;

    void Start()
    {
        switcher_AutoLock.Refresh(ControllerSingleton.autoSelectTarget);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_AutoLock(UIButtonSwitcher switcher)
    {
        ControllerSingleton.autoSelectTarget = switcher.isOn;
        ControllerSingleton.SaveAutoSelectTarget();
    }
}
