/*
 * Drives two outlines on one drop zone while an ability is dragged: a drop outline marking the
 * zone as a target and a hover outline shown while the finger is over it. Each instance registers
 * three topics whose names start with its zone type name, so outside code and other zones reach
 * one specific zone by building that string. Pointer enter and exit swap the two outlines only
 * while a drag runs and this zone's drop outline is on. For area abilities on enemy zones, the
 * swap is broadcast to every living enemy slot instead. A drop hides the player ability outlines,
 * resets all enemy zones and reports this zone as the ability's target.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.EventSystems;

public class ManagerDungeonGameFingerHoverOutline : ManagerBaseClass, IPointerEnterHandler, IPointerExitHandler, IDropHandler
{
    [SerializeField] RepoDungeonGameFingerHoverOutline repoDungeonGameFingerHoverOutline;

    /// <summary>
    /// Its name prefixes every topic this instance registers, so each zone gets its own three
    /// topics; for enemy zones its numeric value minus 2 is the monster index.
    /// </summary>
    [SerializeField] PossibleDropZone possibleDropZoneType;

    /// <summary>
    /// Set only by the DropOutlineStateChanged listener; pointer enter and exit do nothing while it
    /// is false.
    /// </summary>
    bool dropIsActive = false;
    /// <summary>
    /// True between a counted pointer enter and the next exit or drop; OnDrop ignores drops while
    /// it is false.
    /// </summary>
    bool hoverZoneActive = false;

    protected override void AddEvents()
    {
        base.AddEvents();

        // These topics are listened to in AddListeners; other zones reach this instance by
        // building the same name, as the area loops in OnPointerEnter and OnPointerExit do.
        EventManager.AddEvent<bool>(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged, TopicType.Event, true);
        EventManager.AddEvent<bool>(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.SetHoverOutlineCanvasGroup, TopicType.Event, true);
        EventManager.AddEvent(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.ResetAll, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.DropOutlineStateChanged, (bool _changeState) =>
        {
            // Zone types from 2 upward are enemy slots, mapped to monster indices 0, 1 and 2. A
            // dead monster never gets a drop outline; turning the state off always goes through.
            if(_changeState && (int)possibleDropZoneType - 2 >= 0)
            {
                // Game data is fetched only when turning on the outline of an enemy zone.
                DungeonGameData dungeonGameData = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);
                if (dungeonGameData.LevelMonsters[((int)possibleDropZoneType) - 2].possibleEnemiesInstanceData.isDead)
                {
                    Debug.Log("No Outline because " + possibleDropZoneType + " is dead\n");
                    return;
                }
            }

            // Stored only after the dead check, so turning on a dead enemy's zone leaves
            // dropIsActive as it was and no outline fades in.
            dropIsActive = _changeState;

            if (dropIsActive)
            {
                UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);
            }
            else
            {
                UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
            }
        });

        // Swaps the two outlines: true shows the hover outline and hides the drop outline, and
        // false does the reverse. It checks neither dropIsActive nor dead monsters; the area loops
        // skip dead slots themselves.
        EventManager.AddListener(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.SetHoverOutlineCanvasGroup, (bool _value) =>
        {
            if(_value)
            {
                UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);
                UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
            }
            else
            {
                UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);
                UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
            }

        });

        // Fades both outlines out without touching dropIsActive or hoverZoneActive.
        EventManager.AddListener(possibleDropZoneType.ToString() + FingerHoverOutlineTopics.ResetAll, () =>
        {
            UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
            UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
        });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Needs both a running drag, asked through DungeonGameTopics.DragIsActive, and an active
        // drop outline on this zone.
        if (!EventManager.Invoke<bool>(DungeonGameTopics.DragIsActive) || !dropIsActive) return;

        if (debugMode) Debug.Log("Passato Sopra " + gameObject.name + "\n");

        // Set before any outline change so that a drop on this zone is accepted.
        hoverZoneActive = true;

        // An area ability aimed at any enemy lights up every living enemy slot. The stats panel and the
        // player deck keep single-target feedback.
        if (EventManager.Invoke<bool>(FeedbackAOE_Topics.GetIsAoeRequest) && possibleDropZoneType != PossibleDropZone.PlayerStatsPanel && possibleDropZoneType != PossibleDropZone.PlayerDeck)
        {
            // Create Outline in all possible enemy slots
            for (int i = 0; i < 3; i++)
            {
                if (EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).LevelMonsters[i].possibleEnemiesInstanceData.isDead) continue;
                // Adding 2 turns a monster index back into its zone type; for example, index 1
                // gives zone value 3 and that zone's topic. This zone itself is reached through
                // the same event rather than directly.
                EventManager.Invoke<bool>(((PossibleDropZone)(i + 2)).ToString() +
                    FingerHoverOutlineTopics.SetHoverOutlineCanvasGroup, true);
            }
        }
        else
        {
            // The single-target case does the same swap as the listener with true, but only on
            // this zone's own groups.
            UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);
            UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Same gates as OnPointerEnter, so an exit while no drag runs leaves hoverZoneActive
        // unchanged.
        if (!EventManager.Invoke<bool>(DungeonGameTopics.DragIsActive) || !dropIsActive) return;

        if (debugMode) Debug.Log("Uscito fuori " + gameObject.name + "\n");

        hoverZoneActive = false;

        // Mirrors the area case of OnPointerEnter, sending false so that each living enemy slot
        // brings back its drop outline.
        if (EventManager.Invoke<bool>(FeedbackAOE_Topics.GetIsAoeRequest) && possibleDropZoneType != PossibleDropZone.PlayerStatsPanel && possibleDropZoneType != PossibleDropZone.PlayerDeck)
        {
            for (int i = 0; i < 3; i++)
            {
                if (EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).LevelMonsters[i].possibleEnemiesInstanceData.isDead) continue;

                EventManager.Invoke<bool>(((PossibleDropZone)(i + 2)).ToString() + FingerHoverOutlineTopics.SetHoverOutlineCanvasGroup, false);
            }
        }
        else
        {
            UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameFingerHoverOutline.dropZoneOutlineCanvasGroup, 1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);
            UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Only a drop that follows a counted pointer enter goes on.
        if (!hoverZoneActive) return;

        if (debugMode) Debug.Log("Droppato " + gameObject.name + "\n");

        hoverZoneActive = false;
        // Hides the ability outline on all three player slots, whichever zone took the drop.
        EventManager.Invoke<bool>(PlayerSlotEnum.LeftPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, false);
        EventManager.Invoke<bool>(PlayerSlotEnum.MidPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, false);
        EventManager.Invoke<bool>(PlayerSlotEnum.RightPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, false);

        // Resets all three enemy zones, even for drops on player zones.
        EventManager.Invoke(PossibleDropZone.LeftEnemy.ToString() + FingerHoverOutlineTopics.ResetAll);
        EventManager.Invoke(PossibleDropZone.MidEnemy.ToString() + FingerHoverOutlineTopics.ResetAll);
        EventManager.Invoke(PossibleDropZone.RightEnemy.ToString() + FingerHoverOutlineTopics.ResetAll);

        // Fades this zone's own hover outline directly, because the ResetAll calls above reach
        // only enemy zones.
        UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameFingerHoverOutline.hoverOutlineCanvasGroup, 1.0f, 0.0f, ConstantValues.FADEOUTTIME, 0.0f);

        // Reports this zone's type as the target of the used ability.
        EventManager.Invoke<PossibleDropZone>(DungeonGameTopics.PlayerAbilityUsed, possibleDropZoneType);
    }
}
