/*
 * Answers StatisticTopicRequest by returning the first Inspector-configured CardEffect whose
 * effectName list contains the requested Effects value.
 */
using System;
using UnityEngine;
using Package.EventManager;
using Package.EventManager.Implementation;

[Serializable]
public class CardEffect : ElementNameBaseClass
{
    [SerializeField] public PrimaryStat primaryStatInvolved;
    [SerializeField] public Effects[] effectName;
}

public class ManagerDungeonGameCardEffects : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameCardEffects repoDungeonGameCardEffects;
    [SerializeField] public CardEffect[] cardEffects;


    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<CardEffect, Effects>(CardEffectTopics.StatisticTopicRequest.ToString(), TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<CardEffect, Effects>(CardEffectTopics.StatisticTopicRequest.ToString(),(_effectName) =>
        {
            // Entries are scanned in array order, so an effect listed in two entries resolves to
            // the lower index; no match logs an error and returns null.
            for (int i = 0; i < cardEffects.Length; i++)
            {
                for (int j = 0; j < cardEffects[i].effectName.Length; j++)
                {
                    if (cardEffects[i].effectName[j] == _effectName)
                    {
                        return cardEffects[i];
                    }
                }
            }
            Debug.LogError($"There is an issue retrieving Card effect with this name {_effectName}\n");
            return null;
        });
    }
}
