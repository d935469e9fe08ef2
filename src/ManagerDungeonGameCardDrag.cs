/*
 * Lets the player drag ability card outlines, with one OutlineDrag entry per player slot, selected
 * by casting PlayerSlotEnum to int. DragBegun fills that entry, moves the outline under this
 * manager, hides the other slots' outlines and starts FollowFingerCO. It then checks the card's
 * resource costs and lights the drop zones. DragEnd replaces the follow coroutine with MoveBackCO,
 * which returns the outline to its start position, then restores every outline and clears every
 * drop zone. DragEnd and PlayerAbilityUsed use the slot of the last DragBegun, so one must have
 * fired before either of them.
 */
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System;
using System.Collections;
using AbilityAndTrapClass;

public class ManagerDungeonGameCardDrag : ManagerBaseClass
{
    /// <summary>
    /// Indexed by (int)PlayerSlotEnum, so it needs an entry at every slot value that DragBegun can
    /// receive; a slot that casts to 2 needs at least three entries.
    /// </summary>
    [SerializeField] private OutlineDrag[] outlineDrag;

    /// <summary>
    /// -1 means no drag has begun yet; otherwise the slot of the last DragBegun, which
    /// PlayerAbilityUsed still reads after DragEnd.
    /// </summary>
    private int currentCoroActiveIndex = -1;

