/*
 * Previews three ability cards for a chosen class. ShowExtractedCards picks the mage, rogue or
 * warrior prefab array. ShowExtractedCardsCO then empties the three slots, instantiates the
 * prefabs into them and fades the slots in one after another. activeCoroutine and fadeCoroutines
 * track a running preview, so StopCoroutines can halt it before a new preview or a fade-out.
 * GetExtractedCardsRequest returns the instance data of the first three prefabs of a class.
 * RandomizeFirstCardsForClass draws three distinct cards from the player's ability card list.
 */
using System.Collections.Generic;
using Package.EventManager;
using Package.CustomLibrary;
using UnityEngine;

public class ManagerInn_ExtractedCards : ManagerBaseClass
{
    #region Public Variables

    public RepoInn_ExtractedCards repo;
    /// <summary>
    /// GetExtractedCardsFromClass reads entries 0 to 2, and ShowExtractedCardsCO puts entry i into
    /// slot i, where there are only three slots. Each array therefore needs exactly three prefabs.
    /// </summary>
    public GameObject[] mageCards;
    public GameObject[] rogueCards;
    public GameObject[] warriorCards;

    #endregion

    #region Private Variables

    private Coroutine activeCoroutine;
    /// <summary>
    /// Created on first use in StopCoroutines, which runs before anything is added.
    /// </summary>
    private List<Coroutine> fadeCoroutines;

    #endregion

    #region ManagerBaseClass Implementations
    protected override void AddEvents()
    {
        EventManager.AddEvent<ClassWarriorRogueMage>(InnTopics.ShowExtractedCardsRequest, TopicType.Event);
        EventManager.AddEvent<AbilityCardInstanceData[], ClassWarriorRogueMage>(InnTopics.GetExtractedCardsRequest, TopicType.Function);
        EventManager.AddEvent(InnTopics.FadeOutExtractedCardsRequest);
    }

    protected override void AddListeners()
    {
        EventManager.AddListener(InnTopics.ShowExtractedCardsRequest, new EventManager.CustomDelegate<ClassWarriorRogueMage>(ShowExtractedCards));
        EventManager.AddListener(InnTopics.GetExtractedCardsRequest, new EventManager.CustomFunction<AbilityCardInstanceData[], ClassWarriorRogueMage>(GetExtractedCardsFromClass));
        EventManager.AddListener(InnTopics.FadeOutExtractedCardsRequest, new EventManager.CustomDelegate(() => 
        {
            // The preview and its fade-ins are halted first, so no card fades back in later.
            StopCoroutines();
            UtilitiesUI.ObjectDeactivation(repo.extractedCard_1.canvasGroup, 0f, 0.5f);
            UtilitiesUI.ObjectDeactivation(repo.extractedCard_2.canvasGroup, 0f, 0.5f);
            UtilitiesUI.ObjectDeactivation(repo.extractedCard_3.canvasGroup, 0f, 0.5f);
        }));
    }

    #endregion

    #region Custom Methods

    private void ShowExtractedCards(ClassWarriorRogueMage _class)
    {
        StopCoroutines();

        // Every enum case either replaces this array or returns, so its three empty entries are
        // never instantiated.
        GameObject[] cards = new GameObject[3];
        switch (_class)
        {
            case ClassWarriorRogueMage.Mage:
                cards = mageCards;
                break;
            
            case ClassWarriorRogueMage.Rogue:
                cards = rogueCards;
                break;

            case ClassWarriorRogueMage.Warrior:
                cards = warriorCards;
                break;

            case ClassWarriorRogueMage.None:
                Debug.LogWarning("Parameter class cannot be ClassWarriorRogueMage.None\n");
                return;
        }

        activeCoroutine = StartCoroutine(ShowExtractedCardsCO(cards));
    }

