using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the kill feed: killer and victim with their avatars. The line removes itself after
/// showTime seconds.
/// </summary>
public class UIItem_BattleKillStatus : MonoBehaviour
{
	public Text txt_KillerName;
	public Text txt_DeathName;
	public Image img_KillerAvatar;
	public Image img_DeathAvatar;
	public float showTime = 3f;

	/// <summary>
	/// isfriend tells which side made the kill; the friend and enemy lines are separate templates,
	/// so it changes nothing here.
	/// </summary>
	public void SetData(string killername, string deathname, Sprite killeravatar, Sprite deathavatar, bool isfriend)
	{
		txt_KillerName.text = killername;
		txt_DeathName.text = deathname;
		img_KillerAvatar.sprite = killeravatar;
		img_DeathAvatar.sprite = deathavatar;
		Destroy(gameObject, showTime);
	}
}
