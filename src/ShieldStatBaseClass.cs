/*
 * Drives a shield stat shown as a number with an animator state. TakeRepoReference must run first,
 * because every handler reads the repo it stores. Events and listeners are registered under topic
 * names built from the character and the stat. New values update the number with floating
 * feedback. For the player they also recolor it against the Defense equipment buff and, while the
 * value is negative, pulse its scale in a looping coroutine. Armor state changes go straight to
 * the animator's DefenseState integer.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShieldStatBaseClass : PrimaryStatsBaseClass
{
    // Protected Fields.
    protected RepoDungeonGamePrimaryPlusAnimator repoDungeonGamePrimaryPlusAnimator;

    // Pulse Animation.
    private float pulseMaxTime = 0.6f;
    /// <summary>
    /// Peak and rebound scales of each pulse.
    /// </summary>
    private readonly Vector3 targetScale = new Vector3(1.35f, 1.35f, 1.35f);
    private readonly Vector3 midScale = new Vector3(1.25f, 1.25f, 1.25f);

    /// <summary>
    /// The running pulse, or null; it keeps a second pulse from starting.
    /// </summary>
    private Coroutine pulseCoroutine;
    /// <summary>
    /// Set when the pulse should stop after its current cycle.
    /// </summary>
    private bool coroutineIsEnd;

    // Protected Methods.
    protected void TakeRepoReference(RepoDungeonGamePrimaryStat _repoDungeonGamePrimaryStat)
    {
        this.repoDungeonGamePrimaryStat = _repoDungeonGamePrimaryStat;

        this.repoDungeonGamePrimaryPlusAnimator = this.repoDungeonGamePrimaryStat as RepoDungeonGamePrimaryPlusAnimator;

        // On a failed cast only an error is logged, and the method returns normally.
        if (this.repoDungeonGamePrimaryPlusAnimator == null)
        {
            Debug.LogError("An issue with repo reference\n");
        }
    }

    protected void AddGenericShieldStatEvents(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        this.AddGenericPrimaryStatsEvents(characterEnum, _primaryStat);

        // Primary Container Exp Stats
        EventManager.AddEvent<Coroutine, int>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatNewValue, TopicType.Function);

        EventManager.AddEvent<ShieldState>(characterEnum.ToString() + _primaryStat + ShieldTopics.ArmorStateChanged, TopicType.Event);
    }

    protected void AddGenericShieldStatListeners(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        this.AddGenericPrimaryStatsListeners(characterEnum, _primaryStat);

        // Primary Container Exp Stats
        EventManager.AddListener<Coroutine, int>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatNewValue, delegate (int _newValue)
        {
            // Only the player's shield gets the color and pulse feedback; every character gets the
            // value update.
            if (characterEnum == CharacterEnum.Player)
            {
                this.FeedbackGenericShield(_newValue);
            }

            return this.UpdateGenericShieldValue(_newValue);
        });

        EventManager.AddListener<ShieldState>(characterEnum.ToString() + _primaryStat + ShieldTopics.ArmorStateChanged, this.UpdateGenericShieldStatus);
    }

    protected void UpdateGenericShieldStatus(ShieldState _newValue)
    {
        // The enum's integer value is passed as the animator parameter.
        this.repoDungeonGamePrimaryPlusAnimator.animator.SetInteger("DefenseState", (int)_newValue);
    }

    protected Coroutine UpdateGenericShieldValue(int _newValue)
    {
        // Unlike the container stat, feedback spawns at the text's own position. The delta uses
        // the old current value, so this call must come before the assignment.
        EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, this.repoDungeonGamePrimaryPlusAnimator.text.gameObject.transform.position,
            _newValue - this.currentValue, 1f, ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME);

        this.currentValue = _newValue;

        return UtilitiesUI.SmoothVariation(this.repoDungeonGamePrimaryPlusAnimator.text, _newValue, ConstantValues.PRIMARYSTATVARIATIONTIME);
    }

    // private Methods.
    private void FeedbackGenericShield(int _newValue)
    {
        SecondaryStat[] buffs = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs;

        // The new value is compared with the Value of the Defense entry in the equipment buffs:
        // above it gives green, equal gives white, below gives red.
        int oldValue = System.Array.Find(buffs, stat => stat.statName.Equals(BuffEquipmentCard.Defense)).Value;

        if (_newValue > oldValue)
        {
            this.repoDungeonGamePrimaryPlusAnimator.text.color = Color.green;
        }
        else if (_newValue == oldValue)
        {
            this.repoDungeonGamePrimaryPlusAnimator.text.color = Color.white;
        }
        else
        {
            this.repoDungeonGamePrimaryPlusAnimator.text.color = Color.red;
        }

        // Only one pulse runs at a time. A non-negative value raises the end flag, and the loop
        // exits only after finishing its current pulse; a negative value before then keeps it going.
        if (_newValue < 0)
        {
            this.coroutineIsEnd = false;
            if (this.pulseCoroutine == null)
            {
                this.pulseCoroutine = UtilitiesGen.CustomStartCoroutine (this.PulseTextCO());
            }
        }
        else
        {
            this.coroutineIsEnd = true;
        }
    }

    private IEnumerator PulseTextCO()
    {
        float step = 0;

        // The first pulse waits 0.75 s of real time; a non-negative value arriving during that
        // wait ends the loop before any pulse.
        yield return new WaitForSecondsRealtime(0.75f);

        // The end flag is read only at the start of each cycle, so a started cycle always runs to
        // its end.
        while (!this.coroutineIsEnd)
        {
            step = 0f;

            while (step < 1f)
            {
                // One cycle with pulseMaxTime 0.6 grows to 1.35 in 0.3 s, drops to 1.25 in 0.15 s,
                // returns to 1.35 in 0.15 s, then shrinks to 1 in 0.6 s, 1.2 s in all. The steps
                // use scaled deltaTime, unlike the real-time wait.
                step += Time.deltaTime / (this.pulseMaxTime / 2);

                // Vector3.Lerp clamps step, so overshooting 1 on the last frame lands exactly on
                // the target scale.
                this.repoDungeonGamePrimaryPlusAnimator.text.transform.localScale = Vector3.Lerp(Vector3.one, targetScale, step);

                yield return null;
            }

            step = 0f;

            while (step < 1f)
            {
                step += Time.deltaTime / (this.pulseMaxTime / 4);

                this.repoDungeonGamePrimaryPlusAnimator.text.transform.localScale = Vector3.Lerp(targetScale, midScale, step);

                yield return null;
            }

            step = 0f;

            while (step < 1f)
            {
                step += Time.deltaTime / (this.pulseMaxTime / 4);

                this.repoDungeonGamePrimaryPlusAnimator.text.transform.localScale = Vector3.Lerp(midScale, targetScale, step);

                yield return null;
            }

            step = 0f;

            while (step < 1f)
            {
                step += Time.deltaTime / pulseMaxTime;

                this.repoDungeonGamePrimaryPlusAnimator.text.transform.localScale = Vector3.Lerp(targetScale, Vector3.one, step);

                yield return null;
            }

            // Resets the scale exactly before the flag is checked again.
            this.repoDungeonGamePrimaryPlusAnimator.text.transform.localScale = Vector3.one;

            yield return null;
        }

        // Clears the running pulse so a later negative value can start a fresh one.
        this.pulseCoroutine = null;
    }
}
