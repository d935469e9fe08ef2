/*
 * Groups the six game-data sections. Its public fields have no setters, so assigning one fires no
 * save topic.
 */
using System;
using UnityEngine;

[Serializable]
public class GameData
{
	public InnData innData;
	public DeckBuilderData deckBuilderData;
	public InventoryShopData inventoryShopData;
	public TalentsData talentsData;
	public DungeonChooseData dungeonChooseData;
	public DungeonGameData dungeonGameData;

	public GameData() { }
}
