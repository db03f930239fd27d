/*
 * Holds the user name and password that UIPanel_JustForMe.BttnClick_Login reads.
 */
using UnityEngine;
using Beebyte.Obfuscator;

public class UIitem_JustForMe : MonoBehaviour {

    [SkipRename]
    public string uun;
    [SkipRename]
    public string psw;
}
