/// <summary>
/// How far a card is collected: the slider value and the text shown with it.
/// </summary>
[System.Serializable]
public class CardStatus
{
	public float sliderStatus;
	public string textStatus;
}
