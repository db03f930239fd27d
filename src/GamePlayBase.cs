/// <summary>
/// The match chosen: game mode, battle name and player format.
/// </summary>
[System.Serializable]
public class GamePlayBase
{
	public GamePlayType gameplayType;
	public BattleNameType battlenameType;
	public MultiplePlayerType multiPlayerType;
}
