using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero table: every hero with its skins, stats per level and costs.
/// </summary>
public class List_CharacterSkill : MonoBehaviour {
	public List<CharacterListBase> characters;
	public CharacterMaxAttributeBase characterMaxAttribute;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.characters = this.characters;
		gamemanager.characterMaxAttribute = this.characterMaxAttribute;
	}
}
