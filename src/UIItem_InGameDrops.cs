/*
 * Holds Inspector-assigned references for one in-game drop entry and has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIItem_InGameDrops : MonoBehaviour
{
    public int m_index;
    public Image img_dropIcon;
    public Text txt_dropName;
    public Text txt_dropLevel;
    public Text txt_dropNum;
    public GameObject panel_RemoveMode;
}
