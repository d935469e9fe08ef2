/*
 * Serializable settings tree rooted in the Configurator ScriptableObject. The tree groups general
 * settings (fonts, slot sprites, a link prefab, game and player data), card settings per card
 * family and settings per scene. Each node is a plain serializable class, so Unity stores it
 * inline inside the Configurator asset instead of as a separate asset.
 */
using UnityEngine;

/// <summary>
/// Three fonts split text by role (standard, long and title), alongside the slot-type sprites, link
/// prefab and shared game and player data.
/// </summary>
[System.Serializable]
public class GeneralSettings
{
    public Font standardText;
    public Font longText;
    public Font titleText;
    public Sprite[] slotTypeSprite;
    public GameObject linkPrefabReference;
    public GameData gameData;
    public PlayerData playerData;
}


[System.Serializable]
public class AbilityCardsSettings
{
    
}

[System.Serializable]
public class EquipmentCardsSettings
{
    
}

[System.Serializable]
public class MonsterCardsSettings
{
    
}

[System.Serializable]
public class MonsterAbilityCardsSettings
{
    
}

[System.Serializable]
public class TrapCardsSettings
{
    
}

/// <summary>
/// One settings object per card family: ability, equipment, monster, monster ability and trap.
/// </summary>
[System.Serializable]
public class CardSettings
{
    public AbilityCardsSettings abilityCardsSettings;
    public EquipmentCardsSettings EquipmentCardsSettings;
    public MonsterCardsSettings monsterCardsSettings;
    public MonsterAbilityCardsSettings monsterAbilityCardsSettings;
    public TrapCardsSettings trapCardsSettings;
}

[System.Serializable]
public class PreloadingSettings
{
    
}

[System.Serializable]
public class InnSettings
{
    
}

[System.Serializable]
public class DeckBuilderSettings
{
    /// <summary>
    /// Sprites used to fill links in the deck builder scene.
    /// </summary>
    public Sprite[] linkFillers;
}
[System.Serializable]
public class InventoryShopSettings
{
    
}
[System.Serializable]
public class TalentsSettings
{
    
}

[System.Serializable]
public class DungeonChooseSettings
{
    
}

[System.Serializable]
public class DungeonGameSettings
{
    
}

/// <summary>
/// One settings object per scene, from preloading through the dungeon game.
/// </summary>
[System.Serializable]
public class ScenesSettings
{
    public PreloadingSettings preloadingSettings;
    public InnSettings innSettings;
    public DeckBuilderSettings deckBuilderSettings;
    public InventoryShopSettings inventoryShopSettings;
    public TalentsSettings talentsSettings;
    public DungeonChooseSettings dungeonChooseSettings;
    public DungeonGameSettings dungeonGameSettings;
}

public class Configurator : ScriptableObject
{
    public GeneralSettings generalSettings;
    public CardSettings cardSettings;
    public ScenesSettings scenesSettings;
}
