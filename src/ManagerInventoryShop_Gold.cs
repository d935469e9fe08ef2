/*
 * Shows changes to the player's gold as a brief highlight on the gold text. A
 * StartGoldVariationFeedback event carries the amount and whether to block UI input. Each event
 * starts a coroutine that writes the new total to PlayerEconomy at once. It then tints, outlines
 * and enlarges the text, counts the shown number to the new total over about one second, and
 * restores the text's look. Initialization must run before any event so that startColor holds the
 * text's own colour.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;

public class ManagerInventoryShop_Gold : ManagerBaseClass
{
    private RepoInventoryShop_Gold repo;
    /// <summary>
    /// The text's own colour, read once at startup, so a change that starts while another is
    /// still tinting the text restores this colour and not the tint.
    /// </summary>
    private Color startColor;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoInventoryShop_Gold>();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<int, bool>(InventoryShop_Gold.StartGoldVariationFeedback, TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<int, bool>(InventoryShop_Gold.StartGoldVariationFeedback, delegate (int gold, bool manageUiInteraction)
        {
            StartCoroutine(LerpValueCO(gold, manageUiInteraction));
        });
    }

    private IEnumerator LerpValueCO(int _gold, bool _manageUiInteraction)
    {
        // When requested, UI input is blocked for the whole count and unblocked at the end, so
        // callers that pass true get both calls.
        if (_manageUiInteraction)
        {
            EventManager.Invoke(Topic.DisableUiInteractions);
        }

        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Money);

        // Losses show in red; gains and a zero change show in yellow.
        Color targetColor = _gold < 0 ? Color.red : Color.yellow;

        float step = 0f;
        int startValue = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold;
        int currentGold = startValue;

        // The stored total changes before the animation starts, so code reading CurrentGold during
        // the count already sees the final value. A second change that starts mid-count begins
        // from that value.
        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold = startValue + _gold;

        repo.goldText.color = targetColor;

        repo.goldText.GetComponent<Outline>().enabled = true;

        repo.goldText.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        while (step < 1f)
        {
            // step grows by the frame time, so the count lasts about one second whatever the frame
            // rate.
            step += Time.deltaTime / 1f;
            // Mathf.Lerp clamps step to 1, so the last frame shows exactly the new total even when
            // step overshoots. From 100 with -30, step 0.5 shows 85.
            currentGold = (int)Mathf.Lerp(startValue, startValue + _gold, step);
            repo.goldText.text = currentGold.ToString();
            yield return null;
        }

        repo.goldText.GetComponent<Outline>().enabled = false;

        repo.goldText.color = startColor;

        repo.goldText.rectTransform.localScale = Vector3.one;

        if (_manageUiInteraction)
        {
            EventManager.Invoke(Topic.EnableUiInteractions);
        }
    }

    protected override void Initialization()
    {
        base.Initialization();

        if (repo.goldText == null)
        {
            Debug.LogError("Gold text is public and null, please fix!\n");
            return;
        }

        repo.goldText.text = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold.ToString();
        startColor = repo.goldText.color;
    }
}
