/*
 * Keeps a lookup from ability to slot for one class panel, and also runs in edit mode. On each
 * Update while enable is set, it rebuilds slotReference from every SlotIdentifier found under this
 * object. Each entry pairs a slot's ability with the slot itself, so the panel manager can find
 * slots by ability. In debug mode it logs each slot's sibling index.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[ExecuteInEditMode]
public class RepoDeckBuilderClassPanel : MonoBehaviour
{
    [Header("Editor Settings")]
    public bool pressToUpdate;
    public bool enable;
    public bool debugMode;

    [Header("Panels Reference")]
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Rebuilt on every enabled Update, so manual edits to it are overwritten.
    /// </summary>
    public List<SlotReference> slotReference;

    private void Update()
    {
        if (!enable)
        {
            return;
        }
        SlotIdentifier[] cellComponents = gameObject.GetComponentsInChildren<SlotIdentifier>();

        if (cellComponents != null)
        {
            // Emptied before refilling so the list mirrors the current children without
            // duplicates.
            slotReference.Clear();
            slotReference.TrimExcess();

            foreach (SlotIdentifier component in cellComponents)
            {
                slotReference.Add(new SlotReference { abilityCardEnum = component.slotInstanceReferences.abilityCard, slotIdentifier = component });
            }
            if (debugMode)
            {
                foreach (SlotIdentifier item in cellComponents)
                {
                    Debug.Log(item.gameObject.name + " has this Sibling Index: " + item.gameObject.transform.GetSiblingIndex() + "\n");
                }
            }
        }
        else
        {
            if (debugMode)
            {
                Debug.Log("No slot identifier scripts found as children\n");
            }
        }
    }
}

/// <summary>
/// Serializable so each pair appears and is saved in the inspector.
/// </summary>
[Serializable]
public class SlotReference{
    public AbilityCardEnum abilityCardEnum;
    public SlotIdentifier slotIdentifier;
}
