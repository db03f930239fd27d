using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws what an egg (chest) gives, from the chest table. An egg kind (a chest spawner,
/// CC_GameManager.chestSpawnInDifference) holds chests for different cup ranges; a chest's loots
/// each name a card pack (ChestPrefab) with one card set per VIP level. Every absolute loot drops,
/// every possible loot drops with its chance (loot, 0 to 1). From the pack's card set for the
/// player's VIP level, selectNumberLoot.Length different cards are picked at random, and a number
/// of fragments drawn from dropFragmentNumRange is shared among them by the selectNumberLoot
/// weights (the last card takes what rounding leaves).
/// </summary>
public class ChestDropManager : MonoBehaviour
{
	public static ChestDropManager instance;

	private int crrtSpawnerIndex;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Chooses the egg kind at listindex; false when there is none. Its chests are numbered in
	/// order (Chest._chestIndex).
	/// </summary>
	public bool GetTheChestSpawner(int listindex, CC_GameManager gamemanager)
	{
		if (listindex < 0 || listindex >= gamemanager.chestSpawnInDifference.Length)
			return false;
		crrtSpawnerIndex = listindex;
		Chest[] chests = gamemanager.chestSpawnInDifference[listindex].chests;
		for (int i = 0; i < chests.Length; i++)
		{
			chests[i]._chestIndex = i;
		}
		return true;
	}

	/// <summary>
	/// The chest a chest id names: id % 100 is its number in the egg kind, from 1; null past the
	/// last.
	/// </summary>
	public Chest RequestTheChest(CC_GameManager gamemanager, int chestSpawnerID)
	{
		Chest[] chests = gamemanager.chestSpawnInDifference[crrtSpawnerIndex].chests;
		int number = chestSpawnerID % 100;
		return number <= chests.Length ? chests[number - 1] : null;
	}

	/// <summary>
	/// The chest whose cup range (min &lt;= cups &lt; max) holds the player's cups; null if none.
	/// </summary>
	public Chest RequestAChest(CC_GameManager gamemanager)
	{
		int cups = PlayerSingleton.antiplayerbasedata.btpwr;
		Chest[] chests = gamemanager.chestSpawnInDifference[crrtSpawnerIndex].chests;
		for (int i = 0; i < chests.Length; i++)
		{
			if (cups >= chests[i]._CupRange.min && cups < chests[i]._CupRange.max)
				return chests[i];
		}
		return null;
	}

	/// <summary>
	/// Opens chest chestIndex of the chosen egg kind: the cards it gives.
	/// </summary>
	public List<Drops> RequestAnEgg(int chestIndex, CC_GameManager gamemanager)
	{
		Chest chest = gamemanager.chestSpawnInDifference[crrtSpawnerIndex].chests[chestIndex];
		List<Drops> drops = new List<Drops>();
		for (int i = 0; i < chest._AbsoLoot.Length; i++)
		{
			AddCards(chest._AbsoLoot[i], false, drops);
		}
		for (int i = 0; i < chest._PossibLoot.Length; i++)
		{
			if (Random.Range(0f, 1f) < chest._PossibLoot[i].loot)
				AddCards(chest._PossibLoot[i], true, drops);
		}
		return drops;
	}

	void AddCards(Loot loot, bool possibleLoot, List<Drops> drops)
	{
		CardBase cards = CardsForVIPLevel(loot.prefab.cards, PlayerSingleton.antiplayerbasedata.viplevel);

		List<Drops> selected = new List<Drops>();
		while (selected.Count < cards.selectNumberLoot.Length)
		{
			Drops card = cards.drops[Random.Range(0, cards.drops.Length)];
			if (!selected.Contains(card))
				selected.Add(card);
		}

		float allWeight = 0;
		for (int i = 0; i < cards.selectNumberLoot.Length; i++)
		{
			allWeight += cards.selectNumberLoot[i];
		}
		int total = Random.Range(cards.dropFragmentNumRange.min, cards.dropFragmentNumRange.max);
		int given = 0;
		for (int i = 0; i < selected.Count; i++)
		{
			int num = i < selected.Count - 1 ? (int)(cards.selectNumberLoot[i] * total / allWeight) : total - given;
			given += num;
			if (num > 0)
			{
				drops.Add(new Drops()
				{
					_uniqueIndex = selected[i]._uniqueIndex,
					_cardDropRarity = selected[i]._cardDropRarity,
					_dropType = selected[i]._dropType,
					m_dropNum = num,
					m_VIPlevel = cards.VIPLevel,
					b_possibleLoot = possibleLoot,
				});
			}
		}
	}

	/// <summary>
	/// The card set of the highest VIP level not above the player's (regular players: level 0).
	/// </summary>
	static CardBase CardsForVIPLevel(CardBase[] cardsets, int viplevel)
	{
		CardBase best = cardsets[0];
		for (int i = 1; i < cardsets.Length; i++)
		{
			if (cardsets[i].VIPLevel <= viplevel && (best.VIPLevel > viplevel || cardsets[i].VIPLevel > best.VIPLevel))
				best = cardsets[i];
		}
		return best;
	}
}
