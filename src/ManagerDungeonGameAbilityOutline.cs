/*
 * Drag source for one player ability slot's outline. A press sets the pressed animation trigger
 * and broadcasts DragBegun with the outline, parent, slot and card. It turns off this image's
 * raycasting and asks for an area-of-effect evaluation of the slot's ability. A pointer-up or
 * end-drag, whichever arrives first, broadcasts DragEnd and restores raycasting. Topics prefixed
 * with the slot name fade the outline in or out and set which card this slot carries.
 */
using System;
using System.Collections.Generic;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EventManager = Package.EventManager;
using Object = UnityEngine.Object;

public class ManagerDungeonGameAbilityOutline : ManagerBaseClass, IEndDragHandler, IDragHandler, IPointerUpHandler,
    IPointerDownHandler {
    [SerializeField] private RepoDungeonGameAbilityOutline repoDungeonGameAbilityOutline;
    [SerializeField] private PlayerSlotEnum playerSlotEnum;
    [SerializeField] private GameObject parent;
    [SerializeField] private GameObject outline;
    /// <summary>
    /// Maps the visibility flag to a fade-in (true) or a half-length fade-out (false) on the repo's
    /// CanvasGroup. Both keys exist, so the lookup in the listener cannot miss.
    /// </summary>
    private static readonly Dictionary<bool, Action<RepoDungeonGameAbilityOutline>> OutlineVisibilityBehaviours =
        new Dictionary<bool, Action<RepoDungeonGameAbilityOutline>> {
            {
                true,
                (RepoDungeonGameAbilityOutline _repoDungeonGameAbilityOutline) => UtilitiesUI.ObjectEnhancedActivation(
                    _repoDungeonGameAbilityOutline.canvasGroup, 1f, ConstantValues.FADEINTIME, 0f, 0f, 0f)
            }, {
                false,
                (RepoDungeonGameAbilityOutline _repoDungeonGameAbilityOutline) => UtilitiesUI.ObjectEnhancedDeactivation(
                    _repoDungeonGameAbilityOutline.canvasGroup, 1f, 0f, ConstantValues.FADEOUTTIME / 2f, 0f)
            }
        };
    /// <summary>
    /// True from a pointer-down until the first release. It keeps DragEnd from firing twice when
    /// both pointer-up and end-drag arrive.
    /// </summary>
    private bool grabbed;
    private Animator animator;
    /// <summary>
    /// Stays None until this slot's initialization event supplies a card; DragBegun sends whatever
    /// value is current.
    /// </summary>
    private AbilityCardEnum abilityCardName = AbilityCardEnum.None;

    protected override void PreInitialization() {
        base.PreInitialization();
        // Taken from the outline object, not from the repo's animator field.
        animator = outline.GetComponent<Animator>();
    }

    protected override void AddEvents() {
        base.AddEvents();
        // Prefixing each topic with the slot name gives every slot its own channel.
        EventManager.EventManager.AddEvent<bool>(playerSlotEnum.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, TopicType.Event, true);
        EventManager.EventManager.AddEvent<AbilityCardEnum>(playerSlotEnum.ToString() + DungeonGameAbilityOutlineTopics.OutlineInitialization, TopicType.Event, true);
    }

    protected override void AddListeners() {
        base.AddListeners();
        EventManager.EventManager.AddListener<bool>(playerSlotEnum.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, (bool _visibilityState) => OutlineVisibilityBehaviours[_visibilityState]?.Invoke(repoDungeonGameAbilityOutline));
        EventManager.EventManager.AddListener<AbilityCardEnum>(playerSlotEnum.ToString() + DungeonGameAbilityOutlineTopics.OutlineInitialization, (AbilityCardEnum _abilityCardName) => abilityCardName = _abilityCardName);
    }

    public void OnEndDrag(PointerEventData eventData) {
        // Triggers stay set until consumed, so they are cleared even when no grab is active.
        animator.ResetTrigger("Pressed");
        animator.ResetTrigger("Normal");
        animator.ResetTrigger("Disabled");
        if (!grabbed) {
            return;
        }

        EventManager.EventManager.Invoke(DungeonGameTopics.DragEnd);
        gameObject.GetComponent<Image>().raycastTarget = true;
        grabbed = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (!grabbed) {
            return;
        }

        EventManager.EventManager.Invoke(DungeonGameTopics.DragEnd);
        gameObject.GetComponent<Image>().raycastTarget = true;
        grabbed = false;
    }

    /// <summary>
    /// Left empty on purpose; implementing IDragHandler is what makes this object the drag target
    /// that receives OnEndDrag.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
    }

    public void OnPointerDown(PointerEventData eventData) {
        animator.SetTrigger("Pressed");
        EventManager.EventManager.Invoke<GameObject, GameObject, PlayerSlotEnum, AbilityCardEnum>(DungeonGameTopics.DragBegun, outline, parent, playerSlotEnum, abilityCardName);
        // With raycasting off, pointer events during the drag pass through this image to whatever
        // lies beneath.
        gameObject.GetComponent<Image>().raycastTarget = false;
        grabbed = true;
        // The slot is found by adding 3 to the player slot's integer value; for example, value 0
        // becomes SlotEnum value 3. That slot's ability is fetched and sent for evaluation.
        EventManager.EventManager.Invoke<AbilityAndTrapClass.EffectClass>(FeedbackAOE_Topics.EvaluateAbility, EventManager.EventManager.Invoke<AbilityAndTrapClass.EffectClass>(SlotTopics.GetAbilityRequest.ToString() + (SlotEnum)((int)playerSlotEnum + 3)));
    }
}
