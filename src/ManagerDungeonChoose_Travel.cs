/*
 * Decides whether the selected dungeon can be entered, then plays the exit sequence and loads the
 * dungeon scene. The travel button and the TravelOnSelectedDungeon event both run EvaluationCO.
 * StartDungeon goes straight to EnterOnDungeonCO and skips every check. The evaluation shows a
 * message for a locked dungeon. An unpaid dungeon needs enough gold and is then marked paid with
 * its nodes cleared. A paid dungeon needs enough gold, and its nodes may be cleared when switching
 * away from a finished dungeon. Common and secret dungeons take the same path, with statistics
 * looked up by a shifted index. EnterOnDungeonCO deducts the dungeon's goldRequest on every call.
 */
using Package.EventManager;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CustomLibrary = Package.CustomLibrary;

public class ManagerDungeonChoose_Travel : ManagerBaseClass
{
    //repo
    private RepoDungeonChoose_Travel repo;
    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_Travel>();
    }
	
    /// <summary>
    /// Add events
    /// </summary>
    protected override void AddEvents()
    {
        EventManager.AddEvent(DungeonChooseTopics.TravelOnSelectedDungeon,true);
        // Exposes the travel button so other code can reach it.
        EventManager.AddEvent<Button>(DungeonChooseTopics.GetTravelButtonRequest, TopicType.Function, true);
        EventManager.AddEvent(DungeonChooseTopics.StartDungeon, true);
    }

    /// <summary>
    /// add listener
    /// </summary>
    protected override void AddListeners()
    {
        EventManager.AddListener(DungeonChooseTopics.TravelOnSelectedDungeon, () => { StartCoroutine(EvaluationCO()); });
        EventManager.AddListener<Button>(DungeonChooseTopics.GetTravelButtonRequest, () => { return repo.travelButton; });
        EventManager.AddListener(DungeonChooseTopics.StartDungeon, () => { StartCoroutine(EnterOnDungeonCO()); });
    }

    /// <summary>
    /// Initialize manager
    /// </summary>
    protected override void Initialization()
    {
        base.Initialization();
        // The button and the TravelOnSelectedDungeon event start the same evaluation.
        repo.travelButton.onClick.AddListener(()=> { StartCoroutine(EvaluationCO()); });
    }
	
	//BASIC METHODS

    /// <summary>
    /// Check if dungeon is in the unlocked dungeon list
    /// </summary>
    private IEnumerator EvaluationCO()
    {
        // The selection comes from the selected-dungeon manager. With nothing selected, the
        // coroutine ends without feedback.
        DungeonName selectedDungeon = EventManager.Invoke<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest);
        if (selectedDungeon.Equals(DungeonName.None)) yield break;
        // Enum values below this count are common dungeons; values at or above it are secret, with
        // index = value minus count.
        int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;

        if ((int)selectedDungeon < numberOfCommonDungeons)
        {
            DungeonStatistic selectedDungeonStatistic = EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)selectedDungeon);

            // A locked dungeon only shows the locked message. No gold check is made and nothing
            // changes.
            if (!selectedDungeonStatistic.Unlocked) EventManager.Invoke(DungeonChooseTopics.FadeInLockedDungeonMessageRequest);//dungeon not available  ------> error fade in text
            else if (!selectedDungeonStatistic.Paid)//not paid
            {
                //check if enough gold to pay
                if (EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)selectedDungeon).goldRequest > EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold)
                {
                    EventManager.Invoke(DungeonChooseTopics.StartNotEnoughGoldFeedback);
                    yield break;
                }
              
                // Clearing happens before Paid is set and before entry, so a first run in a newly
                // paid dungeon starts with no stored nodes.
                ResetNodeList();

                //PAYING
                EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)selectedDungeon).Paid = true; //PAY DUNGEON

                //CORE RESPONSE
                yield return StartCoroutine(EnterOnDungeonCO());//enter
            }
            else //REPEATING DUNGEON
            {
                //check if enough gold to continue
                if (EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)selectedDungeon).goldRequest > EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold)
                {
                    EventManager.Invoke(DungeonChooseTopics.StartNotEnoughGoldFeedback);
                    yield break;
                }

                // Compares the selection with the dungeon entered last. That dungeon's statistics
                // come from the common or the secret table, depending on its own enum value.
                DungeonInstanceData dungeonInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);               
                if ((int)dungeonInstanceData.currentDungeon < numberOfCommonDungeons)
                {
                    DungeonStatistic lastVisitedDungeonStatistic = EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon);
                    // Choosing the same dungeon enters without touching the node list, so the
                    // stored nodes carry over.
                    if (dungeonInstanceData.currentDungeon.Equals(selectedDungeon))//selected same dungeon
                    {
                        //same dungeon DOESN'T REQUIRE TO PAY ------> SIMPLY CHANGE DUNGEON
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                    else//selected different dungeon
                    {
                        // When switching dungeons, nodes are cleared only if the last dungeon is
                        // at exactly 100 percent. Otherwise the list is left as it is.
                        if (lastVisitedDungeonStatistic.CompletionPercent.Equals(100)) ResetNodeList();//reset last dungeon visited if completed
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                }
                else
                {
                    // Same as the common case, but the last-visited dungeon is secret, so it is
                    // indexed by its value minus the common count.
                    SecretDungeonStatistic lastVisitedSecretDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon - numberOfCommonDungeons);
                    if (dungeonInstanceData.currentDungeon.Equals(selectedDungeon))//selected same dungeon
                    {
                        //same dungeon DOESN'T REQUIRE TO PAY ------> SIMPLY CHANGE DUNGEON
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                    else//selected different dungeon
                    {
                        if (lastVisitedSecretDungeonStatistic.CompletionPercent.Equals(100)) ResetNodeList();//reset last dungeon visited if completed
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                }
            }      
        }
        else
        {
            // The secret branch repeats the common branch step for step, but reads and writes the
            // secret statistics by the shifted index.
            SecretDungeonStatistic selectedDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)selectedDungeon-numberOfCommonDungeons);

            if (!selectedDungeonStatistic.Unlocked) EventManager.Invoke(DungeonChooseTopics.FadeInLockedDungeonMessageRequest);//dungeon not available  ------> error fade in text
            else if (!selectedDungeonStatistic.Paid)//not paid
            {
                //check if enough gold to pay
                if (EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)selectedDungeon).goldRequest > EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold)
                {
                    EventManager.Invoke(DungeonChooseTopics.StartNotEnoughGoldFeedback);
                    yield break;
                }

                ResetNodeList();

                //PAYING
                EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)selectedDungeon - numberOfCommonDungeons).Paid = true; //PAY DUNGEON

                //CORE RESPONSE
                yield return StartCoroutine(EnterOnDungeonCO());//enter
            }
            else //repeating dungeon
            {
                //check if enough gold to continue
                if (EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)selectedDungeon).goldRequest > EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold)
                {
                    EventManager.Invoke(DungeonChooseTopics.StartNotEnoughGoldFeedback);
                    yield break;
                }

                DungeonInstanceData dungeonInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
                if ((int)dungeonInstanceData.currentDungeon < numberOfCommonDungeons)
                {
                    DungeonStatistic lastVisitedDungeonStatistic = EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon);
                    if (dungeonInstanceData.currentDungeon.Equals(selectedDungeon))//selected same dungeon
                    {
                        //same dungeon DOESN'T REQUIRE TO PAY ------> SIMPLY CHANGE DUNGEON
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                    else//selected different dungeon
                    {
                        if (lastVisitedDungeonStatistic.CompletionPercent.Equals(100)) ResetNodeList();//reset last dungeon visited if completed
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                }
                else
                {
                    SecretDungeonStatistic lastVisitedSecretDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonInstanceData.currentDungeon - numberOfCommonDungeons);
                    if (dungeonInstanceData.currentDungeon.Equals(selectedDungeon))//selected same dungeon
                    {
                        //same dungeon DOESN'T REQUIRE TO PAY ------> SIMPLY CHANGE DUNGEON
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                    else//selected different dungeon
                    {
                        if (lastVisitedSecretDungeonStatistic.CompletionPercent.Equals(100)) ResetNodeList();//reset last dungeon visited if completed
                        //CORE RESPONSE
                        yield return StartCoroutine(EnterOnDungeonCO());//enter
                    }
                }
            }
        }
    }

    /// <summary>
    /// Do animations of every UI and load the scene
    /// </summary>
    private IEnumerator EnterOnDungeonCO()
    {
        // UI input is blocked first, so another click cannot start a second evaluation during the
        // sequence.
        EventManager.Invoke(Topic.DisableUiInteractions);//stop all ui interactions
        // The gold charged is the selected dungeon's goldRequest. Yielding on the returned
        // Coroutine waits out the gold count-down, or goes straight on when the cost is 0.
        yield return EventManager.Invoke<Coroutine,int>(DungeonChooseTopics.RefreshPlayerGoldRequest,EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)EventManager.Invoke<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest)).goldRequest);
        // The loading card is shown 0.5 seconds later, while the rest of this coroutine continues.
        CustomLibrary.UtilitiesGen.CallMethod(0.5f, () => { EventManager.Invoke(LoadingCard_Topics.ShowCardFeedback); });
        DungeonGameData dungeonGameData = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);
        // The player position goes back to column and row 0 on every entry, including a return to
        // the same dungeon.
        dungeonGameData.DungeonInstanceData.playerColumnPosition = dungeonGameData.DungeonInstanceData.playerRowPosition = 0;
		EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);
        // currentDungeon becomes the selection, and the next evaluation compares against it.
        EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).currentDungeon = EventManager.Invoke<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest);
        // Waits for the dungeon-choose canvas fade-out coroutine returned by the topic.
        yield return EventManager.Invoke<Coroutine>(DungeonChooseTopics.FadeOutCanvasRequest);
        yield return new WaitForSecondsRealtime(0.5f);
        EventManager.Invoke(Topic.EnableUiInteractions);
        // Real-time waits, so timeScale does not lengthen or shorten them.
        yield return new WaitForSecondsRealtime(1.25f);
        // On iPhone the ToDungeon scene is loaded; every other platform loads DungeonGame
        // directly.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            CustomLibrary.UtilitiesGen.LoadScene(SceneName.ToDungeon);
        else
            CustomLibrary.UtilitiesGen.LoadScene(SceneName.DungeonGame);
    }

    /// <summary>
    /// Empties the stored node list in the game data, and TrimExcess releases the list's spare
    /// capacity.
    /// </summary>
    private void ResetNodeList()
    {
        DungeonGameData dungeon = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);
        dungeon.DungeonInstanceData.nodes.Clear();
        dungeon.DungeonInstanceData.nodes.TrimExcess();
    }
}
