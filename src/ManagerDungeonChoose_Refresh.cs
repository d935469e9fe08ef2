/*
 * Drives a confirmation panel that resets progress in the current dungeon. The refresh button
 * fades the panel in and the no button fades it out. The yes button clears the stored nodes, puts
 * the player back at the start, sets the dungeon's completion to zero, redraws the
 * selected-dungeon panel and fades the panel out.
 */
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;
using CustomLibrary = Package.CustomLibrary;

public class ManagerDungeonChoose_Refresh : ManagerBaseClass
{
    private RepoDungeonChoose_Refresh repo;

    /// <summary>
    /// get repo and hide the refresh panel
    /// </summary>
    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoDungeonChoose_Refresh>();
        // The panel starts hidden with no fade, so it shows only after the refresh button is
        // pressed.
        CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0, 0);
    }

    /// <summary>
    /// add listener to UI buttons
    /// </summary>
    protected override void Initialization()
    {
        base.Initialization();
        // If any reference is missing, the method returns before any listener is added, so none of
        // the three buttons does anything.
        if (repo.refresh == null || repo.canvasGroup == null || repo.yes == null || repo.no == null)
        {
            Debug.LogError("Dungeon choose refresh has failed initialization phase, please check public references of its repo\n");
            return;
        }

        repo.refresh.onClick.AddListener(() => { CustomLibrary.UtilitiesUI.ObjectActivation(repo.canvasGroup, ConstantValues.FADEINTIME,0,0); });
        repo.no.onClick.AddListener(() => { CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0,ConstantValues.FADEOUTTIME); });
        repo.yes.onClick.AddListener(() => {
            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect,AudioClipName.Refresh);
            DungeonInstanceData dungeonInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
            // Reset clears the stored nodes, puts the player back at column and row 0, and sets
            // the current dungeon's completion to 0. A secret dungeon's statistic is indexed past
            // the common dungeons, as in ManagerDungeonChoose_Travel.
            dungeonInstanceData.nodes.Clear();
            dungeonInstanceData.playerColumnPosition = dungeonInstanceData.playerRowPosition = 0;
            // Enum values below this count index the common statistics. Higher values index the
            // secret statistics after this count is subtracted. Example: with 3 common dungeons,
            // the value 4 is secret index 1.
            int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;
            if ((int)dungeonInstanceData.currentDungeon < numberOfCommonDungeons) EventManager.Invoke<DungeonStatistic,int>(Topic.GetDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon).CompletionPercent = 0;
            else EventManager.Invoke<SecretDungeonStatistic,int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon - numberOfCommonDungeons).CompletionPercent = 0;
            // The panel is redrawn with currentDungeon, so after a reset the selection becomes the
            // current dungeon and its 0 completion shows.
            EventManager.Invoke<DungeonName>(DungeonChooseTopics.RefreshSelectedDungeon, dungeonInstanceData.currentDungeon);
            CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0, ConstantValues.FADEOUTTIME);
        });
    }

}
