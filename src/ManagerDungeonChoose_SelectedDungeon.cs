/*
 * Keeps the currently selected dungeon and draws its card, name, gold cost and completion bar.
 * Other components use three topics: RefreshSelectedDungeon changes the selection and redraws,
 * GetSelectedDungeonRequest returns the stored selection, and DecreaseRequestedGoldText counts the
 * cost text down to zero. Initialization shows the dungeon stored as current in
 * DungeonInstanceData.
 */
using Package.EventManager;
using System;
using System.Collections;
using UnityEngine;
using CustomLibrary = Package.CustomLibrary;

public class ManagerDungeonChoose_SelectedDungeon : ManagerBaseClass
{
    //reference
    private RepoDungeonChoose_SelectedDungeon repo;
    //data structure
    private DungeonName selectedDungeon;

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_SelectedDungeon>();
    }
	
    /// <summary>
    /// adding events
    /// </summary>
    protected override void AddEvents()
    {
        EventManager.AddEvent<DungeonName>(DungeonChooseTopics.RefreshSelectedDungeon, TopicType.Event,false);
        EventManager.AddEvent<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest, TopicType.Function, false);
       
        EventManager.AddEvent<DungeonName,float>(DungeonChooseTopics.DecreaseRequestedGoldText,TopicType.Event,true);
    }

    /// <summary>
    /// Adding listener
    /// </summary>
    protected override void AddListeners()
    {
        EventManager.AddListener<DungeonName>(DungeonChooseTopics.RefreshSelectedDungeon, RefreshDataUI);
        // Returns the field, so the answer is whatever RefreshDataUI stored last.
        EventManager.AddListener<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest, () => { return selectedDungeon; });
        EventManager.AddListener<DungeonName,float>(DungeonChooseTopics.DecreaseRequestedGoldText, VariationGoldRequest);
    }

    /// <summary>
    /// Initialize manager
    /// </summary>
    protected override void Initialization()
    {
        DungeonName dungeon = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).currentDungeon;
       
        RefreshDataUI(dungeon);
    }

    //BASIC METHODS

    /// <summary>
    /// set selected dungeon and refresh UI
    /// </summary>
    private void RefreshDataUI(DungeonName _dungeonName)
    {
        // The value is stored before the None check, so a None selection is kept and the travel
        // evaluation stops on it.
        selectedDungeon = _dungeonName;
        //if no selected dungeon hide UI
        if (selectedDungeon.Equals(DungeonName.None))
        {
            repo.dungeonName.text = string.Empty;
            repo.goldRequest.text = "0";
            repo.levelCompletion.fillAmount = 0;
            // Makes the card transparent while keeping its colour, instead of disabling the image.
            repo.backCard.color = new Color(repo.backCard.color.r, repo.backCard.color.g, repo.backCard.color.b, 0);
            return;
        }
        repo.dungeonName.text = CustomLibrary.UtilitiesGen.GetStringFromEnum(_dungeonName);

        //set sprite
        repo.backCard.sprite = EventManager.Invoke<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest, _dungeonName).monsterDeck;
        // Makes the card visible again after a None selection.
        repo.backCard.color = new Color(repo.backCard.color.r, repo.backCard.color.g, repo.backCard.color.b, 1);

        //set gold request
        repo.goldRequest.text = EventManager.Invoke<DungeonSettings, int>(Topic.DungeonSettingsRequest, (int)_dungeonName).goldRequest.ToString();

        //set evaluation of completion of dungeon
        if ((int)_dungeonName < EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length)
            repo.levelCompletion.fillAmount = (float)EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)_dungeonName).CompletionPercent / 100;
        else repo.levelCompletion.fillAmount = (float)EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)_dungeonName - EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length).CompletionPercent / 100;
    }

    //COROUTINES
    private void VariationGoldRequest(DungeonName _dungeon, float _seconds) => StartCoroutine(VariationGoldRequestCO(_dungeon,_seconds));

    private IEnumerator VariationGoldRequestCO(DungeonName _dungeon,float _seconds)
    {
        float step = 0;
        // The count starts from the configured cost, not from what the text shows now.
        int currentValue = EventManager.Invoke<DungeonSettings,int>(Topic.DungeonSettingsRequest,(int)_dungeon).goldRequest;
        repo.goldRequest.color = Color.red;
        while (step < 1)
        {
            // A duration of 0 makes the step infinite, so the loop ends after one frame, since
            // Lerp clamps the step.
            step += Time.deltaTime / _seconds;
            repo.goldRequest.text = ((int)Mathf.Lerp(currentValue, 0, step)).ToString();
            yield return null;
        }
        repo.goldRequest.color = Color.white;
        // Ends on exactly "0", because the int cast inside the loop can stop one short.
        repo.goldRequest.text ="0";
    }
}
