/*
 * Serializable group of one hero's avatar, life-count text, and show/hide objects.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UIPanel_RENBEVIA_3V3_HeroDeaths
{
    public Image img_Avatar;
    public Text txt_LifeNum;
    public GameObject show, hide;
}
