/*
 * Holds the root manager that detector subclasses use, set through InitialRootManager.
 */
using UnityEngine;

public class BaseDetector : MonoBehaviour {
	[HideInInspector] public BaseRootManager baseRootManager;

	public void InitialRootManager(BaseRootManager baseRootManager)
	{
		this.baseRootManager = baseRootManager;
	}
}
