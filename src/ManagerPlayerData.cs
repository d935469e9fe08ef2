/*
 * Owns the live game and player save data, taking it from the PlayerDataInstance whose signature
 * matches testingData, and serves it through EventManager topics. Initialization links the
 * instance's own objects and keeps DeepClone backups, which the reinitialize topic swaps back in;
 * PreInitialization keeps separate defaults that the reset topic restores. Load topics read one
 * file per section and overwrite a section only when the read is non-null. Save topics write each
 * section to its own file. Reference-request topics hand out the live objects, so other code edits
 * the same data that later gets saved.
 */
using System;
using System.Collections.Generic;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerPlayerData : ManagerBaseClass
{
    /// <summary>
    /// Every lookup in this class compares against this signature, and when no entry matches, the
    /// data stays unset.
    /// </summary>
    public DataToLoad testingData;
    public bool loadFileData;
    /// <summary>
    /// Find returns the first entry whose dataSignature equals testingData, so with duplicate
    /// signatures the earliest entry in the list wins.
    /// </summary>
    public List<PlayerDataInstance> playerDataReference;

    private GameData gameData;
    private PlayerData playerData;

    /// <summary>
    /// Snapshots taken in Initialization and put back by DeveloperReinitialize.
    /// </summary>
    private GameData gameDataBackup;
    private PlayerData playerDataBackup;

    /// <summary>
    /// Snapshots taken in PreInitialization; the reset listener assigns DeepClone results of these,
    /// never these objects themselves.
    /// </summary>
    private GameData defaultGameData;
    private PlayerData defaultPlayerData;

    /// <summary>
    /// The setter only adds a debug log. Listeners that assign gameData directly skip that log but
    /// change the same field.
    /// </summary>
    public GameData GameData
    {
        get { return gameData; }
        set
        {
            gameData = value;
            if (debugMode) Debug.Log(value == null ? "GameData has been set to a null value, check the public reference to PlayerDataInstance\n" : "GameData has been successfully linked\n");
        }
    }

    public PlayerData PlayerData
    {
        get { return playerData; }
        set
        {
            playerData = value;
            if (debugMode)
            {
                if (value == null)
                {
                    Debug.Log("PlayerData has been set to a null value, check the public reference to PlayerDataInstance\n");
                }
                else
                {
                    Debug.Log("PlayerData has been successfully linked\n");
                }
            }
        }
    }

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // Find returns null when no instance has this signature; Initialization reports that case.
        var playerDataInstance = playerDataReference.Find(x => x.dataSignature == testingData);
        if (playerDataInstance == null)
        {
            return;
        }
        // These are stored as DeepClone results rather than the instance's own objects, which
        // Initialization hands out for live editing.
        defaultGameData = playerDataInstance.gameData.DeepClone();
        defaultPlayerData = playerDataInstance.playerData.DeepClone();
    }


    /// <summary>
    /// Links the manager to the matching instance's own objects, not to copies, so edits made
    /// through the manager also show on that PlayerDataInstance.
    /// </summary>
    protected override void Initialization()
    {
        var playerDataInstance = playerDataReference.Find(x => x.dataSignature == testingData);
        if (playerDataInstance == null)
        {
            if (debugMode) Debug.Log("This Data signature " + testingData + " has not been found in any of the PlayerDataInstances\n");
            return;
        }
        this.PlayerData = playerDataInstance.playerData;
        this.GameData = playerDataInstance.gameData;
        // Backups are taken after linking, so they capture the data as the instance held it at
        // this point.
        gameDataBackup = this.gameData.DeepClone();
        playerDataBackup = this.playerData.DeepClone();
    }

    /// <summary>
    /// Restores the Initialization snapshot: the current backup objects become the live data, and
    /// the backup fields are refilled with DeepClone results of them first. Unlike the reset
    /// listener, it doesn't write the new objects back to the PlayerDataInstance, which keeps its
    /// previous references.
    /// </summary>
    private void DeveloperReinitialize()
    {
        // The values are held in locals because the next two lines overwrite the backup fields.
        var backupGameData = gameDataBackup;
        var backupPlayerData = playerDataBackup;
        gameDataBackup = backupGameData.DeepClone();
        playerDataBackup = backupPlayerData.DeepClone();
        this.PlayerData = backupPlayerData;
        this.GameData = backupGameData;
    }

    /// <summary>
    /// Registers the topics this manager answers. For Function topics the generic arguments list
    /// the return type first and any parameter after it, as the int-indexed statistic topics show
    /// through their listeners.
    /// </summary>
    protected override void AddEvents()
    {
        //-----------------------------------------Event-----------------------------------------
        EventManager.AddEvent(Topic.LoadAllData);
        EventManager.AddEvent(Topic.SaveAllData);
        EventManager.AddEvent<GameDataFileName>(Topic.LoadSpecificGameData);
        EventManager.AddEvent<GameDataFileName>(Topic.SaveSpecificGameData);
        EventManager.AddEvent<PlayerDataFileName>(Topic.LoadSpecificPlayerData);
        EventManager.AddEvent<PlayerDataFileName>(Topic.SaveSpecificPlayerData);
        EventManager.AddEvent(Topic.ResetAllLocalSaveData);
        // Assigns clones of the defaults, so edits after a reset leave the defaults as they were
        // and a second reset restores them again.
        EventManager.AddListener(Topic.ResetAllLocalSaveData, () =>
        {
            PlayerData = defaultPlayerData.DeepClone();
            GameData = defaultGameData.DeepClone();
            // The matching instance is pointed at the new objects too, so it keeps sharing
            // references with the manager as it did after Initialization; with no match, only the
            // manager is reset.
            var instance = playerDataReference.Find(x => x.dataSignature == testingData);
            if (instance != null)
            {
                instance.playerData = PlayerData;
                instance.gameData = GameData;
            }
        });
        // Answered in AddListeners by returning live references, not copies.
        EventManager.AddEvent<GameData>(Topic.GameDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<PlayerData>(Topic.PlayerDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<PlayerStats>(Topic.PlayerStatsReferenceRequest, TopicType.Function);
        EventManager.AddEvent<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest, TopicType.Function);
        EventManager.AddEvent<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest, TopicType.Function);
        EventManager.AddEvent<PlayerTalents>(Topic.PlayerTalentsReferenceRequest, TopicType.Function);
        EventManager.AddEvent<InnData>(Topic.InnDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<DeckBuilderData>(Topic.DeckBuilderDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<InventoryShopData>(Topic.InventoryShopDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<TalentsData>(Topic.TalentsDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<DungeonGameData>(Topic.DungeonGameDataReferenceRequest, TopicType.Function);
        EventManager.AddEvent<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, TopicType.Function);
        EventManager.AddEvent<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest, TopicType.Function);
        EventManager.AddEvent<DungeonInstanceData>(Topic.DungeonInstanceDataRequest, TopicType.Function);
        EventManager.AddEvent(Topic.RecalculateMaxHealth);
        EventManager.AddEvent(Topic.RecalculateMaxEnergy);
        EventManager.AddEvent(Topic.RecalculateMaxMana);
        // This topic comes from PlayerDataTopics rather than Topic; its listener is
        // DeveloperReinitialize.
        EventManager.AddEvent(PlayerDataTopics.Reinitialize);
        EventManager.AddEvent<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, TopicType.Function);
        EventManager.AddEvent<SecretDungeonStatistic[]>(Topic.GetAllSecretDungeonsStatisticRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        //-----------------------------------------Listeners for Events-----------------------------------------
        EventManager.AddListener(Topic.LoadAllData, () =>
        {
            var innDataRead = UtilitiesGen.ReadingByFile<InnData>(GameDataFileName.InnData);
            if (innDataRead != null)
            {
                gameData.innData = innDataRead;
            }

            var deckBuilderDataRead = UtilitiesGen.ReadingByFile<DeckBuilderData>(GameDataFileName.DeckBuilderData);
            if (deckBuilderDataRead != null)
            {
                gameData.deckBuilderData = deckBuilderDataRead;
            }

            var inventoryShopDataRead = UtilitiesGen.ReadingByFile<InventoryShopData>(GameDataFileName.InventoryShopData);
            if (inventoryShopDataRead != null)
            {
                gameData.inventoryShopData = inventoryShopDataRead;
            }

            var talentsDataRead = UtilitiesGen.ReadingByFile<TalentsData>(GameDataFileName.TalentsData);
            if (talentsDataRead != null)
            {
                gameData.talentsData = talentsDataRead;
            }

            var dungeonChooseDataRead = UtilitiesGen.ReadingByFile<DungeonChooseData>(GameDataFileName.DungeonChooseData);
            if (dungeonChooseDataRead != null)
            {
                gameData.dungeonChooseData = dungeonChooseDataRead;
            }

            var dungeonGameDataRead = UtilitiesGen.ReadingByFile<DungeonGameData>(GameDataFileName.DungeonGameData);
            if (dungeonGameDataRead != null)
            {
                gameData.dungeonGameData = dungeonGameDataRead;
            }

            var playerStatsRead = UtilitiesGen.ReadingByFile<PlayerStats>(PlayerDataFileName.PlayerStats);
            if (playerStatsRead != null)
            {
                playerData.playerStats = playerStatsRead;
            }

            var playerEconomyRead = UtilitiesGen.ReadingByFile<PlayerEconomy>(PlayerDataFileName.PlayerEconomy);
            if (playerEconomyRead != null)
            {
                playerData.playerEconomy = playerEconomyRead;
            }

            var playerAbilitiesRead = UtilitiesGen.ReadingByFile<PlayerAbilities>(PlayerDataFileName.PlayerAbilities);
            if (playerAbilitiesRead != null)
            {
                playerData.playerAbilities = playerAbilitiesRead;
            }

            var playerTalentsRead = UtilitiesGen.ReadingByFile<PlayerTalents>(PlayerDataFileName.PlayerTalents);
            if (playerTalentsRead != null)
            {
                playerData.playerTalents = playerTalentsRead;
            }

            // The dungeon settings file holds the whole DungeonStatistic array and replaces the
            // array object instead of merging entries.
            var dungeonSettingsRead = UtilitiesGen.ReadingByFile<DungeonStatistic[]>(PlayerDataFileName.DungeonSettings);
            if (dungeonSettingsRead != null)
            {
                playerData.dungeonsStatistic = dungeonSettingsRead;
            }

            var secretDungeonSettingsRead = UtilitiesGen.ReadingByFile<SecretDungeonStatistic[]>(PlayerDataFileName.SecretDungeonSettings);
            if (secretDungeonSettingsRead != null)
            {
                playerData.secretDungeonStatistic = secretDungeonSettingsRead;
            }
        });

        // Writes all twelve sections, each under the same file name LoadAllData reads it from.
        EventManager.AddListener(Topic.SaveAllData, () =>
        {
            UtilitiesGen.WritingToFile(GameDataFileName.InnData, GameData.innData);
            UtilitiesGen.WritingToFile(GameDataFileName.DeckBuilderData, GameData.deckBuilderData);
            UtilitiesGen.WritingToFile(GameDataFileName.InventoryShopData, GameData.inventoryShopData);
            UtilitiesGen.WritingToFile(GameDataFileName.TalentsData, GameData.talentsData);
            UtilitiesGen.WritingToFile(GameDataFileName.DungeonChooseData, GameData.dungeonChooseData);
            UtilitiesGen.WritingToFile(GameDataFileName.DungeonGameData, GameData.dungeonGameData);
            UtilitiesGen.WritingToFile(PlayerDataFileName.PlayerStats, PlayerData.playerStats);
            UtilitiesGen.WritingToFile(PlayerDataFileName.PlayerEconomy, PlayerData.playerEconomy);
            UtilitiesGen.WritingToFile(PlayerDataFileName.PlayerAbilities, PlayerData.playerAbilities);
            UtilitiesGen.WritingToFile(PlayerDataFileName.PlayerTalents, PlayerData.playerTalents);
            UtilitiesGen.WritingToFile(PlayerDataFileName.DungeonSettings, PlayerData.dungeonsStatistic);
            UtilitiesGen.WritingToFile(PlayerDataFileName.SecretDungeonSettings, PlayerData.secretDungeonStatistic);
        });

        // Reloads one game data section with the same null-keeps-current rule; a value without a
        // case changes nothing.
        EventManager.AddListener<GameDataFileName>(Topic.LoadSpecificGameData, (_dataType) =>
        {
            switch (_dataType)
            {
                case GameDataFileName.InnData:
                    var innDataRead = UtilitiesGen.ReadingByFile<InnData>(GameDataFileName.InnData);
                    if (innDataRead != null)
                    {
                        gameData.innData = innDataRead;
                    }

                    break;
                case GameDataFileName.DeckBuilderData:
                    var deckBuilderDataRead = UtilitiesGen.ReadingByFile<DeckBuilderData>(GameDataFileName.DeckBuilderData);
                    if (deckBuilderDataRead != null)
                    {
                        gameData.deckBuilderData = deckBuilderDataRead;
                    }

                    break;
                case GameDataFileName.InventoryShopData:
                    var inventoryShopDataRead = UtilitiesGen.ReadingByFile<InventoryShopData>(GameDataFileName.InventoryShopData);
                    if (inventoryShopDataRead != null)
                    {
                        gameData.inventoryShopData = inventoryShopDataRead;
                    }

                    break;
                case GameDataFileName.TalentsData:
                    var talentsDataRead = UtilitiesGen.ReadingByFile<TalentsData>(GameDataFileName.TalentsData);
                    if (talentsDataRead != null)
                    {
                        gameData.talentsData = talentsDataRead;
                    }

                    break;
                case GameDataFileName.DungeonChooseData:
                    var dungeonChooseDataRead = UtilitiesGen.ReadingByFile<DungeonChooseData>(GameDataFileName.DungeonChooseData);
                    if (dungeonChooseDataRead != null)
                    {
                        gameData.dungeonChooseData = dungeonChooseDataRead;
                    }

                    break;
                case GameDataFileName.DungeonGameData:
                    var dungeonGameDataRead = UtilitiesGen.ReadingByFile<DungeonGameData>(GameDataFileName.DungeonGameData);
                    if (dungeonGameDataRead != null)
                    {
                        gameData.dungeonGameData = dungeonGameDataRead;
                    }

                    break;
            }
        });

        // Passes _dataType itself as the file name; in each case it equals the constant that
        // LoadSpecificGameData reads from.
        EventManager.AddListener<GameDataFileName>(Topic.SaveSpecificGameData, (_dataType) =>
        {
            switch (_dataType)
            {
                case GameDataFileName.InnData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.innData);
                    break;
                case GameDataFileName.DeckBuilderData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.deckBuilderData);
                    break;
                case GameDataFileName.InventoryShopData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.inventoryShopData);
                    break;
                case GameDataFileName.TalentsData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.talentsData);
                    break;
                case GameDataFileName.DungeonChooseData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.dungeonChooseData);
                    break;
                case GameDataFileName.DungeonGameData:
                    UtilitiesGen.WritingToFile(_dataType, GameData.dungeonGameData);
                    break;
            }
        });

        // Reloads one player data section with the same null-keeps-current rule; a value without a
        // case is ignored.
        EventManager.AddListener<PlayerDataFileName>(Topic.LoadSpecificPlayerData, (_dataType) =>
        {
            switch (_dataType)
            {
                case PlayerDataFileName.PlayerStats:
                    var playerStatsRead = UtilitiesGen.ReadingByFile<PlayerStats>(PlayerDataFileName.PlayerStats);
                    if (playerStatsRead != null)
                    {
                        playerData.playerStats = playerStatsRead;
                    }

                    break;
                case PlayerDataFileName.PlayerEconomy:
                    var playerEconomyRead = UtilitiesGen.ReadingByFile<PlayerEconomy>(PlayerDataFileName.PlayerEconomy);
                    if (playerEconomyRead != null)
                    {
                        playerData.playerEconomy = playerEconomyRead;
                    }

                    break;
                case PlayerDataFileName.PlayerAbilities:
                    var playerAbilitiesRead = UtilitiesGen.ReadingByFile<PlayerAbilities>(PlayerDataFileName.PlayerAbilities);
                    if (playerAbilitiesRead != null)
                    {
                        playerData.playerAbilities = playerAbilitiesRead;
                    }

                    break;
                case PlayerDataFileName.PlayerTalents:
                    var playerTalentsRead = UtilitiesGen.ReadingByFile<PlayerTalents>(PlayerDataFileName.PlayerTalents);
                    if (playerTalentsRead != null)
                    {
                        playerData.playerTalents = playerTalentsRead;
                    }

                    break;
                case PlayerDataFileName.DungeonSettings:
                    var dungeonSettingsRead = UtilitiesGen.ReadingByFile<DungeonStatistic[]>(PlayerDataFileName.DungeonSettings);
                    if (dungeonSettingsRead != null)
                    {
                        playerData.dungeonsStatistic = dungeonSettingsRead;
                    }

                    break;
                case PlayerDataFileName.SecretDungeonSettings:
                    var secretDungeonSettingsRead = UtilitiesGen.ReadingByFile<SecretDungeonStatistic[]>(PlayerDataFileName.SecretDungeonSettings);
                    if (secretDungeonSettingsRead != null)
                    {
                        playerData.secretDungeonStatistic = secretDungeonSettingsRead;
                    }

                    break;
            }
        });

        // Writes one player data section under the file name it was asked for; unmatched values
        // write nothing.
        EventManager.AddListener<PlayerDataFileName>(Topic.SaveSpecificPlayerData, (_dataType) =>
        {
            switch (_dataType)
            {
                case PlayerDataFileName.PlayerStats:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.playerStats);
                    break;
                case PlayerDataFileName.PlayerEconomy:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.playerEconomy);
                    break;
                case PlayerDataFileName.PlayerAbilities:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.playerAbilities);
                    break;
                case PlayerDataFileName.PlayerTalents:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.playerTalents);
                    break;
                case PlayerDataFileName.DungeonSettings:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.dungeonsStatistic);
                    break;
                case PlayerDataFileName.SecretDungeonSettings:
                    UtilitiesGen.WritingToFile(_dataType, PlayerData.secretDungeonStatistic);
                    break;
            }
        });

        // Each request returns the live object, so a caller's edits go straight into what
        // SaveAllData writes.
        EventManager.AddListener<GameData>(Topic.GameDataReferenceRequest, () => GameData);
        EventManager.AddListener<PlayerData>(Topic.PlayerDataReferenceRequest, () => PlayerData);
        EventManager.AddListener<PlayerStats>(Topic.PlayerStatsReferenceRequest, () => this.PlayerData.playerStats);
        EventManager.AddListener<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest, () => this.PlayerData.playerEconomy);
        EventManager.AddListener<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest, () => this.PlayerData.playerAbilities);
        EventManager.AddListener<PlayerTalents>(Topic.PlayerTalentsReferenceRequest, () => this.PlayerData.playerTalents);
        EventManager.AddListener<InnData>(Topic.InnDataReferenceRequest, () => this.GameData.innData);
        EventManager.AddListener<DeckBuilderData>(Topic.DeckBuilderDataReferenceRequest, () => this.GameData.deckBuilderData);
        EventManager.AddListener<InventoryShopData>(Topic.InventoryShopDataReferenceRequest, () => this.GameData.inventoryShopData);
        EventManager.AddListener<TalentsData>(Topic.TalentsDataReferenceRequest, () => this.GameData.talentsData);
        EventManager.AddListener<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest, () => this.GameData.dungeonChooseData);
        EventManager.AddListener<DungeonGameData>(Topic.DungeonGameDataReferenceRequest, () => this.GameData.dungeonGameData);
        // Reaches through dungeonGameData, so after a load replaces that section, this returns the
        // new section's DungeonInstanceData.
        EventManager.AddListener<DungeonInstanceData>(Topic.DungeonInstanceDataRequest, () => this.GameData.dungeonGameData.DungeonInstanceData);
        // Indexes the array directly: valid indices run from 0 to Length - 1, and any other index
        // throws IndexOutOfRangeException.
        EventManager.AddListener<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (_index) => this.PlayerData.dungeonsStatistic[_index]);
        EventManager.AddListener<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest, () => this.PlayerData.dungeonsStatistic);
        // MaxLife is BaseLife plus the Value of the first EquipmentBuffs entry whose statName is
        // Health. For example, BaseLife 100 with a Health buff of 15 gives 120. Later Health
        // entries are ignored, and the result relies on such an entry existing.
        EventManager.AddListener(Topic.RecalculateMaxHealth, () =>
        {
            playerData.playerEconomy.MaxLife = playerData.playerEconomy.BaseLife + Array.Find(playerData.playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Health).Value;
        });
        // Same rule as health: BaseEnergy plus the first Energy buff's Value.
        EventManager.AddListener(Topic.RecalculateMaxEnergy, () =>
        {
            playerData.playerEconomy.MaxEnergy = playerData.playerEconomy.BaseEnergy + Array.Find(playerData.playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Energy).Value;
        });
        // Same rule: BaseMana plus the first Mana buff's Value.
        EventManager.AddListener(Topic.RecalculateMaxMana, () =>
        {
            playerData.playerEconomy.MaxMana = playerData.playerEconomy.BaseMana + Array.Find(playerData.playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Mana).Value;
        });
        // Exposes the backup restore through a topic, so it can be triggered without a reference
        // to this manager.
        EventManager.AddListener(PlayerDataTopics.Reinitialize, DeveloperReinitialize);
        // Same index range rule as the regular dungeon statistics.
        EventManager.AddListener<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (_index) => this.PlayerData.secretDungeonStatistic[_index]);
        EventManager.AddListener<SecretDungeonStatistic[]>(Topic.GetAllSecretDungeonsStatisticRequest, () => this.PlayerData.secretDungeonStatistic);
    }
}
