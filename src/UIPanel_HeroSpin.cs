using UnityEngine;

/// <summary>
/// The stand on which a screen shows a hero or weapon model: the screens put the model under
/// target and keep it in crrtHeroModel. InitialRot turns the stand back to the way it faced at the
/// start.
/// </summary>
public class UIPanel_HeroSpin : MonoBehaviour
{
	public Transform target;
	[HideInInspector]
	public Transform crrtHeroModel;

	private Quaternion initialRotation;
	private bool b_initialized;

	void Awake()
	{
		SaveInitialRot();
	}

	void SaveInitialRot()
	{
		if (!b_initialized)
		{
			initialRotation = target.localRotation;
			b_initialized = true;
		}
	}

	/// <summary>
	/// resetRotation false keeps the stand as it is (the weapon screen turns to the next weapon
	/// without turning the stand back).
	/// </summary>
	public void InitialRot(bool resetRotation)
	{
		SaveInitialRot();
		if (resetRotation)
		{
			target.localRotation = initialRotation;
		}
	}
}
