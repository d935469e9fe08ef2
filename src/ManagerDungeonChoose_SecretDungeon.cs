/*
 * Handles a button that selects one secret dungeon, and unlocks that dungeon after a delay once
 * its condition holds. The button always selects the dungeon, whether or not it is unlocked. The
 * condition is read once in PreInitialization, and the unlock runs only if the condition is true
 * and the dungeon is still locked.
 */
using Package.EventManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CustomLibrary = Package.CustomLibrary;

public class ManagerDungeonChoose_SecretDungeon : ManagerBaseClass
{
    //inspector variables
    enum UnlockCondition
    {
        /// <summary>
        /// The only condition: the common dungeon at statistics index 2 is unlocked.
        /// </summary>
        UnlockThirdDungeon
    }
    [SerializeField] private DungeonName secretDungeonName;
    [SerializeField] private UnlockCondition unlockCondition;
    /// <summary>
    /// Delay in seconds, from 0 to 5, before the unlock is applied.
    /// </summary>
    [Range(0,5)] [SerializeField] private float waitTimeToUnlock;

    //private references
    private Dictionary<UnlockCondition, bool> conditionDictionary;
    private RepoDungeonChoose_SecretDungeon repo;
    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoDungeonChoose_SecretDungeon>();
        //initializing dictionary
        conditionDictionary = new Dictionary<UnlockCondition, bool>
        {
            { UnlockCondition.UnlockThirdDungeon, EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, 2).Unlocked }
        };
    }

    protected override void Initialization()
    {
        base.Initialization();
        // Selecting refreshes the info panel and sets the dungeon's animator state.
        repo.button.onClick.AddListener(() => { EventManager.Invoke<DungeonName>(DungeonChooseTopics.RefreshSelectedDungeon, secretDungeonName);
            EventManager.Invoke<DungeonName>(DungeonChooseTopics.SetSelectedAnimatorBool, secretDungeonName);
        });
        // If the condition is false, only the selection listener is left.
        if (!conditionDictionary[unlockCondition]) return;
        int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;
        // Secret statistics are indexed by the enum value minus the number of common dungeons.
        SecretDungeonStatistic secretDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)secretDungeonName- numberOfCommonDungeons);
        if (secretDungeonStatistic.Unlocked) return;
        // The lambda fetches the statistic again by the same index when the delay ends, and marks
        // it unlocked.
        CustomLibrary.UtilitiesGen.CallMethod(waitTimeToUnlock,
            () => { EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)secretDungeonName - numberOfCommonDungeons).Unlocked = true; }
            );
    }
}
