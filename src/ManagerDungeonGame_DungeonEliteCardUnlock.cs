/*
 * ShowPanel starts ShowPanelCO and returns its Coroutine so the caller can yield on it. When a
 * next dungeon exists, the panel first announces that dungeon and then an elite card, each waiting
 * for a click. The card is added to the player's owned abilities and saved.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections;
using UnityEngine;

public class ManagerDungeonGame_DungeonEliteCardUnlock : ManagerBaseClass
{
    public RepoDungeonGame_DungeonEliteCardUnlock repo;
    /// <summary>
    /// Indexed by the current dungeon: dungeon value 0 unlocks SpiderInfection and 1 unlocks
    /// SoulDrain. Every dungeon except the last needs an entry.
    /// </summary>
    private readonly AbilityCardEnum[] eliteCardsEnum = { AbilityCardEnum.SpiderInfection, AbilityCardEnum.SoulDrain, AbilityCardEnum.StoneSkin };

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<Coroutine>(DungeonEliteCardUnlock_Topics.ShowPanel.ToString(), TopicType.Function, true);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<Coroutine>(DungeonEliteCardUnlock_Topics.ShowPanel.ToString(), () =>
        {
            return StartCoroutine(ShowPanelCO());
        });
    }
    protected override void Initialization()
    {
        base.Initialization();
        UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0, 0);
    }
    IEnumerator ShowPanelCO()
    {
        var dungeonToAccess = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest.ToString()).DungeonInstanceData.currentDungeon;

        // With four dungeons, index 3 is the last, so the coroutine only waits 0.5 s and shows
        // nothing.
        if((int)dungeonToAccess >= (EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest.ToString()).Length - 1))
        {
            yield return new WaitForSeconds(0.5f);
            yield break;
        }

        // Starts from scale zero so the scaling-in plays from nothing.
        gameObject.transform.localScale = Vector3.zero;
        UtilitiesUI.ObjectActivation(repo.globalCanvasGroup, 0, 0);

        repo.parchmentText.text = "You have unlocked a new dungeon!";

        // Shows the next dungeon's monster deck art.
        repo.dungeonImage.sprite = EventManager.Invoke<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest.ToString(), dungeonToAccess + 1).monsterDeck;
        
        yield return UtilitiesUI.ObjectEnhancedScalingIn(gameObject, 1.2f, ConstantValues.SCALEINTIME);
        yield return new WaitUntil(() => { return Input.GetMouseButtonDown(0); });

        yield return UtilitiesUI.ObjectEnhancedScalingOut(gameObject, 1.2f, 0, ConstantValues.SCALEOUTTIME);

        repo.parchmentText.text = "You have unlocked a new heroic skill!";


        GameObject cardToInstantiate = GameObject.Instantiate(EventManager.Invoke<GameObject, System.Enum>(Topic.CardPrefabRequest.ToString(), eliteCardsEnum[(int)dungeonToAccess]), repo.parent);
        // Yields until at least the next frame before the card's components are read.
        yield return new WaitForSeconds(0.0005f);

        PlayerAbilityCard ability = cardToInstantiate.GetComponent<PlayerAbilityCard>();
        UtilitiesUI.ObjectActivation(ability.commonData.backgroundCanvasGroup, 0, 0);
        UtilitiesUI.ObjectActivation(ability.commonData.generalCanvasGroup, 0, 0);
        
        // Stores a deep clone, so the owned copy does not share its instance data with the card on
        // screen, then saves only the abilities file.
        EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest.ToString()).AbilityCardOwned.Add(UtilitiesGen.DeepClone<AbilityCardInstanceData>(ability.instanceData));
        EventManager.Invoke<PlayerDataFileName>(Topic.SaveSpecificPlayerData.ToString(), PlayerDataFileName.PlayerAbilities);



        yield return UtilitiesUI.ObjectEnhancedScalingIn(gameObject, 1.2f, ConstantValues.SCALEINTIME);
        // The coroutine ends after this click without scaling the panel out.
        yield return new WaitUntil(() => { return Input.GetMouseButtonDown(0); });
    }
}
