/*
 * Base for primary stat displays: it holds the stat's maximum, current value and repo, and wires a
 * visibility topic for each character and stat.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class PrimaryStatsBaseClass
{
    // Protected Fields.
    protected int maxPossibleValue;
    protected int currentValue;

    protected RepoDungeonGamePrimaryStat repoDungeonGamePrimaryStat;

    // Protected Methods.
    protected void AddGenericPrimaryStatsEvents(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        // The topic name joins the character name, the stat and the suffix, so each character and
        // stat pair has a separate topic.
        EventManager.AddEvent<Coroutine, Visibility>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatVisibility, TopicType.Function);
    }

    protected void AddGenericPrimaryStatsListeners(CharacterEnum characterEnum, PrimaryStat _primaryStat)
    {
        EventManager.AddListener<Coroutine, Visibility>(characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatVisibility, SetGenericPrimaryStatVisibility);
    }

    protected Coroutine SetGenericPrimaryStatVisibility(Visibility _visibilityState)
    {
        // Only Visibility.On fades in, over FADEINTIME; any other value fades out over
        // FADEOUTTIME. The coroutine is returned so the caller can wait on it.
        if (_visibilityState == Visibility.On)
        {
            return UtilitiesUI.ObjectEnhancedActivation(this.repoDungeonGamePrimaryStat.canvasGroup, 1, ConstantValues.FADEINTIME, 0, 0);
        }
        else
        {
            return UtilitiesUI.ObjectEnhancedDeactivation(this.repoDungeonGamePrimaryStat.canvasGroup, 1, 0, ConstantValues.FADEOUTTIME);
        }
    }
}
