/*
 * Drives a container-style primary stat display made of a number, an optional max label, a fill
 * bar and a particle effect. PreInitializeGenericContainer must run before the other methods,
 * because they read the container repo it stores. It returns null if the repo cast or the economy
 * lookup fails. Topic names join the character, the stat and a suffix, so each character and stat
 * pair has its own channel. InitializeGenericContainerStat fixes the maximum, and each new value
 * sent through that channel reaches UpdateGenericContainerValue, which scales the bar, particles
 * and floating feedback against that maximum.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ContainerStatBaseClass : PrimaryStatsBaseClass
{
    // Protected Fields.
    protected RepoDungeonGameContainerStat repoDungeonGameContainerStat;

    // Protected Methods.
    protected PlayerEconomy PreInitializeGenericContainer(RepoDungeonGamePrimaryStat _repoDungeonGamePrimaryStat)
    {
        // The base repo field is set too, so the inherited visibility handler, which reads it,
        // works for this stat.
        this.repoDungeonGamePrimaryStat = _repoDungeonGamePrimaryStat;

        this.repoDungeonGameContainerStat = this.repoDungeonGamePrimaryStat as RepoDungeonGameContainerStat;

        if (this.repoDungeonGameContainerStat == null)
        {
            Debug.LogError("An issue with repo reference\n");

            return null;
        }

        // The economy object is not kept here; it is handed back to the caller.
        PlayerEconomy playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);

        if (playerEconomy == null)
        {
            Debug.LogError("An issue with Player Economy Reference\n");

            return null;
        }

        return playerEconomy;
    }

    protected void AddGenericContainerStatEvents(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        this.AddGenericPrimaryStatsEvents(characterEnum, _primaryStat);

        // Primary Container Exp Stats
        EventManager.AddEvent<Coroutine, int>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatNewValue, TopicType.Function);
    }

    protected void AddGenericContainerStatListeners(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        this.AddGenericPrimaryStatsListeners(characterEnum, _primaryStat);

        // Primary Container Exp Stats
        EventManager.AddListener<Coroutine, int>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatNewValue, UpdateGenericContainerValue);
    }

    protected void InitializeGenericContainerStat(int _primaryStatValue)
    {
        // Shown at once rather than faded: the time arguments are zero, unlike those in the
        // inherited visibility handler.
        UtilitiesUI.ObjectEnhancedActivation(this.repoDungeonGameContainerStat.canvasGroup, 1, 0, 0, 0);

        this.repoDungeonGameContainerStat.text.text = _primaryStatValue.ToString();

        if (this.repoDungeonGameContainerStat.maxStat != null)
        {
            this.repoDungeonGameContainerStat.maxStat.text = _primaryStatValue.ToString();
        }

        this.repoDungeonGameContainerStat.image.fillAmount = 1;
        this.repoDungeonGameContainerStat.particleSystem.Play();

        // The starting value becomes the maximum, so the bar starts full and later updates are
        // measured as a fraction of it.
        this.maxPossibleValue = _primaryStatValue;
        this.currentValue = this.maxPossibleValue;
    }

    protected Coroutine UpdateGenericContainerValue(int _newValue)
    {
        // Fraction of the maximum, clamped to 0..1; with a maximum of 20, a new value of 5 gives
        // 0.25.
        float newValue = Mathf.InverseLerp(0, this.maxPossibleValue, _newValue);

        ParticleSystem particles = this.repoDungeonGameContainerStat.particleSystem;

        ParticleSystem.MainModule particlesMain = particles.main;

        // Particles run only above a tenth of the maximum, so 2 of 20 (exactly 0.1) stops them.
        // Lifetime grows with the fraction: at 0.25 it ranges from 0.8 × 0.4 = 0.32 to 2.1 × 0.4 =
        // 0.84.
        if (newValue > 0.1f)
        {
            if (particles.isStopped)
            {
                particles.Play();
            }

            particlesMain.startLifetime = new ParticleSystem.MinMaxCurve(0.8f * (newValue + 0.15f),
                2.1f * (newValue + 0.15f));
        }
        else
        {
            particles.Stop();
        }

        // The feedback shows the change from the old current value, so it must be raised before
        // currentValue is overwritten below; it spawns five units above the number.
        EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, this.repoDungeonGameContainerStat.text.gameObject.transform.position + Vector3.up * 5,
            _newValue - this.currentValue, 1f, ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME);

        this.currentValue = _newValue;

        UtilitiesUI.SmoothVariation(this.repoDungeonGameContainerStat.text, _newValue, ConstantValues.PRIMARYSTATVARIATIONTIME);

        // Only the bar animation's coroutine goes back to the topic caller; the text animation
        // runs alongside it.
        return UtilitiesUI.SmoothVariation(this.repoDungeonGameContainerStat.image, newValue, ConstantValues.PRIMARYSTATVARIATIONTIME);
    }
}