    private System.Collections.IEnumerator ShowExtractedCardsCO(GameObject[] _cards)
    {
        CanvasGroup[] canvasGroups = new CanvasGroup[3] {repo.extractedCard_1.canvasGroup, repo.extractedCard_2.canvasGroup, repo.extractedCard_3.canvasGroup};

        foreach (var group in canvasGroups)
        {
            // Slots go invisible before their cards are swapped, then fade in below.
            group.alpha = 0f;
        }

        RectTransform[] parents = new RectTransform[3] {repo.extractedCard_1.rect, repo.extractedCard_2.rect, repo.extractedCard_3.rect};
        
        foreach (var parent in parents)
        {
            // Only the first child of each slot is removed. DestroyImmediate makes it disappear
            // before the new card is parented in the same frame.
            if (parent.childCount.Equals(0)) continue;

            DestroyImmediate(parent.GetChild(0).gameObject);
        }

        for (int i = 0; i < _cards.Length; i++)
        {
            var card = Instantiate(_cards[i], parents[i]);
            PlayerAbilityCard c = card.GetComponent<PlayerAbilityCard>();
            // The card's own canvas groups are made opaque, so the slot's group alone controls
            // visibility.
            c.commonData.backgroundCanvasGroup.alpha = 1;
            c.commonData.generalCanvasGroup.alpha = 1;
        }

        foreach (var canvasGroup in canvasGroups)
        {
            // Slot fades start 0.15 realtime seconds apart: slot 1 at 0, slot 2 at 0.15, slot 3 at
            // 0.30. Their coroutines are recorded so StopCoroutines can halt them.
            fadeCoroutines.Add(UtilitiesUI.ObjectActivation(canvasGroup, 0.5f));
            yield return new WaitForSecondsRealtime(0.15f);
        }
    }

    private void StopCoroutines()
    {
        if (fadeCoroutines == null)
            fadeCoroutines = new List<Coroutine>();

        // Stops only the staggering coroutine; the fades already handed to UtilitiesUI are stopped
        // one by one below.
        if (activeCoroutine != null) StopCoroutine(activeCoroutine);

        foreach (var coroutine in fadeCoroutines)
        {
            UtilitiesUI.StopUiCoroutine(coroutine);
        }

        fadeCoroutines.Clear();
    }

    private void RandomizeFirstCardsForClass(ClassWarriorRogueMage _class, ref GameObject[] _classCards)
    {
        // The returned list is shrunk by RemoveAt, which keeps the three picks distinct. It must
        // hold at least three cards.
        List<GameObject> cards = EventManager.Invoke<List<GameObject>, ClassWarriorRogueMage>(Topic.PlayerAbilityCardsListRequest, _class);

        _classCards = new GameObject[3];
        for (int i = 0; i < _classCards.Length; i++)
        {
            // With 5 cards, the first pick is in 0 to 4, the second in 0 to 3 and the third in 0
            // to 2.
            int rand = Random.Range(0, cards.Count);
            _classCards[i] = cards[rand];
            cards.RemoveAt(rand);
        }
    }

    /// <summary>
    /// For None, no case matches and the result is three null entries.
    /// </summary>
    private AbilityCardInstanceData[] GetExtractedCardsFromClass(ClassWarriorRogueMage _class)
    {
        AbilityCardInstanceData[] instances = new AbilityCardInstanceData[3];
        switch (_class)
        {
            case ClassWarriorRogueMage.Mage:
                for (int i = 0; i < instances.Length; i++)
                {
                    instances[i] = mageCards[i].GetComponent<PlayerAbilityCard>().instanceData;
                }
                break;

            case ClassWarriorRogueMage.Rogue:
                for (int i = 0; i < instances.Length; i++)
                {
                    instances[i] = rogueCards[i].GetComponent<PlayerAbilityCard>().instanceData;
                }
                break;

            case ClassWarriorRogueMage.Warrior:
                for (int i = 0; i < instances.Length; i++)
                {
                    instances[i] = warriorCards[i].GetComponent<PlayerAbilityCard>().instanceData;
                }
                break;
        }
        return instances;
    }
    #endregion

    #region Coroutines
    #endregion
}
