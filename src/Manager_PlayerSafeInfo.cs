/*
 * Forwards nickname-update success and failure callbacks to the panel set through the public panel
 * field.
 */
using UnityEngine;

public class Manager_PlayerSafeInfo : MonoBehaviour
{
	
    public UIPanel_PlayerSafeInfo panel;
	private CC_GameManager gamemanager;

    // Use this for initialization
    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
    }

    public void ChangeNickName(string newnickname)
    {
    }

    public void OnUpdateNickNameSuccess()
    {
        panel.OnUpdateNickNameSuccess();
    }

    public void OnUpdateNickNameFailed()
    {
        panel.OnUpdateNickNameFailed();
    }
}
