/*
 * Shows a preview of the selected ability card in front of a card-back placeholder image. The
 * placeholder's sprite as set in the scene is captured once and restored on reset. A visibility
 * request fetches the ability's prefab through CardPrefabRequest. A Locked ability removes any
 * preview and shows the lockedAbility sprite. Any other ability restores the default sprite and,
 * when a prefab exists, replaces the previous preview with a fresh instance. Deselection hides the
 * placeholder group and destroys the preview.
 */
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;
using System.Collections.Generic;

/// <summary>
/// Esta clase se encarga de manipular el sprite que muestra el fondo de la carta
/// </summary>
public class ManagerDeckBuilderCardVisibility : ManagerBaseClass
{
    public RepoDeckBuilderCardVisibility repoDeckBuilderCardVisibility;
    public Sprite lockedAbility;

    /// <summary>
    /// Captured in PreInitialization so every reset returns the placeholder to its scene sprite.
    /// </summary>
    private Sprite defaultSprite;
    /// <summary>
    /// The single live preview instance; each new one replaces it.
    /// </summary>
    private GameObject currentCard;
    /// <summary>
    /// Each removed preview is appended here and immediately passed to DestroyObject as the last
    /// element; the list is emptied on Deselection.
    /// </summary>
    private readonly List<GameObject> cardToDestroy = new List<GameObject>();

    #region Unity Functions
    #region Dependency Routine
    protected override void PreInitialization()
    {
        base.PreInitialization();
        defaultSprite = repoDeckBuilderCardVisibility.cardBackPlaceHolderImage.sprite;
    }
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<AbilityCardEnum>(DeckBuilderTopics.UpdateCardVisibilityFeedbackRequest);
        EventManager.AddEvent(DeckBuilderTopics.ResetVisibilitySprite);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(DeckBuilderTopics.ResetVisibilitySprite, delegate
        {
            if(currentCard != null)
            {
                // Hidden at once so the old card disappears even before destruction completes.
                currentCard.SetActive(false);
                cardToDestroy.Add(currentCard);
                DestroyObject(cardToDestroy[cardToDestroy.Count - 1]);
            }

            repoDeckBuilderCardVisibility.cardBackPlaceHolderImage.sprite = defaultSprite;
        });

        EventManager.AddListener<AbilityCardEnum>(DeckBuilderTopics.UpdateCardVisibilityFeedbackRequest, delegate (AbilityCardEnum _ability) 
        {
            // Fetched before the Locked check; for Locked the result is not used.
            GameObject cardToLoad = EventManager.Invoke<GameObject, System.Enum>(Topic.CardPrefabRequest, _ability);
            
            if(_ability == AbilityCardEnum.Locked)
            {
                if (currentCard != null)
                {
                    currentCard.SetActive(false);
                    cardToDestroy.Add(currentCard);
                    DestroyObject(cardToDestroy[cardToDestroy.Count - 1]);
                }
                repoDeckBuilderCardVisibility.cardBackPlaceHolderImage.sprite = lockedAbility;
                return;
            }
            
            // Non-locked abilities get the default back even when no prefab is found and no
            // preview is created.
            repoDeckBuilderCardVisibility.cardBackPlaceHolderImage.sprite = defaultSprite;

            if (cardToLoad != null)
            {
                if (currentCard != null)
                {
                    currentCard.SetActive(false);
                    cardToDestroy.Add(currentCard);
                    DestroyObject(cardToDestroy[cardToDestroy.Count - 1]);
                }

                currentCard = Instantiate(cardToLoad, repoDeckBuilderCardVisibility.cardContainer.transform);
                // Placed last among the container's children so it draws above the others.
                currentCard.transform.SetAsLastSibling();

                Card currentCardScript = currentCard.GetComponent<Card>();
                // Both canvas groups are forced fully visible so the preview shows whatever alpha
                // the prefab was saved with.
                currentCardScript.commonData.backgroundCanvasGroup.alpha = 1;
                currentCardScript.commonData.generalCanvasGroup.alpha = 1;
                // Only custom materials are given _ClipAmount = 1; the built-in UI material is
                // left untouched.
                if (currentCardScript.commonData.background.material.name != ("Default UI Material"))
                {
                    currentCardScript.commonData.background.material.SetFloat("_ClipAmount", 1);
                }
            }
            else
            {
                Debug.Log("With this card " + _ability + " there is not prefab associated\n");
            }
        });

    }
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        EventManager.AddListener(DeckBuilderTopics.Deselection, delegate 
        {
            UtilitiesUI.ObjectActivation(repoDeckBuilderCardVisibility.cardBackPlaceHolderCanvasGroup, 0, 0, 0);

            Destroy(currentCard);
            // Entries were already destroyed when added, so the list only needs emptying.
            cardToDestroy.Clear();
            cardToDestroy.TrimExcess();
        });
    }
    #endregion
    #endregion
}
