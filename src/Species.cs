/// <summary>
/// BaseRootManager.playerSpecies. MAGICALGIRL (melee weapon) and _2D (narrower hit gate) are
/// species of their own.
/// </summary>
public enum Species
{
	Hero,
	Boss,
	Monster,
	Member,
	Chicken_King,
	MAGICALGIRL,
	_2D
}
