/*
 * On start, finds the game manager if none is set and opens the disconnect popup when the device
 * reports no internet reachability. It then fills crrtMode from the selected battle type if the
 * inspector left it empty.
 */
using UnityEngine;

public class Serve_RefreshCurrentPlayMode : MonoBehaviour 
{	
	public string crrtMode;

    CC_GameManager gamemanager;
    public GameObject panel_NetworkDisconnect;

    // Use this for initialization
	void Start () 
	{
        if (gamemanager == null)
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }

        RefreshCrrtPlayMode();
	}

    void RefreshCrrtPlayMode()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable && panel_NetworkDisconnect != null)
        {
            UIMethods.OpenPopUp(panel_NetworkDisconnect, null, false);
        }

        if (string.IsNullOrEmpty(crrtMode))
        {
            crrtMode = PUNSingleton.selectedGamePlay.battlenameType.ToString();
        }
    }
}
