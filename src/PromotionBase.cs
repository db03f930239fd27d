/// <summary>
/// A promotion pack: a hero, a weapon and skins (ids and numbers), diamonds and slot-machine pulls,
/// sold until EndTime.
/// </summary>
[System.Serializable]
public class PromotionBase
{
	public NumberBase hero;
	public NumberBase weapon;
	public NumberBase[] houtlook;
	public int diamondGet;
	public int tigerMachineGet;
	public string EndTime;
}
