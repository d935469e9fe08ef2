/*
 * Drives one inventory slot, identified by its InventoryShop_Slot_Instance value. Topic names are
 * built from that value so every slot gets its own copies, with FadeOut placed before the slot
 * name and the other topics after it. A click selects the slot: the previously selected slot is
 * told to scale out, the new selection is recorded and the card scales in. Other components can
 * fetch the slot's button and rect and can retarget its button graphic.
 */
using Package.EventManager;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;


public class ManagerInventoryShop_Slot : ManagerBaseClass
{
    public InventoryShop_Slot_Instance slot;

    RepoInventoryShop_Slot repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_Slot>();

        repo.buttonSlot.onClick.AddListener(() =>
        {
            if (EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).Equals(slot))
                return;

            if (!EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).Equals(InventoryShop_Slot_Instance.None))
                EventManager.Invoke(InventoryShop_Slot_Topics.FadeOut.ToString() + EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard));

            EventManager.Invoke(SelectedCard_Topics.SetSelectedCard, slot);
            EquipmentCard card = transform.GetChild(0).GetComponent<EquipmentCard>();
            // The background colour is set only when the first child has an EquipmentCard.
            if (card != null)
                EventManager.Invoke(SelectedCard_Topics.SetBackgroundColor, card.settings.rarity);

            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

            StartCoroutine(ScaleInSelectedCardCO());
        });
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        // The slot name is prefixed so several slot instances can register these topics without
        // clashing.
        EventManager.AddEvent(slot.ToString() + InventoryShop_Slot_Topics.ChangeTargetGraphic, true);
        EventManager.AddEvent<Button>(slot.ToString() + InventoryShop_Slot_Topics.GetButtonRequest, TopicType.Function, true);
        EventManager.AddEvent<RectTransform>(slot.ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest, TopicType.Function, true);
        EventManager.AddEvent(InventoryShop_Slot_Topics.FadeOut + slot.ToString(), true);
        EventManager.AddEvent(slot.ToString() + InventoryShop_Slot_Topics.ResetListener, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(slot.ToString() + InventoryShop_Slot_Topics.ChangeTargetGraphic, () =>
        {
            // With no child card this logs a warning and leaves the button unchanged.
            if (transform.childCount.Equals(0))
            {
                Debug.LogWarning("I cannot change target graphic, there's no card inside " + slot.GetStringFromEnum() + "\n");
                return;
            }

            EquipmentCard card = transform.GetChild(0).GetComponent<EquipmentCard>();
            if (card == null) return;

            // Button tinting then acts on the card's background.
            GetComponent<Button>().targetGraphic = card.commonData.background;

        });

        EventManager.AddListener<Button>(slot.ToString() + InventoryShop_Slot_Topics.GetButtonRequest, () =>
        {
            return repo.buttonSlot;
        });

        EventManager.AddListener<RectTransform>(slot.ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest, () =>
        {
            return repo.rectSlot;
        });

        EventManager.AddListener(InventoryShop_Slot_Topics.FadeOut + slot.ToString(), () =>
        {
            StartCoroutine(ScaleOutSelectedCardCO());
        });

        EventManager.AddListener(slot.ToString() + InventoryShop_Slot_Topics.ResetListener, () =>
        {
            // Adds a select handler like the one in PreInitialization, except it reads rarity with
            // no null check, so the first child must carry an EquipmentCard.
            repo.buttonSlot.onClick.AddListener(() =>
            {
                if (EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).Equals(slot))
                    return;

                if (!EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).Equals(InventoryShop_Slot_Instance.None))
                    EventManager.Invoke(InventoryShop_Slot_Topics.FadeOut.ToString() + EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard));

                EventManager.Invoke(SelectedCard_Topics.SetSelectedCard, slot);
                EventManager.Invoke(SelectedCard_Topics.SetBackgroundColor, transform.GetChild(0).GetComponent<EquipmentCard>().settings.rarity);

                EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

                StartCoroutine(ScaleInSelectedCardCO());
            });
        });
    }

    /// <summary>
    /// Disables UI interactions for two phases. In the first, 0.1 s, the selection panel scales
    /// from 0.64 to 0.76 while the card reaches midScale. In the second, 0.05 s, the panel settles
    /// to 0.72 and the card shrinks to endScale. The card is then set to endScale and interactions
    /// are re-enabled. The card background must carry a Shadow component.
    /// </summary>
    IEnumerator ScaleInSelectedCardCO()
    {
        EquipmentCard cardComponent = transform.GetChild(0).GetComponent<EquipmentCard>();
        if (cardComponent != null)
            cardComponent.commonData.background.GetComponent<Shadow>().enabled = false;

        EventManager.Invoke(Topic.DisableUiInteractions);
        Transform card = transform.GetChild(0);
        RectTransform abstractPanelRect = EventManager.Invoke<RectTransform>(SelectedCard_Topics.GetRectTransformRequest);
        Vector3 startScale = card.localScale;
        Vector3 midScale = new Vector3(0.69f, 0.7f, 0.7f);
        Vector3 endScale = new Vector3(0.66f, 0.67f, 0.67f);

        // The selection panel is moved to this slot's rect before it fades in and scales.
        EventManager.Invoke(SelectedCard_Topics.MovePanel, repo.rectSlot.gameObject);
        EventManager.Invoke<Coroutine, float>(SelectedCard_Topics.FadeInPanelRequest, 0.1f);

        float step = 0f;

        while (step < 1f)
        {
            // Scaled time, so the phase lasts 0.1 s, about six frames at 60 fps.
            step += Time.deltaTime / 0.1f;

            abstractPanelRect.localScale = Vector3.Lerp(new Vector3(0.64f, 0.65f, 0.65f), new Vector3(0.76f, 0.77f, 0.77f), step);
            card.localScale = Vector3.Lerp(startScale, midScale, step);

            yield return null;
        }

        card.localScale = midScale;
        step = 0f;

        while (step < 1f)
        {
            step += Time.deltaTime / 0.05f;

            abstractPanelRect.localScale = Vector3.Lerp(new Vector3(0.76f, 0.77f, 0.77f), new Vector3(0.72f, 0.73f, 0.73f), step);
            card.localScale = Vector3.Lerp(midScale, endScale, step);

            yield return null;
        }

        card.localScale = endScale;
        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Turns the card's shadow back on, sets the card to 0.7 scale and shrinks it to 0.64 over 0.1
    /// s. It fetches the child again each frame.
    /// </summary>
    IEnumerator ScaleOutSelectedCardCO()
    {
        EquipmentCard childComponent = transform.GetChild(0).GetComponent<EquipmentCard>();
        if (childComponent != null)
            childComponent.commonData.background.GetComponent<Shadow>().enabled = true;

        float step = 0f;
        Transform card = transform.GetChild(0);
        card.localScale = new Vector3(0.7f, 0.71f, 0.71f);
        Vector3 startScale = card.localScale;
        Vector3 endScale = new Vector3(0.64f, 0.65f, 0.65f);

        while (step < 1f)
        {
            step += Time.deltaTime / 0.1f;

            card = transform.GetChild(0);
            if (card != null)
                card.localScale = Vector3.Lerp(startScale, endScale, step);

            yield return null;
        }

        yield return null;
    }
}
