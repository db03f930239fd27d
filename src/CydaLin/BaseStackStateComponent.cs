using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// A state that lives on a game object; a subclass does its work in UpdateState.
	/// </summary>
	public class BaseStackStateComponent : MonoBehaviour, IStackState
	{
		public virtual void UpdateState(float deltaTime)
		{
		}
	}
}
