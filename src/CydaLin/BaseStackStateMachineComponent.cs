using System.Collections.Generic;
using UnityEngine;

namespace CydaLin
{
	/// <summary>
	/// A stack of states: the top one is current and is the one updated. Pushing tells
	/// OnStateChanged which state was current and which is now.
	/// </summary>
	public class BaseStackStateMachineComponent : MonoBehaviour
	{
		readonly List<IStackState> states = new List<IStackState>();

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		IStackState currentState
		{
			get { return states.Count > 0 ? states[states.Count - 1] : null; }
		}

		public void PushStateComponent(BaseStackStateComponent state)
		{
			IStackState prev = currentState;
			states.Add(state);
			OnStateChanged(prev, state);
		}

		public void UpdateState(float deltaTime)
		{
			if (currentState != null)
				currentState.UpdateState(deltaTime);
		}

		protected virtual void OnStateChanged(IStackState prevState, IStackState currentState)
		{
		}
	}
}
