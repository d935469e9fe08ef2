/*
 * Plays the loot reveal for an array of card prefabs, one card at a time. A StartLootSequence
 * event stores the array. If a parent canvas group exists, it also hides the fight and interface
 * canvases. It then calls SpawnChest for the first card. A click on the chest button runs
 * SpawnCard, and a click on the fade button runs Disappear. Disappear then spawns the chest for
 * the next card or raises EndLootSequence. The steps share the card, rarityInt, lootedCards and
 * index fields. Timed callbacks through UtilitiesGen.CallMethod order the animations, sounds and
 * button listeners. SpawnChest and SpawnCard disable UI interactions at their start and enable
 * them again after their delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;

public class ChestAnimationManager : ManagerBaseClass
{
    /// <summary>
    /// Indexed by rarityInt, so it needs one entry for each rarity value minus one;
    /// rarityAudioClips follows the same indexing.
    /// </summary>
    public Color[] rarityColors;
    public AudioClipName[] rarityAudioClips;
    public CanvasGroup chest;
    public GameObject cardGlow;
    public Transform cardParent;
    public Animator chestAnimator;
    public Button chestButton;
    public Button cardFadeButton;
    public GameObject cardFadeHitboxObj;
    public ParticleSystem fadeEffect;

    /// <summary>
    /// The instance made by the latest SpawnChest; the chest button listener reads this field when
    /// clicked, not when the listener is added.
    /// </summary>
    private GameObject card;
    private Transform parentTransform;
    private CanvasGroup parentCanvasGroup;
    /// <summary>
    /// Set in SpawnChest and read later by SpawnCard's delayed rarity sound, so it must still
    /// belong to the current card then.
    /// </summary>
    private int rarityInt;    
    private GameObject[] lootedCards;
    /// <summary>
    /// Position in lootedCards of the card now shown; each sequence starts it at 0.
    /// </summary>
    private int index;    
    /// <summary>
    /// Tinted in SpawnChest to the current rarity colour; the tint applies to whatever renders with
    /// this material.
    /// </summary>
    public Material cardGlowMaterial; 

    protected override void AddEvents()
    {
        base.AddEvents();

        // StartLootSequence carries the array of card prefabs to reveal, in order.
        EventManager.AddEvent<GameObject[]>(LootTopics.StartLootSequence, TopicType.Event);
        EventManager.AddEvent(LootTopics.EndLootSequence);
    }



    /// <summary>
    /// The chest button stays non-interactive until a chest is spawned; the parent's CanvasGroup,
    /// if there is one, is kept so the whole view can be shown when a sequence starts.
    /// </summary>
    protected override void PreInitialization()
    {
        base.PreInitialization();

        chestButton.interactable = false;
        parentTransform = transform.parent;
        if (parentTransform != null)
        {
            parentCanvasGroup = parentTransform.GetComponent<CanvasGroup>();
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<GameObject[]>(LootTopics.StartLootSequence, (GameObject[] _lootedCards) =>
        {
            Debug.Log("Start of loot sequence");
            if (parentCanvasGroup != null)
            {

                // Each topic is the hide topic followed by a canvas name, and every one is given
                // FADEINTIME as its fade argument.
                EventManager.Invoke(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.EnemyFightCanvas.ToString(), ConstantValues.FADEINTIME);
                EventManager.Invoke(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.HoveringCanvas.ToString(), ConstantValues.FADEINTIME);
                EventManager.Invoke(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.PlayerFightCanvas.ToString(), ConstantValues.FADEINTIME);
                EventManager.Invoke(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.UserInterfaceCanvas.ToString(), ConstantValues.FADEINTIME);


                UtilitiesUI.ObjectActivation(parentCanvasGroup);
            }
            lootedCards = _lootedCards;
            // A new sequence starts from its first card, without the clicks that the last card of
            // an earlier sequence left and with the fade button usable again.
            index = 0;
            chestButton.onClick.RemoveAllListeners();
            cardFadeButton.onClick.RemoveAllListeners();
            cardFadeButton.interactable = true;
            // An empty or null array throws here, since index 0 is read without a check.
            SpawnChest(lootedCards[index]);

            EventManager.Invoke(BetaTopics.ShowBetaPanel);
        });
    }

    /// <summary>
    /// Resets the chest animator and instantiates the card prefab under cardParent. It then sets
    /// the Rarity parameter, the glow colour and the button from that card's rarity. One second
    /// later the chest button appears and UI interactions return. A click on the button hides it
    /// and reveals the card.
    /// </summary>
    private void SpawnChest(GameObject _card)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        Debug.Log("SPAWNING CHEST");

        chestAnimator.SetInteger("Rarity", -1);
        chestAnimator.Play("Empty");
        // The callback runs after the rest of this method, so by the time the button can be
        // clicked, card already holds the new instance.
        UtilitiesGen.CallMethod(1, () =>
        {

            chestButton.gameObject.SetActive(true);
            EventManager.Invoke(Topic.EnableUiInteractions);
            chestButton.onClick.AddListener(() =>
            {
                chestButton.gameObject.SetActive(false);
                SpawnCard(card);
            });
        });

        card = Instantiate(_card, cardParent);
        // As the first sibling the card comes before cardParent's other children, so in UI order
        // it draws behind them.
        card.transform.SetAsFirstSibling();

        // The rarity enum value minus one gives the array index: a rarity of 1 uses
        // rarityColors[0] and rarityAudioClips[0].
        rarityInt = (int)card.GetComponent<EquipmentCard>().settings.rarity - 1;

        chestAnimator.SetInteger("Rarity", rarityInt);
        chestButton.interactable = true;
        cardGlowMaterial.color = rarityColors[rarityInt];
    }


    /// <summary>
    /// Triggers the chest explosion and the loot sound at once. At 0.6 s it plays the rarity sound,
    /// fades the glow in and fades in the card's canvas groups. At 1.1 s it re-enables UI and shows
    /// the fade hitbox. A click on that button plays fadeEffect, and Disappear follows 0.2 s later.
    /// </summary>
    private void SpawnCard(GameObject _card)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);




        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Loot);
        UtilitiesGen.CallMethod(0.6f, () =>
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, rarityAudioClips[rarityInt]);
        });

        chestAnimator.SetTrigger("Explosion");

        // _card is the scene instance from SpawnChest, so the fades below act on the shown card,
        // not on the prefab.
        var cardComp = _card.GetComponent<EquipmentCard>();
        Debug.Log("SPAWNING CARD: " + cardComp.name);

        UtilitiesGen.CallMethod(0.6f, () =>
        {
            cardGlow.SetActive(true);
            StartCoroutine(FadeImageCO(cardGlow.GetComponent<Image>(), 0, 1, 0.4f));

            UtilitiesUI.ObjectActivation(cardComp.commonData.backgroundCanvasGroup, 0.3f);
            UtilitiesUI.ObjectActivation(cardComp.commonData.generalCanvasGroup, 0.5f);
        });




        UtilitiesGen.CallMethod(1.1f, () =>
        {

            EventManager.Invoke(Topic.EnableUiInteractions);

            cardFadeHitboxObj.SetActive(true);

            cardFadeButton.onClick.AddListener(() =>
            {
                // Turned off on the first click so a second click cannot queue another Disappear
                // for the same card; the next chest or sequence turns it back on.
                cardFadeButton.interactable = false;
                fadeEffect.Play();
                UtilitiesGen.CallMethod(0.2f, () =>
                {

                    Disappear(cardComp);
                });
            });
        });

    }

    /// <summary>
    /// Fades the card's groups and the glow out, then after one second hides the glow and advances
    /// index. If cards remain, it resets both buttons and spawns the next chest; otherwise it
    /// raises EndLootSequence.
    /// </summary>
    private void Disappear(EquipmentCard _card)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);
        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Card);

        cardFadeHitboxObj.SetActive(false);

        UtilitiesUI.ObjectDeactivation(_card.commonData.backgroundCanvasGroup, 0, 0.5f);
        UtilitiesUI.ObjectDeactivation(_card.commonData.generalCanvasGroup, 0, 0.5f);
        StartCoroutine(FadeImageCO(cardGlow.GetComponent<Image>(), 1, 0, 0.5f));


        UtilitiesGen.CallMethod(1, () =>
        {
            cardGlow.SetActive(false);

            index++;

            if (index < lootedCards.Length)
            {
                // Listeners are added on every step rather than replaced, so clearing them keeps
                // the earlier card's handlers from firing with the new ones.
                chestButton.onClick.RemoveAllListeners();
                cardFadeButton.onClick.RemoveAllListeners();

                chestButton.interactable = true;
                cardFadeButton.interactable = true;


                SpawnChest(lootedCards[index]);
            }
            else
            {
                Debug.Log("End of loot sequence");
                EventManager.Invoke(LootTopics.EndLootSequence);
            }


        });
    }

    /// <summary>
    /// Changes only the image's alpha, linearly from start to target, stepping once per frame. t
    /// grows by the frame's share of _fadeTime: with 0.4 s and 0.02 s frames it gains 0.05, about
    /// 20 frames. Lerp clamps t at 1, and the last line sets the exact target. A _fadeTime of 0
    /// makes t infinite, ending the fade after one frame.
    /// </summary>
    private IEnumerator FadeImageCO(Image _img, float _startAlpha, float _targetAlpha, float _fadeTime)
    {
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime / _fadeTime;

            float a = Mathf.Lerp(_startAlpha, _targetAlpha, t);

            _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, a);

            yield return null;
        }

        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, _targetAlpha);
    }




}
