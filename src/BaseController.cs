/*
 * Base class for character components: it keeps the BaseRootManager passed to InitialRootManager
 * and offers empty overridable lifecycle hooks.
 */
using UnityEngine;

public class BaseController : MonoBehaviour {
	[HideInInspector] public BaseRootManager baseRootManager;

	public void InitialRootManager(BaseRootManager baseRootManager){
		this.baseRootManager = baseRootManager;
	}

	public virtual void Inherit_Start(){}
	public virtual void Inherit_Update(){}
	public virtual void Inherit_FixedUpdate(){}
}
