/*
 * Shows the value of one equipment buff, chosen by buffType, in a text element. Other code can
 * refresh or recolor it through topics named after the topic followed by the buff type.
 * PreInitialization reads the player economy once, and the SetText listener repeats the same
 * lookup each time it is raised. A buff missing from EquipmentBuffs shows "0".
 */
using System;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;

public class ManagerDungeonGameSecondaryStat : ManagerBaseClass
{
    #region Repo

    [SerializeField] private RepoDungeonGameSecondaryStat repoDungeonGameSecondaryStat;
    [SerializeField] private BuffEquipmentCard buffType;
    #endregion



    #region Generic Methods
    protected override void PreInitialization()
    {
        base.PreInitialization();
        
        PlayerEconomy playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);

        if (playerEconomy == null || playerEconomy.EquipmentBuffs == null)
        {
            Debug.LogError("There is an issue retrieving Player Economy or Equipment Buffs\n");
            return;
        }
        
        // Array.Find returns the first stat whose statName matches, or null when none does, which
        // leads to the "0" fallback.
        SecondaryStat secondaryStat = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == buffType);
        
        repoDungeonGameSecondaryStat.text.text = secondaryStat != null ? secondaryStat.Value.ToString() : "0";
    }

    protected override void AddEvents()
    {
        EventManager.AddEvent(Shared_SecondaryStat_Topics.SetText.ToString() + buffType, true);
        // This topic carries the new text color as its payload.
        EventManager.AddEvent<Color>(Shared_SecondaryStat_Topics.SetColor.ToString() + buffType, TopicType.Event, true);
    }
    
    protected override void AddListeners()
    {
        EventManager.AddListener(Shared_SecondaryStat_Topics.SetText.ToString() + buffType, () =>
        {
            SecondaryStat secondaryStat = Array.Find(EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs, x => x.statName == buffType);

            repoDungeonGameSecondaryStat.text.text = secondaryStat != null ? secondaryStat.Value.ToString() : "0";
        });

        EventManager.AddListener<Color>(Shared_SecondaryStat_Topics.SetColor.ToString() + buffType, _color =>
        {
            repoDungeonGameSecondaryStat.text.color = _color;
        });
    }
    #endregion
}
