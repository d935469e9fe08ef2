/*
 * Fills the deck builder's stat panel once, in Initialization, from the PlayerEconomy object
 * returned by PlayerEconomyReferenceRequest. Life, energy, mana and gold come straight from its
 * fields. Each attack and defense figure is the Value of the EquipmentBuffs entry whose statName
 * matches that stat. The repo is fetched with GetComponent in PreInitialization, so it must sit on
 * the same GameObject.
 */
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ManagerDeckBuilder_OwnStats : ManagerBaseClass
{
    RepoDeckBuilder_OwnStats repo;
    
    #region Constructors

    public ManagerDeckBuilder_OwnStats() : base() { }

    #endregion

    #region Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();

        this.repo = this.GetComponent<RepoDeckBuilder_OwnStats>();
    }


    protected override void Initialization()
    {
        base.Initialization();

        PlayerEconomy playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);

        // Returns early with a warning and writes no text if the economy or any of the thirteen
        // Text references is null.
        if(playerEconomy == null || 
            this.repo.health == null || this.repo.defense == null || 
            this.repo.energy == null || this.repo.mana == null || this.repo.physicalAttack == null || this.repo.magicAttack == null ||
            this.repo.poisonAttack == null || this.repo.poisonDefense == null || this.repo.fireAttack == null || this.repo.fireDefense == null ||
            this.repo.iceAttack == null || this.repo.iceDefense == null || this.repo.gold == null)
        {
            Debug.LogWarning("RepoDeckBuilder_OwnStats has empty public references, please fix it\n");
            return;
        }


        this.repo.health.text = playerEconomy.MaxLife.ToString();
        // Array.Find returns the first entry whose statName equals the stat, or the element type's
        // default when none matches. Each of these lines relies on a matching entry being present.
        this.repo.defense.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Defense)).Value.ToString();

        this.repo.energy.text = playerEconomy.MaxEnergy.ToString();
        this.repo.mana.text = playerEconomy.MaxMana.ToString();

        this.repo.physicalAttack.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Physic)).Value.ToString();
        this.repo.magicAttack.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Magic)).Value.ToString();

        this.repo.poisonAttack.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Poison)).Value.ToString();
        this.repo.poisonDefense.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.DefenseFromPoison)).Value.ToString();


        this.repo.fireAttack.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Fire)).Value.ToString();
        this.repo.fireDefense.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.DefenseFromFire)).Value.ToString();

        this.repo.iceAttack.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Ice)).Value.ToString();
        this.repo.iceDefense.text = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.DefenseFromIce)).Value.ToString();

        this.repo.gold.text = playerEconomy.CurrentGold.ToString();
    }


    #endregion
}
