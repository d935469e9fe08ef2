/*
 * Plays screen feedback for damage events received through the event manager: a camera shake, a
 * particle burst, or a timed fade of a poison or burn overlay image. The PlayDamageEffect topic
 * carries a DamageType, and the listener looks that type up in a dictionary built in
 * Initialization, so the dictionary must exist before the first event arrives. Poison and burn run
 * as coroutines that fade a shader float on the overlay's material in and out, then hide that
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Package.EventManager;
using Package.EventManager.Implementation;

public class DamageEffectManager : ManagerBaseClass
{
    [SerializeField]
    DamageEffectRepo repo;

    /// <summary>
    /// Maps each DamageType to its effect; a type without an entry makes the listener's lookup
    /// throw KeyNotFoundException.
    /// </summary>
    Dictionary<DamageType, System.Action> actionByShakeTypeDictionary;

    /// <summary>
    /// Shake settings shared by the Damage and Other entries, passed to DOTween's DOShakePosition
    /// as duration in seconds, strength and vibrato.
    /// </summary>
    float duration = 0.5f;
    float strength = 4;
    byte vibration = 10;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // Both overlays start hidden; PlayPoisonOrBurnEffect shows each one only while its fade
        // runs.
        repo.burnEffectImage.gameObject.SetActive(false);
        repo.poisonEffectImage.gameObject.SetActive(false);
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<DamageType>(DamageEffectTopics.PlayDamageEffect);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<DamageType>(DamageEffectTopics.PlayDamageEffect, (_damageType) =>
        {
            actionByShakeTypeDictionary[_damageType].Invoke();
        });
    }

    protected override void Initialization()
    {
        base.Initialization();
        actionByShakeTypeDictionary = new Dictionary<DamageType, System.Action>
        {
            { DamageType.Damage, PlayDamageEffect },
            { DamageType.Poison, () => StartCoroutine(PlayPoisonOrBurnEffect(DamageType.Poison)) },
            { DamageType.Burn, () => StartCoroutine(PlayPoisonOrBurnEffect(DamageType.Burn)) },
            { DamageType.Other, () => { Camera.main.DOShakePosition(duration, strength, vibration); } }
        };
    }

    void PlayDamageEffect()
    {
        Camera.main.DOShakePosition(duration, strength, vibration);

        if (repo.damageEffect != null)
        {
            repo.damageEffect.Play();
        }
        else
        {
            Debug.LogWarning("No particle system associated with damage effect" + "\n");
        }
    }

    IEnumerator PlayPoisonOrBurnEffect(DamageType _damageType)
    {
        // Peak value of the _Alpha shader property: 2.5 for burn, 3 for poison.
        float intermediateValue;
        Material material;

        if (_damageType.Equals(DamageType.Burn))
        {
            intermediateValue = 2.5f;
            material = repo.burnEffectImage.material;
            repo.burnEffectImage.gameObject.SetActive(true);
        }
        else if (_damageType.Equals(DamageType.Poison))
        {
            intermediateValue = 3f;
            material = repo.poisonEffectImage.material;
            repo.poisonEffectImage.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogWarning("Damage Type is wrong" + "\n");
            yield break;
        }

        float step = 0;
        yield return new WaitForSeconds(0.3f);
        material.SetFloat("_Alpha", 0f);
        // Fade in over about 0.3 seconds: step grows by deltaTime / 0.3, so at 60 fps it rises
        // about 0.056 per frame and reaches 1 after about 18 frames.
        while (step < 1)
        {
            material.SetFloat("_Alpha", Mathf.Lerp(0f, intermediateValue, step));
            step += Time.deltaTime / 0.3f;
            yield return null;
        }
        // Clamps step, which may have overshot 1, so the hold and the fade-out start exactly from
        // the peak.
        step = 1;
        material.SetFloat("_Alpha", intermediateValue);
        yield return new WaitForSeconds(0.2f);
        // Fade out over about 1.2 seconds after a 0.2 second hold, then force 0 because the last
        // lerp stops just above zero.
        while (step > 0)
        {
            material.SetFloat("_Alpha", Mathf.Lerp(0f, intermediateValue, step));
            step -= Time.deltaTime / 1.2f;
            yield return null;
        }
        material.SetFloat("_Alpha", 0f);

        // Only this effect's overlay is hidden, so a poison fade still running when a burn
        // finishes (or the other way round) plays on.
        if (_damageType.Equals(DamageType.Burn)) repo.burnEffectImage.gameObject.SetActive(false);
        else repo.poisonEffectImage.gameObject.SetActive(false);
    }

    [System.Serializable]
    class DamageEffectRepo
    {
        public ParticleSystem damageEffect;
        public Image poisonEffectImage;
        public Image burnEffectImage;
    }
}
