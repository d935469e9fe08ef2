/*
 * Holds the game's save-data records, one serializable class per data file, with TalentsData still
 * empty. Each field is a private serialized field behind a property. Each setter first stores the
 * new value, then raises Topic.SaveSpecificGameData with the GameDataFileName of its own class, so
 * every assignment asks for that one file to be saved, even when the value does not change.
 * Reading a property never triggers a save.
 */
using System;
using System.Collections.Generic;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

#region InnFile

[Serializable]
public class InnData
{
    [SerializeField] private bool tutorialFerrymanIsCompleted;
    [SerializeField] private bool firstTutorialIsCompleted;
    /// <summary>
    /// A fresh InnData starts with one unlocked dungeon rather than zero.
    /// </summary>
    [SerializeField] private int numberOfUnlockedDungeons = 1;

    public int NumberOfUnlockedDungeons
    {
        get => numberOfUnlockedDungeons;

        set
        {
            numberOfUnlockedDungeons = value;
            // The event names the InnData file only, so a change here does not cause the other
            // data files to be saved.
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InnData);
        }
    }
    
    public bool TutorialFerrymanIsCompleted
    {
        get => tutorialFerrymanIsCompleted;

        set
        {
            tutorialFerrymanIsCompleted = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InnData);
        }
    }
    
    public bool FirstTutorialIsCompleted
    {
        get => firstTutorialIsCompleted;

        set
        {
            firstTutorialIsCompleted = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InnData);
        }
    }
}

#endregion

#region DeckBuilderFile

[Serializable]
public class DeckBuilderData
{
    [SerializeField] private DeckBuilderPanel classPanelOpened;
    [SerializeField] private AbilityCardEnum abilitySelected;
    [SerializeField] private bool resetPanelOpened;
    [SerializeField] private bool notFirstTime;

    public DeckBuilderPanel ClassPanelOpened
    {
        get => classPanelOpened;

        set
        {
            classPanelOpened = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DeckBuilderData);
        }
    }
    
    public AbilityCardEnum AbilitySelected
    {
        get => abilitySelected;

        set
        {
            abilitySelected = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DeckBuilderData);
        }
    }

    public bool ResetPanelOpened
    {
        get => resetPanelOpened;

        set
        {
            resetPanelOpened = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DeckBuilderData);
        }
    }
    
    public bool NotFirstTime
    {
        get => notFirstTime;

        set
        {
            notFirstTime = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DeckBuilderData);
        }
    }
}

#endregion

#region InventoryShopFile
[Serializable]
public class InventoryShopData
{
    [SerializeField] private EquipmentType selectedCategory;
    [SerializeField] private bool tutorialIsCompleted;
    /// <summary>
    /// Adding to or removing from this list in place does not pass through a setter and raises no
    /// save event. Only assigning a whole new list through VendorCards does.
    /// </summary>
    [SerializeField] private List<EquipmentCardInstanceData> vendorCards;

    public EquipmentType SelectedCategory
    {
        get => selectedCategory;

        set
        {
            selectedCategory = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InventoryShopData);
        }
    }
    
    public bool TutorialIsCompleted
    {
        get => tutorialIsCompleted;

        set
        {
            tutorialIsCompleted = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InventoryShopData);
        }
    }

    public List<EquipmentCardInstanceData> VendorCards
    {
        get => vendorCards;

        set
        {
            vendorCards = value;
            EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.InventoryShopData);
        }
    }
}
#endregion

#region TalentsTreeFile

[Serializable]
public class TalentsData
{
}

#endregion
