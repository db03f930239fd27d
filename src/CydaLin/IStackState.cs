namespace CydaLin
{
	/// <summary>
	/// A state on a stack state machine; the machine updates the state on top.
	/// </summary>
	public interface IStackState
	{
		void UpdateState(float deltaTime);
	}
}
