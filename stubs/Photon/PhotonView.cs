// Stand-in for Photon PUN classic 1.x (not served on NuGet): PhotonView and the two view components the files
// touch. Runs locally: RPCs go to the view's own scripts (see PhotonNetwork.cs), nothing over a network.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	[SerializeField] int viewIdField;
	[SerializeField] int ownerId;
	/// <summary>The components whose OnPhotonSerializeView is called each frame (set up with the scene).</summary>
	public List<Component> ObservedComponents = new List<Component>();
	bool didAwake;

	/// <summary>viewID / 1000 is the owner's actor number; 0 is a scene view, owned by the master client.</summary>
	public int viewID
	{
		get { return viewIdField; }
		set
		{
			if (didAwake)
				PhotonNetwork.Unregister(this);
			SetId(value);
			if (didAwake && value != 0)
				PhotonNetwork.Register(this);
		}
	}

	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || PhotonNetwork.isMasterClient; }
	}

	public PhotonView photonView
	{
		get { return this; }
	}

	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	public static PhotonView Get(GameObject gameObj)
	{
		return gameObj.GetComponent<PhotonView>();
	}

	public void TransferOwnership(PhotonPlayer newOwner)
	{
		ownerId = newOwner.ID;
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.RPC(this, methodName, target, parameters);
	}

	internal void SetId(int id)
	{
		viewIdField = id;
		ownerId = id / 1000;
	}

	void Awake()
	{
		if (viewIdField != 0)
			PhotonNetwork.Register(this);
		didAwake = true;
	}

	void OnDestroy()
	{
		PhotonNetwork.Unregister(this);
	}
}

/// <summary>Synchronises a transform with remote players; there are none here, so it only has its enabled flag.</summary>
public class PhotonTransformView : MonoBehaviour
{
}

/// <summary>PUN's traffic statistics window; nothing is drawn here (no renderer), it only has its enabled flag.</summary>
public class PhotonStatsGui : MonoBehaviour
{
}
