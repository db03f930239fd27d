/// <summary>
/// The name is the root tag (HeroMainController), so Friend, Enemy and Middle keep their names.
/// Friend is 0, so a hero whose camp is never set (online heroes of players) reads as Friend, as
/// the local player is. MySide, Blue and Player are the local side, the same value as Friend, and
/// stand after it so that Friend stays the name printed.
/// </summary>
public enum PlayerCamp
{
	Friend,
	Enemy,
	Middle,
	MySide = Friend,
	Blue = Friend,
	Player = Friend
}
