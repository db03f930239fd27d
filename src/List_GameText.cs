using UnityEngine;

/// <summary>
/// Game texts: the "I want" guides and how many loading tips (IntroText_0 ...) there are.
/// </summary>
public class List_GameText : MonoBehaviour {
	public BaseGuide[] guides;
	public int IntroTextKeyNum;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.guides = this.guides;
		gamemanager.IntroTextKeyNum = this.IntroTextKeyNum;
	}
}
