/*
 * Keeps scene objects and card asset databases in step with the shared configurator and prefab
 * assets while the component runs in the editor. Each EditUpdate applies the configured fonts to
 * tagged Text components and writes default game and player data into tagged PlayerDataInstance
 * objects. It then rebuilds deck builder slots and refreshes the logic effect lists of player
 * ability, trap and monster ability prefabs from their card components. ClosingOperations calls
 * DeActivation on the slot initializers that the deck builder step enabled.
 */
using System;
using Package.CustomLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class HandlerAssetsKeeperEditMode : EditModeBaseClass
{

    /// <summary>
    /// Source of the fonts, default game and player data, and slot type sprites used below.
    /// </summary>
    [SerializeField] private Configurator configurator;
    /// <summary>
    /// Holds the player and per-dungeon card databases that the update steps both read and rewrite.
    /// </summary>
    [SerializeField] private PrefabAssets prefabAssets;

    public bool updateDone = false;
    protected override void EditUpdate()
    {
        // Each font tag gets its own call, and each call searches the scene again for that tag.
        TextFontHandler(GameTags.StandardFont);
        TextFontHandler(GameTags.LongTextFont);
        TextFontHandler(GameTags.TitleTextFont);

        ApplyingDefaultData();
        UpdatingDeckBuilderAssets();
        UpdatePlayerAbilityLogicData();
        UpdateTrapLogicData();
        UpdateMonsterAbilityLogicData();
    }

    /// <summary>
    /// Finds every object tagged with the given category's name and sets its Text font from the
    /// general settings; objects without a Text component are skipped and logged only when
    /// debugMode is on.
    /// </summary>
    private void TextFontHandler(GameTags _fontCategory)
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag(_fontCategory.ToString());
        if (list == null)
        {
            if (debugMode) Debug.Log("No Standard Text Found\n");
            return;
        }

        foreach (GameObject element in list)
        {
            Text tempText = element.GetComponent<Text>();
            if (tempText == null)
            {
                if (debugMode) Debug.Log("This gameobject " + element.name + " has not a component Text attached to it\n");
                continue;
            }

            // LongTextFont picks longText, TitleTextFont picks titleText, and any other tag, here
            // StandardFont, falls through to standardText; a call with TitleTextFont therefore
            // gives every TitleTextFont-tagged Text the titleText font.
            tempText.font = _fontCategory == GameTags.LongTextFont ? configurator.generalSettings.longText : _fontCategory == GameTags.TitleTextFont ? configurator.generalSettings.titleText : configurator.generalSettings.standardText;
        }
    }

    /// <summary>
    /// Replaces the gameData and playerData of each PlayerDataInstance on DefaultData-tagged
    /// objects with DeepClone results of the configurator's defaults, so values edited on those
    /// instances are overwritten on every run.
    /// </summary>
    private void ApplyingDefaultData()
    {
        GameObject[] playerDataRef = GameObject.FindGameObjectsWithTag(GameTags.DefaultData.ToString());
        foreach (GameObject element in playerDataRef)
        {
            PlayerDataInstance temp = element.GetComponent<PlayerDataInstance>();
            if (temp == null)
            {
                if (debugMode) Debug.Log("This gameobject " + element.name + " has not PlayerDataInstance attached to it\n");

                continue;
            }

            //set default gamedata
            temp.gameData = UtilitiesGen.DeepClone<GameData>(configurator.generalSettings.gameData);
            //set default playerdata
            temp.playerData = UtilitiesGen.DeepClone<PlayerData>(configurator.generalSettings.playerData);
        }


    }

    /// <summary>
    /// Empties every links panel, then refreshes each ability slot's card sprites and background
    /// sprite from the prefab databases and enables the slot's edit-mode initializer.
    /// </summary>
    private void UpdatingDeckBuilderAssets()
    {
        GameObject[] linksPanel = GameObject.FindGameObjectsWithTag(GameTags.LinksPanel.ToString());
        if (linksPanel == null)
        {
            if (debugMode) Debug.Log("No Links Panel Found\n");
            return;
        }

        foreach (GameObject element in linksPanel)
        {
            // Children are gathered into a list first because DestroyImmediate detaches each child
            // at once; destroying while indexing transform children would shift the indices, so
            // with three children the old second child would move to index 0 and be skipped.
            List<GameObject> linksObjects = new List<GameObject>();
            for (int i = 0; i < element.transform.childCount; i++)
            {
                linksObjects.Add(element.transform.GetChild(i).gameObject);
            }

            foreach (GameObject link in linksObjects)
            {
                DestroyImmediate(link);
            }
        }

        GameObject[] abilitiesSlots = GameObject.FindGameObjectsWithTag(GameTags.AbilitySlot.ToString());
        if (abilitiesSlots == null)
        {
            if (debugMode) Debug.Log("No Ability Slot Found\n");
            return;
        }

        foreach (GameObject element in abilitiesSlots)
        {
            // A slot whose ability enum has no match in abilityCardAssetsDatabase keeps its
            // previous sprites but still has its initializer enabled below.
            SlotIdentifier slotScript = element.GetComponent<SlotIdentifier>();
            if (slotScript == null)
            {
                if (debugMode) Debug.Log("This gameobject " + element.name + " has not a component SlotIdentifier attached to it\n");
            }
            else if (Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab, x => x.abilityCardEnum == slotScript.slotInstanceReferences.abilityCard) == null)
            {
                if (debugMode) Debug.Log("This ability " + slotScript.slotInstanceReferences.abilityCard + " has not been found in the asset repository\n");
            }
            else
            {
                AbilityCardPrefab tempAbility = Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab, x => x.abilityCardEnum == slotScript.slotInstanceReferences.abilityCard);
                slotScript.slotInstanceReferences.cardSpriteOn = tempAbility.iconSpriteOn;
                slotScript.slotInstanceReferences.cardSpriteOff = tempAbility.iconSpriteOff;

                Image imageComponent = element.GetComponent<Image>();
                // slotTypeSprite is indexed by the slot type's enum value, so its order must
                // follow that enum: a slot type with value 2 takes slotTypeSprite[2], and a value
                // past the array's end throws.
                imageComponent.sprite = configurator.generalSettings.slotTypeSprite[(int)slotScript.slotInstanceReferences.slotType];
            }

            SlotEditInitializer slotInitializer = element.GetComponent<SlotEditInitializer>();
            if (slotInitializer == null)
            {
                if (debugMode) Debug.Log("This gameobject " + element.name + " has not a component SlotEditInitializer attached to it\n");
                continue;
            }

            // Reached for every slot that has a SlotEditInitializer, whether or not its sprites
            // were updated.
            slotInitializer.EnableActivation();
        }
    }

    /// <summary>
    /// For each player ability card prefab with a prefab reference, replaces its top and bottom
    /// logic lists with the logic part of each entry in the PlayerAbilityCard's effectsData,
    /// keeping their order; entries without a prefab reference keep the lists they already had.
    /// </summary>
    private void UpdatePlayerAbilityLogicData()
    {
        //get Player asset scriptable object
        AbilityCardAssetsDatabase tempAsset = prefabAssets.playerScriptables.abilityCardAssetsDatabase;

        //primero hacer el repaso a todas las logicas de el personage
        foreach (AbilityCardPrefab element in tempAsset.abilityCardPrefab)
        {
            if (element.prefabReference == null) continue;
            PlayerAbilityCard temp = element.prefabReference.GetComponent<PlayerAbilityCard>();

            //top effects
            element.logicEffectClass.topEffectsLogic.Clear();
            // TrimExcess after Clear drops the list's spare capacity before it is refilled.
            element.logicEffectClass.topEffectsLogic.TrimExcess();
            foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.top)
            {
                element.logicEffectClass.topEffectsLogic.Add(effect.logic);
            }

            //bot effects
            element.logicEffectClass.botEffectsLogic.Clear();
            element.logicEffectClass.botEffectsLogic.TrimExcess();
            foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.bottom)
            {
                element.logicEffectClass.botEffectsLogic.Add(effect.logic);

            }
        }
    }
    /// <summary>
    /// Same rebuild as for player abilities, applied to the trap database of every dungeon and
    /// reading effects from each prefab's TrapCard component.
    /// </summary>
    private void UpdateTrapLogicData()
    {
        //primero hacer el repaso a todas las logicas de las trapas
        foreach (var dungeonElement in prefabAssets.dungeonScriptableElement)
        {
            TrapCardAssetsDatabase tempAsset = dungeonElement.trapCardAssetsDatabase;

            foreach (TrapCardPrefab element in tempAsset.trapCardPrefab)
            {
                if (element.prefabReference == null) continue;
                TrapCard temp = element.prefabReference.GetComponent<TrapCard>();

                //top effects
                element.logicEffectClass.topEffectsLogic.Clear();
                element.logicEffectClass.topEffectsLogic.TrimExcess();
                foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.top)
                {
                    element.logicEffectClass.topEffectsLogic.Add(effect.logic);
                }

                //bot effects
                element.logicEffectClass.botEffectsLogic.Clear();
                element.logicEffectClass.botEffectsLogic.TrimExcess();
                foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.bottom)
                {
                    element.logicEffectClass.botEffectsLogic.Add(effect.logic);

                }
            }
        }
    }

    /// <summary>
    /// Rebuilds monster ability logic lists per dungeon in the same way, then copies the results
    /// into the ability entries listed on that dungeon's monster cards.
    /// </summary>
    private void UpdateMonsterAbilityLogicData()
    {
        foreach (var dungeonElement in prefabAssets.dungeonScriptableElement)
        {
            MonsterAbilityCardAssetsDatabase tempAsset = dungeonElement.monsterAbilityCardAssetsDatabase;

            foreach (MonsterAbilityCardPrefab element in tempAsset.monsterAbilityCardPrefab)
            {
                if (element.prefabReference == null) continue;
                EnemyAbilityCard temp = element.prefabReference.GetComponent<EnemyAbilityCard>();

                //top effects
                element.logicEffectClass.topEffectsLogic.Clear();
                element.logicEffectClass.topEffectsLogic.TrimExcess();
                foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.top)
                {
                    element.logicEffectClass.topEffectsLogic.Add(effect.logic);
                }

                //bot effects
                element.logicEffectClass.botEffectsLogic.Clear();
                element.logicEffectClass.botEffectsLogic.TrimExcess();
                foreach (AbilityAndTrapClass.LogicAndGraphicAbilityTrap effect in temp.effectsData.bottom)
                {
                    element.logicEffectClass.botEffectsLogic.Add(effect.logic);

                }
            }

            // This pass must follow the rebuild above so that monster cards receive this run's
            // logic data; lookups search only the same dungeon's ability database, matched by
            // monsterAbilityCardEnum.
            foreach (MonsterCardPrefab element in dungeonElement.monsterCardAssetsDatabase.monsterCardPrefab)
            {
                foreach (MonsterAbilityCardPrefab ability in element.abilities)
                {
                    MonsterAbilityCardPrefab found = Array.Find(dungeonElement.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab, x => x.monsterAbilityCardEnum == ability.monsterAbilityCardEnum);
                    if (found == null)
                    {
                        // Logged whether or not debugMode is set, unlike the other messages here.
                        Debug.Log("Ability found in monster scriptables with this name " + ability.monsterAbilityCardEnum + " does not exit in monster ability scriptables\n");
                        continue;
                    }

                    // A null logicEffectClass on the found entry leaves the monster's own value in
                    // place, while prefabReference is always overwritten, even with null.
                    if (found.logicEffectClass != null) ability.logicEffectClass = found.logicEffectClass;
                    ability.prefabReference = found.prefabReference;
                }
            }
        }

    }
    /// <summary>
    /// Calls DeActivation on the SlotEditInitializer of every AbilitySlot-tagged object, the
    /// counterpart of the EnableActivation done during EditUpdate; objects without one are skipped.
    /// </summary>
    public void ClosingOperations()
    {
        GameObject[] abilitiesSlots = GameObject.FindGameObjectsWithTag(GameTags.AbilitySlot.ToString());
        if (abilitiesSlots == null)
        {
            if (debugMode) Debug.Log("No Ability Slot Found\n");
            return;
        }

        foreach (GameObject element in abilitiesSlots)
        {
            SlotEditInitializer slotScript = element.GetComponent<SlotEditInitializer>();
            if (slotScript == null)
            {
                if (debugMode) Debug.Log("This gameobject " + element.name + " has not a component SlotEditInitializer attached to it\n");
                continue;
            }

            slotScript.DeActivation();
        }
    }

    /// <summary>
    /// Stores the given status in the inherited enable flag.
    /// </summary>
    public void ForceBehaviourActivation(bool _status)
    {
        enable = _status;
    }

}
