/*
 * Each button jumps the help scroll view to one point: 1 and 0 are the two ends of the range, and
 * 0.5 is the middle.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Help : MonoBehaviour {
    public Scrollbar scrollbar;

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Network() 
    {
        scrollbar.value = 1;
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_CupTier()
    {
        scrollbar.value = 0.5f;
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Balance()
    {
        scrollbar.value = 0;
    }
}
