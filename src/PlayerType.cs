/// <summary>
/// Player is 0, so a hero whose type is never set (online heroes) reads as Player. The other
/// hero spellings are the same value: each is read where a hero of either rig is meant, often
/// narrowed by b_IamAI or by the main root. Robot is what HeroMainController gives a unit that is
/// not player-controlled, which NPCSpawnerController spawns as NPCs, so it is NPC.
/// </summary>
public enum PlayerType
{
	Player,
	NPC,
	Boss,
	Monster,
	Hero = Player,
	PLAYER = Player,
	MainPlayer = Player,
	MAIN = Player,
	SELF_PLAYER = Player,
	MyCharacter = Player,
	Human = Player,
	Role = Player,
	PLAYER_ON_SINGLE = Player,
	Robot = NPC
}
