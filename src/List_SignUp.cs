using UnityEngine;

/// <summary>
/// The rewards of the seven days of the sign-in.
/// </summary>
public class List_SignUp : MonoBehaviour {
	public SignUpBase[] signUp;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.signUp = this.signUp;
	}
}