    /// <summary>
    /// True from DragBegun to DragEnd; DragIsActive reports it.
    /// </summary>
    private bool dragIsActive = false;

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<GameObject, GameObject, PlayerSlotEnum, AbilityCardEnum>(DungeonGameTopics.DragBegun.ToString(), TopicType.Event, true);
        EventManager.AddEvent(DungeonGameTopics.DragEnd.ToString(), true);
        EventManager.AddEvent<bool>(DungeonGameTopics.DragIsActive.ToString(), TopicType.Function, true);
        EventManager.AddEvent<PossibleDropZone>(DungeonGameTopics.PlayerAbilityUsed.ToString(), TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // Payload order: the outline being dragged, a GameObject stored as parentObjGo, the slot
        // the card sits in, and the card's ability.
        EventManager.AddListener<GameObject, GameObject, PlayerSlotEnum, AbilityCardEnum>(DungeonGameTopics.DragBegun.ToString(), (_outline, _parentObjGo, _playerCardSlot, _abilityCardName) =>
        {
            currentCoroActiveIndex = (int)_playerCardSlot;
            dragIsActive = true;

            // A MoveBackCO from an earlier drag of this slot may still be running; stopping it
            // keeps two coroutines from writing the outline's position in the same frame.
            if (outlineDrag[currentCoroActiveIndex].coro != null)
            {
                StopCoroutine(outlineDrag[currentCoroActiveIndex].coro);
                outlineDrag[currentCoroActiveIndex].coro = null;
            }

            outlineDrag[currentCoroActiveIndex].outline = _outline;
            outlineDrag[currentCoroActiveIndex].parentObjGo = _parentObjGo;
            outlineDrag[currentCoroActiveIndex].abilityCardName = _abilityCardName;
            outlineDrag[currentCoroActiveIndex].playerSlotEnum = _playerCardSlot;

            // Moves the outline out of its hierarchy for the drag; DragEnd sets its parent back to
            // parentObjGo.
            outlineDrag[currentCoroActiveIndex].outline.transform.SetParent(gameObject.transform);

            PlayerSlotEnum[] _enumCopy = UtilitiesGen.GetEnumValues<PlayerSlotEnum>();

            for (int i = 0; i < _enumCopy.Length; i++)
            {
                // Hides every other slot's outline and leaves the dragged slot and None alone;
                // DragEnd shows all three again.
                if (_enumCopy[i].Equals(_playerCardSlot) || _enumCopy[i].Equals(PlayerSlotEnum.None))
                {
                    continue;
                }
                EventManager.Invoke<bool>(_enumCopy[i].ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility.ToString(), false);
            }
            outlineDrag[currentCoroActiveIndex].coro = StartCoroutine(FollowFingerCO(currentCoroActiveIndex));

            // The influence zone is fetched before the conversion check, but it is used only when
            // the check passes.
            var influenceZone = EventManager.Invoke<VariableInfluenceZoneEnum,AbilityCardEnum>(Topic.PlayerAbilityCardInfluenceZoneRequest.ToString(), _abilityCardName);

            // If the card has no matching PossibleAbilities value, the listener returns here with
            // the follow coroutine already running and no drop zone lit, not even PlayerDeck.
            if (!UtilitiesGen.EnumConversionIsPossible<PossibleAbilities>(_abilityCardName, PossibleAbilities.Allucination))
            {
                Debug.LogError("Issue Converting AbilityCardEnum to PossibleAbilities on Card Drag\n");
                return;
            }
            var abilitiesEnum = UtilitiesGen.EnumConverter<PossibleAbilities>(_abilityCardName, PossibleAbilities.Allucination);
            LogicEffectClass logicEffectClass = EventManager.Invoke<LogicEffectClass, PossibleAbilities>(Topic.CardEffectsLogicRequest.ToString(), abilitiesEnum);

            var playerStats = EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest.ToString());
            var playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest.ToString());

            bool resourcesAvailable = true;

            // Only Mana, Energy and Gold entries of the bot effects count as costs; other effects
            // never block the drop.
            var resourcesNeeded = logicEffectClass.botEffectsLogic.FindAll(x => x.effect == Effects.Mana || x.effect == Effects.Energy || x.effect == Effects.Gold);

            // The loop stops at the first resource the player cannot pay.
            for (int i = 0; i < resourcesNeeded.Count && resourcesAvailable ; i++)
            {
                switch (resourcesNeeded[i].effect)
                {
                    case Effects.Energy:
                        // A negative values[0] is a cost and a positive one is a gain that never
                        // blocks. With a cost of -3 and 2 energy, 3 > 2 marks the card
                        // unaffordable; with -2 and 2 energy, 2 > 2 is false, so it stays
                        // affordable.
                        if(resourcesNeeded[i].values[0] < 0 && Math.Abs(resourcesNeeded[i].values[0]) > playerStats.CurrentEnergy)
                        {
                            resourcesAvailable = false;
                        }
                        break;
                    case Effects.Gold:
                        if (resourcesNeeded[i].values[0] < 0 && Math.Abs(resourcesNeeded[i].values[0]) > playerEconomy.CurrentGold)
                        {
                            resourcesAvailable = false;
                        }
                        break;
                    case Effects.Mana:
                        if (resourcesNeeded[i].values[0] < 0 && Math.Abs(resourcesNeeded[i].values[0]) > playerStats.CurrentMana)
                        {
                            resourcesAvailable = false;
                        }
                        break;
                }
            }

            // An affordable card lights the three enemy zones if it targets enemies, and the
            // player stats panel otherwise.
            if (resourcesAvailable)
            {
                if (influenceZone == VariableInfluenceZoneEnum.Enemies)
                {
                    EventManager.Invoke<bool>(PossibleDropZone.LeftEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(),true);
                    EventManager.Invoke<bool>(PossibleDropZone.MidEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), true);
                    EventManager.Invoke<bool>(PossibleDropZone.RightEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), true);
                }
                else
                {
                    EventManager.Invoke<bool>(PossibleDropZone.PlayerStatsPanel.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), true);
                }
            }
            // The player deck zone is lit even when the card is unaffordable, so the card can
            // always be dropped back.
            EventManager.Invoke<bool>(PossibleDropZone.PlayerDeck.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), true);
        });
        EventManager.AddListener(DungeonGameTopics.DragEnd.ToString(), () =>
        {
            dragIsActive = false;
            outlineDrag[currentCoroActiveIndex].outline.transform.SetParent(outlineDrag[currentCoroActiveIndex].parentObjGo.transform);
            // Puts the outline at sibling index slot + 1; slot value 0 goes to index 1.
            outlineDrag[currentCoroActiveIndex].outline.transform.SetSiblingIndex(currentCoroActiveIndex + 1);
            // Stops the FollowFingerCO started by DragBegun.
            StopCoroutine(outlineDrag[currentCoroActiveIndex].coro);
            outlineDrag[currentCoroActiveIndex].coro = null;
            // The target is read from originalPositionGo at this moment, so the outline moves back
            // to wherever that object is now.
            outlineDrag[currentCoroActiveIndex].coro = StartCoroutine(MoveBackCO(currentCoroActiveIndex, outlineDrag[currentCoroActiveIndex].originalPositionGo.transform.position));

            // Shows all three slot outlines, including the dragged slot's, undoing the hiding done
            // in DragBegun.
            EventManager.Invoke<bool>(PlayerSlotEnum.LeftPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility.ToString(), true);
            EventManager.Invoke<bool>(PlayerSlotEnum.MidPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility.ToString(), true);
            EventManager.Invoke<bool>(PlayerSlotEnum.RightPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility.ToString(), true);

            // Clears all five drop zones whichever of them DragBegun lit.
            EventManager.Invoke<bool>(PossibleDropZone.LeftEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), false);
            EventManager.Invoke<bool>(PossibleDropZone.MidEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), false);
            EventManager.Invoke<bool>(PossibleDropZone.RightEnemy.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), false);
            EventManager.Invoke<bool>(PossibleDropZone.PlayerStatsPanel.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), false);
            EventManager.Invoke<bool>(PossibleDropZone.PlayerDeck.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged.ToString(), false);
        });

        EventManager.AddListener<bool>(DungeonGameTopics.DragIsActive.ToString(), () =>
        {
            return dragIsActive;
        });

        // Hides the dragged outline over 0.1 s and sends the slot stored at the last DragBegun,
        // with the zone it was dropped on.
        EventManager.AddListener<PossibleDropZone>(DungeonGameTopics.PlayerAbilityUsed.ToString(), (_possibleDropZone) =>
        {
            UtilitiesUI.ObjectDeactivation(outlineDrag[currentCoroActiveIndex].outline,0,0.1f);
            EventManager.Invoke<PlayerSlotEnum, PossibleDropZone>(AdventureTopics.PlayerActionDataSend.ToString(), outlineDrag[currentCoroActiveIndex].playerSlotEnum, _possibleDropZone);
        });
    }

    private void Start()
    {
        foreach (OutlineDrag item in outlineDrag)
        {
            // Gives every entry the player deck's transform object as parentObjGo. The Player
            // deck's DeckTransformRequest listener must be registered before Start runs.
            item.parentObjGo = EventManager.Invoke<Transform>(CharacterTypeEnum.Player.ToString() + DeckTopics.DeckTransformRequest.ToString()).gameObject;
        }
    }

    /// <summary>
    /// Runs until DragEnd stops it. Each frame it covers the fraction speed * deltaTime of the gap
    /// to the pointer; at 60 fps that is 10 * 0.0167 ≈ 0.17 of the remaining distance, so the
    /// outline trails the pointer smoothly.
    /// </summary>
    IEnumerator FollowFingerCO(int _outlineIndex)
    {
        float speed = 10;

        while (true)
        {
            // The screen point's depth is the camera's distance along z, and z is then forced to
            // -10.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Camera.main.transform.position.z));
            Vector3 mousepositionWorld = Camera.main.ScreenToWorldPoint(mousePosition);
            mousepositionWorld.z = -10;
            outlineDrag[_outlineIndex].outline.gameObject.transform.position = Vector3.Lerp(outlineDrag[_outlineIndex].outline.gameObject.transform.position, mousepositionWorld, speed * Time.deltaTime);
            yield return null;
        }
    }
    /// <summary>
    /// timeTaken grows by deltaTime / 0.5, so it reaches 1 after about 0.5 s. Because each step
    /// lerps from the current position with a growing factor, the motion slows toward the target.
    /// The "Normal" trigger fires once, when timeTaken passes 0.15, about 0.075 s in.
    /// </summary>
    IEnumerator MoveBackCO(int _outlineIndex, Vector3 _originalPosition)
    {
        float speed = 0.5f;

        float timeTaken = 0;
        bool animationStarted = false;

        while (timeTaken < 1)
        {
            timeTaken += Time.deltaTime / speed;
            outlineDrag[_outlineIndex].outline.gameObject.transform.position = Vector3.Lerp(outlineDrag[_outlineIndex].outline.gameObject.transform.position, _originalPosition, timeTaken);

            if (timeTaken > 0.15f && !animationStarted)
            {
                outlineDrag[_outlineIndex].outline.GetComponent<Animator>().SetTrigger("Normal");
                animationStarted = true;
            }

            yield return null;
        }
        // Sets the exact target, since the last lerp step can stop short, then parents the outline
        // beside originalPositionGo as the last child and activates it.
        outlineDrag[_outlineIndex].outline.gameObject.transform.position = _originalPosition;
        outlineDrag[_outlineIndex].outline.gameObject.transform.SetParent(outlineDrag[_outlineIndex].originalPositionGo.transform.parent);
        outlineDrag[_outlineIndex].outline.gameObject.transform.SetAsLastSibling();
        UtilitiesUI.ObjectActivation(outlineDrag[_outlineIndex].outline);
    }

    /// <summary>
    /// Drag state for one player slot; parentObjGo is hidden in the Inspector because Start fills
    /// it.
    /// </summary>
    [Serializable]
    class OutlineDrag
    {
        [HideInInspector] public GameObject parentObjGo;
        public GameObject outline;
        public AbilityCardEnum abilityCardName;
        public PlayerSlotEnum playerSlotEnum;
        /// <summary>
        /// Holds whichever coroutine moves this outline: FollowFingerCO while dragging and
        /// MoveBackCO after the drop.
        /// </summary>
        public Coroutine coro;
        public GameObject originalPositionGo;
    }
}
