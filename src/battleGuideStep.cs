/// <summary>
/// A step of the story guide in a battle, handed to PlayerGuideBattleManager.Show when a career
/// zone opens or is finished: the words shown and for how long. A step without words shows
/// nothing. The tutorial level's closing step ends the level once it has been shown.
/// </summary>
[System.Serializable]
public class battleGuideStep
{
	public string content;
	public float showTime = 3f;
	public bool b_finishLevel;
}
