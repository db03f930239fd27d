/*
 * Applies a fixed sorting order on Start: as an overriding Canvas when isUI is set, otherwise to
 * every Renderer on this object and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

	public int order;
    public bool isUI = true;

    void Start ()
	{
        if(isUI)
        {
		    Canvas canvas = GetComponent< Canvas> ();
            if (canvas == null)
                canvas = gameObject.AddComponent<Canvas>();
		        // Runs whether the Canvas was found or added, so the object always sorts by its
		        // own order.
		        canvas.overrideSorting = true;
		        canvas.sortingOrder = order;   
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (var t in renderers)
                t.sortingOrder = order;
        }
	}
}
