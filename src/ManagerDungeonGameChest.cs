/*
 * Keeps one chest-type counter and its icon and text. Every topic name is prefixed with the chest
 * type, so each instance answers only for its own rarity. Increase adds one chest, and three
 * chests of a non-Legendary type roll into one chest of the next type. Set redraws the icon and
 * number, and Initialization loads the count from DungeonGameData.
 */
using System;
using UnityEngine;
using Package.EventManager;
using Package.EventManager.Implementation;

[Serializable]
public class ChestDungeonGameData
{
    public RarityCard chestType;
    public int quantity;
}
public class ManagerDungeonGameChest : ManagerBaseClass
{
    [SerializeField] public ChestDungeonGameData chestData;
    [SerializeField] private Sprite spriteOn;
    [SerializeField] private Sprite spriteOff;
    private RepoDungeonGameChest repoDungeonGameChest;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repoDungeonGameChest = this.GetComponent<RepoDungeonGameChest>();
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(chestData.chestType.ToString() + ChestTopics.Initialization.ToString(), true);
        EventManager.AddEvent(chestData.chestType.ToString() + ChestTopics.Increase.ToString(), true);
        EventManager.AddEvent<int>(chestData.chestType.ToString() + ChestTopics.Set.ToString(), TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(chestData.chestType.ToString() + ChestTopics.Increase.ToString(), () =>
        {
            chestData.quantity += 1;

            // Example: a non-Legendary count at 2 becomes 3, is set back to 0, and Increase is
            // raised on the next type. Legendary counts keep rising.
            if (chestData.quantity.Equals(3) && !chestData.chestType.Equals(RarityCard.Legendary))
            {
                EventManager.Invoke<int>(chestData.chestType.ToString() + ChestTopics.Set.ToString(),0);
                // chestType + 1 is the next enum value, so the types must be declared in ascending
                // rarity and the next type's chest must be listening.
                EventManager.Invoke((chestData.chestType + 1) + ChestTopics.Increase.ToString());
            }
            else
            {
                EventManager.Invoke<int>(chestData.chestType.ToString() + ChestTopics.Set.ToString(), chestData.quantity);
            }
        });

        EventManager.AddListener<int>(chestData.chestType.ToString() + ChestTopics.Set.ToString(), (_newvalue) =>
        {
            // Zero shows the off sprite and any other value shows the on sprite.
            if (_newvalue == 0)
            {
                repoDungeonGameChest.image.sprite = spriteOff;
            }
            else
            {
                repoDungeonGameChest.image.sprite = spriteOn;
            }
            chestData.quantity = _newvalue;
            repoDungeonGameChest.value.text = chestData.quantity.ToString();
        });

        EventManager.AddListener(chestData.chestType.ToString() + ChestTopics.Initialization.ToString(), () =>
        {
            // Replaces chestData with the saved entry of the same type. Because
            // ChestDungeonGameData is a class, later Increase and Set calls change the shared game
            // data directly; no matching entry makes chestData null.
            chestData = Array.Find(EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest.ToString()).ChestsData, x => x.chestType == chestData.chestType);
            if (chestData.quantity > 0)
            {
                repoDungeonGameChest.image.sprite = spriteOn;
            }
            else
            {
                repoDungeonGameChest.image.sprite = spriteOff;
            }
            repoDungeonGameChest.value.text = chestData.quantity.ToString();
        });
    }
}
