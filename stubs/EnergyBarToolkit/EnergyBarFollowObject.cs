// Stand-in for Energy Bar Toolkit (not served on NuGet): EnergyBarFollowObject keeps the object
// the bar follows on screen; there is no screen here, so nothing moves.
using UnityEngine;

namespace EnergyBarToolkit
{
	public class EnergyBarFollowObject : MonoBehaviour
	{
		public GameObject followObject;
	}
}
