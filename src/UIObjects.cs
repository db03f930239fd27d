/*
 * Each time this object is enabled, it looks up a Trigger_SendTrackingData component on the same
 * object and, if one is attached, calls its SendData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjects : MonoBehaviour {

    public Trigger_SendTrackingData trackingdata;

    void OnEnable () 
    {

        if (gameObject.activeSelf)
        {
            trackingdata = GetComponent <Trigger_SendTrackingData > ();

            // The lookup is redone on every enable, and nothing is sent when no such component is
            // attached.
            if (trackingdata)
            {
                trackingdata.SendData();
            }
        }		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
}
