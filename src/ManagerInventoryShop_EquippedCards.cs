/*
 * Runs the inventory shop's four equipped-card slots (weapon, armor, amulet, ring) and keeps them
 * in step with the PlayerEconomy save data. Other components drive it through EquippedCards_Topics
 * events: equip a card, remove one, preview stat changes, hide the remove crosses, toggle clicks
 * and refresh the equipped outlines. Equipping or removing rebuilds EquippedCards from a deep
 * clone, recomputes the summed equipment buffs into EquipmentBuffs, then copies health, energy and
 * mana into the player's maxima. Those maxima come from currentHealth, currentEnergy and
 * currentMana, which only CompareEquipmentStats writes, so a preview must have run before a save
 * for the maxima to match the new buffs. Every save, lookup and UI lock goes through EventManager,
 * not direct references.
 */
using System.Collections;
using System.Collections.Generic;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerInventoryShop_EquippedCards : ManagerBaseClass {
    /// <summary>
    /// Holds the list that GetDataCard last read from the player's EquipmentCardOwned; the empty
    /// list it starts with is replaced on the first call.
    /// </summary>
    private List<EquipmentCardInstanceData> localList = new List<EquipmentCardInstanceData>();
    /// <summary>
    /// Maps each equipment type to its slot. None maps to null, so indexing with None gives null
    /// and any member access on it throws.
    /// </summary>
    public Dictionary<EquipmentType, RepoInventoryShop_EquippedCards.EquippedCardSlot> dictionaryTypeImage;
    /// <summary>
    /// These three hold the last previewed totals (buff plus base value) written by
    /// CompareEquipmentStats and read by SetMaxLifeEnergyAndMana.
    /// </summary>
    private int currentHealth;
    private int currentEnergy;
    private int currentMana;
    private RepoInventoryShop_EquippedCards repo;
    protected override void PreInitialization() {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_EquippedCards>();

        // Built here rather than in a field initializer because the slot references come from the
        // repo, which is only fetched on the line above.
        dictionaryTypeImage = new Dictionary<EquipmentType, RepoInventoryShop_EquippedCards.EquippedCardSlot>() {
            {EquipmentType.None, null},
            {EquipmentType.Weapon, repo.weapon},
            {EquipmentType.Armor, repo.armor},
            {EquipmentType.Amulet, repo.amulet},
            {EquipmentType.Ring, repo.ring},
        };
    }
    protected override void AddEvents() {
        base.AddEvents();
        // Each topic is registered with the argument types its listener in AddListeners expects,
        // so a payload must match these signatures.
        EventManager.AddEvent<EquipmentCard>(EquippedCards_Topics.EquipCard, TopicType.Event);
        EventManager.AddEvent(EquippedCards_Topics.HideAllCrossImages);
        EventManager.AddEvent<EquipmentCardClass.LogicBuffClass[], EquipmentType>(EquippedCards_Topics.StartComparison, TopicType.Event);
        EventManager.AddEvent<EquipmentType>(EquippedCards_Topics.RemoveEquippedCards, TopicType.Event);
        EventManager.AddEvent<bool>(EquippedCards_Topics.SetEquippedCardsInteractable, TopicType.Event);
        EventManager.AddEvent(EquippedCards_Topics.RefreshEquippedImage);
    }
    protected override void AddListeners() {
        base.AddListeners();

        // Equipping runs as a coroutine because the slot fades out, swaps its sprite and fades
        // back in over several frames.
        EventManager.AddListener<EquipmentCard>(EquippedCards_Topics.EquipCard, (EquipmentCard _equipmentCard) => {
            StartCoroutine(ShowEquippedCardCO(_equipmentCard));
        });

        // Passing null as the slot to show makes the helper only hide, so all four crosses are
        // turned off.
        EventManager.AddListener(EquippedCards_Topics.HideAllCrossImages,  () => {
            ShowCrossFirstParameterAndHideOthers(null, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.armor, repo.amulet, repo.ring});
        });

        EventManager.AddListener<EquipmentCardClass.LogicBuffClass[], EquipmentType>(EquippedCards_Topics.StartComparison, CompareCard);
        EventManager.AddListener<EquipmentType>(EquippedCards_Topics.RemoveEquippedCards, RemoveEquippedCardAndSave);
        // Switching raycastTarget on each slot's button Image stops or restores clicks on the
        // slots without changing how they look.
        EventManager.AddListener<bool>(EquippedCards_Topics.SetEquippedCardsInteractable, (bool _isInteractable) => {
            repo.amulet.button.GetComponent<Image>().raycastTarget = _isInteractable;
            repo.armor.button.GetComponent<Image>().raycastTarget = _isInteractable;
            repo.ring.button.GetComponent<Image>().raycastTarget = _isInteractable;
            repo.weapon.button.GetComponent<Image>().raycastTarget = _isInteractable;
        });
        EventManager.AddListener(EquippedCards_Topics.RefreshEquippedImage, SetVisibleEquippedCardSprite);
    }
    protected override void Initialization() {
        base.Initialization();

        // Restores the slot sprites from saved data before the click handlers are wired, so a slot
        // is already visible when it first becomes clickable.
        ReadSaveDataAndInitializeEquippedCard(repo.weapon, EquipmentType.Weapon);
        ReadSaveDataAndInitializeEquippedCard(repo.armor, EquipmentType.Armor);
        ReadSaveDataAndInitializeEquippedCard(repo.amulet, EquipmentType.Amulet);
        ReadSaveDataAndInitializeEquippedCard(repo.ring, EquipmentType.Ring);

        // Clicking a filled slot picks a random cross sprite, shows that slot's remove cross while
        // hiding the other three, and previews the stats as they would be without this slot's
        // card. An empty slot does nothing.
        repo.weapon.button.onClick.AddListener(() => {
            if (EquippedCardExists(EquipmentType.Weapon)) {
                repo.weapon.crossGameObject.button.gameObject.GetComponent<Image>().sprite = GetRandomCrossSprite();
                ShowCrossFirstParameterAndHideOthers(repo.weapon, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.armor, repo.amulet, repo.ring});
                ShowRemoveStatsVariation(EquipmentType.Weapon);

                EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardSelection);
            }
        });

        repo.armor.button.onClick.AddListener(() => {
            if (EquippedCardExists(EquipmentType.Armor)) {
                repo.armor.crossGameObject.button.gameObject.GetComponent<Image>().sprite = GetRandomCrossSprite();
                ShowCrossFirstParameterAndHideOthers(repo.armor, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.amulet, repo.ring});
                ShowRemoveStatsVariation(EquipmentType.Armor);

                EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardSelection);
            }
        });

        repo.amulet.button.onClick.AddListener(() => {
            if (EquippedCardExists(EquipmentType.Amulet)) {
                repo.amulet.crossGameObject.button.gameObject.GetComponent<Image>().sprite = GetRandomCrossSprite();
                ShowCrossFirstParameterAndHideOthers(repo.amulet, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.armor, repo.weapon, repo.ring});
                ShowRemoveStatsVariation(EquipmentType.Amulet);

                EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardSelection);
            }
        });

        repo.ring.button.onClick.AddListener(() => {
            if (EquippedCardExists(EquipmentType.Ring)) {
                repo.ring.crossGameObject.button.gameObject.GetComponent<Image>().sprite = GetRandomCrossSprite();
                ShowCrossFirstParameterAndHideOthers(repo.ring, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.armor, repo.amulet, repo.weapon});
                ShowRemoveStatsVariation(EquipmentType.Ring);

                EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardSelection);
            }
        });

        // Clicking a cross unequips that slot's card and saves, hides every cross, clears the
        // selected slot and resets the stat text colours. The same four steps repeat for armor,
        // amulet and ring below.
        repo.weapon.crossGameObject.button.onClick.AddListener(() => {
            RemoveEquippedCardAndSave(EquipmentType.Weapon);
            ShowCrossFirstParameterAndHideOthers(null, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.armor, repo.amulet, repo.ring});
            EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
        });

        repo.armor.crossGameObject.button.onClick.AddListener(() => {
            RemoveEquippedCardAndSave(EquipmentType.Armor);
            ShowCrossFirstParameterAndHideOthers(null, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.armor, repo.amulet, repo.ring});
            EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
        });

        repo.amulet.crossGameObject.button.onClick.AddListener(() => {
            RemoveEquippedCardAndSave(EquipmentType.Amulet);
            ShowCrossFirstParameterAndHideOthers(null, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.armor, repo.amulet, repo.ring});
            EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
        });

        repo.ring.crossGameObject.button.onClick.AddListener(() => {
            RemoveEquippedCardAndSave(EquipmentType.Ring);
            ShowCrossFirstParameterAndHideOthers(null, new RepoInventoryShop_EquippedCards.EquippedCardSlot[] {repo.weapon, repo.armor, repo.amulet, repo.ring});
            EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
        });
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the index always lies inside
    /// possibleCrossImages as long as the array is not empty.
    /// </summary>
    Sprite GetRandomCrossSprite() {
        return repo.possibleCrossImages[Random.Range(0, repo.possibleCrossImages.Length)];
    }

    /// <summary>
    /// Previews stats as if the card of the given type were removed. It collects the buffs of every
    /// other equipped card, turns each buff's effect into a BuffEquipmentCard stat, sums them with
    /// GetMergedArray, and compares the sum with the saved EquipmentBuffs. It relies on each
    /// equipped card having an owned card object with the same Name.
    /// </summary>
    void ShowRemoveStatsVariation(EquipmentType _type) {
        List<GameObject> temp_cardBuffsList = EventManager.Invoke<List<GameObject>>(Topic.GetAllOwnedEquipmentCards);
        List<EquipmentCardInstanceData> equippedCards = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards;
        List<EquipmentCardClass.BuffElementsClass> temp_equippedCardList = new List<EquipmentCardClass.BuffElementsClass>();

        for (int i = 0; i < equippedCards.Count; i++) {
            if (equippedCards[i].Type.Equals(_type))
                continue;

            // Copying i gives the lambda its own value for this iteration instead of the shared
            // loop variable.
            int index = i;
            temp_equippedCardList.Add(temp_cardBuffsList.Find(x => x.GetComponent<EquipmentCard>().instanceData.Name.Equals(equippedCards[index].Name)).GetComponent<EquipmentCard>().buffsData);
        }

        List<EquipmentCardClass.LogicBuffClass[]> gatherLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass[]>();
        for (int i = 0; i < temp_equippedCardList.Count; i++) {
            List<EquipmentCardClass.LogicBuffClass> gLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass>();
            for (int j = 0; j < temp_equippedCardList[i].elements.Count; j++) {
                gLogicBuffClass.Add(temp_equippedCardList[i].elements[j].logic);
            }
            gatherLogicBuffClass.Add(gLogicBuffClass.ToArray());
        }

        List<SecondaryStat[]> allStats = new List<SecondaryStat[]>();
        for (int i = 0; i < gatherLogicBuffClass.Count; i++) {
            List<SecondaryStat> gStats = new List<SecondaryStat>();
            for (int j = 0; j < gatherLogicBuffClass[i].Length; j++) {
                gStats.Add(new SecondaryStat {statName = gatherLogicBuffClass[i][j].effect.EnumConverterVariant<BuffEquipmentCard>(), Value = gatherLogicBuffClass[i][j].value});
            }
            allStats.Add(gStats.ToArray());
        }

        CompareEquipmentStats(GetMergedArray(allStats.ToArray()), EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs);
    }

    /// <summary>
    /// Sums stats by name, keeping each name's first-seen order. The inputs are deep-cloned first,
    /// because the += below changes the first matching entry, which would otherwise alter the
    /// caller's arrays. Example: [{Health,5},{Mana,2}] and [{Health,3}] give [{Health,8},{Mana,2}].
    /// Empty input gives an empty array.
    /// </summary>
    SecondaryStat[] GetMergedArray(params SecondaryStat[][] _stats) {
        List<SecondaryStat> mergedStats = new List<SecondaryStat>();
        SecondaryStat[][] allStats = new SecondaryStat[_stats.Length][];
        for (int i = 0; i < allStats.Length; i++) {
            allStats[i] = _stats[i].DeepClone();
        }

        for (int i = 0; i < allStats.Length; i++) {
            for (int j = 0; j < allStats[i].Length; j++) {
                var stats = mergedStats.Find(buff => buff.statName.Equals(allStats[i][j].statName));
                if (stats == null) {
                    mergedStats.Add(allStats[i][j]);
                }
                else {
                    stats.Value += allStats[i][j].Value;
                }
            }
        }

        return mergedStats.ToArray();
    }

    /// <summary>
    /// For every BuffEquipmentCard value, sends the previewed value and a colour to that stat's
    /// text. The topic name is SetVariationValueText followed by the stat's name. A missing stat
    /// counts as 0. Health, Energy and Mana add the player's base value and store the total in the
    /// current fields. Example: previewed Health 8, saved 5, BaseLife 100 shows 108 in green and
    /// sets currentHealth to 108.
    /// </summary>
    void CompareEquipmentStats(SecondaryStat[] _temporaryStats, SecondaryStat[] _savedStats) {
        BuffEquipmentCard[] buffs = UtilitiesGen.GetEnumValues<BuffEquipmentCard>();
        for (int i = 0; i < buffs.Length; i++) {
            int temporaryValue = GetBuffValue(System.Array.Find(_temporaryStats, stat => stat.statName.Equals(buffs[i])));
            switch (buffs[i]) {
                case BuffEquipmentCard.Health: EventManager.Invoke(InventoryShop_Stats_Topics.SetVariationValueText + buffs[i].ToString(), GetColorBuffText(temporaryValue, GetBuffValue(System.Array.Find(_savedStats, stat => stat.statName.Equals(buffs[i])))), temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseLife);
                    currentHealth = temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseLife;
                    break;
                case BuffEquipmentCard.Energy: EventManager.Invoke(InventoryShop_Stats_Topics.SetVariationValueText + buffs[i].ToString(), GetColorBuffText(temporaryValue, GetBuffValue(System.Array.Find(_savedStats, stat => stat.statName.Equals(buffs[i])))), temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseEnergy);
                    currentEnergy = temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseEnergy;
                    break;
                case BuffEquipmentCard.Mana: EventManager.Invoke(InventoryShop_Stats_Topics.SetVariationValueText + buffs[i].ToString(), GetColorBuffText(temporaryValue, GetBuffValue(System.Array.Find(_savedStats, stat => stat.statName.Equals(buffs[i])))), temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseMana);
                    currentMana = temporaryValue + EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).BaseMana;
                    break;
                default: EventManager.Invoke(InventoryShop_Stats_Topics.SetVariationValueText + buffs[i].ToString(), GetColorBuffText(temporaryValue, GetBuffValue(System.Array.Find(_savedStats, stat => stat.statName.Equals(buffs[i])))), temporaryValue);
                    break;
            }
        }
    }

    int GetBuffValue(SecondaryStat _stat) {
        // Treats a stat absent from an array as 0, so a buff missing from one side compares as
        // zero rather than throwing.
        return _stat == null ? 0 : _stat.Value;
    }

    /// <summary>
    /// Colours only by direction. Equal values use the stats view's default colour, a higher
    /// preview is green and a lower one is red. Example: 3 versus 5 is red.
    /// </summary>
    Color GetColorBuffText(int _temporaryBuff, int _savedBuff) {
        if (_temporaryBuff.Equals(_savedBuff))
            return EventManager.Invoke<Color>(InventoryShop_Stats_Topics.GetDefaultColor);
        
        return _temporaryBuff > _savedBuff ? Color.green : Color.red;
    }

    /// <summary>
    /// The slot to show is skipped when its cross is already visible (alpha not about 0). The
    /// method then returns before hiding the others, so clicking an open slot again changes
    /// nothing.
    /// </summary>
    void ShowCrossFirstParameterAndHideOthers(RepoInventoryShop_EquippedCards.EquippedCardSlot _slotToShow = null, params RepoInventoryShop_EquippedCards.EquippedCardSlot[] _slotsToHide) {
        if (_slotToShow != null) {
            if (!Mathf.Approximately(_slotToShow.crossGameObject.canvasGroup.alpha, 0f))
                return;

            _slotToShow.crossGameObject.canvasGroup.ObjectActivation();
        }

        for (int i = 0; i < _slotsToHide.Length; i++) {
            _slotsToHide[i].crossGameObject.canvasGroup.ObjectDeactivation(0f, 0f);
        }
    }

    /// <summary>
    /// Turns a slot index on the current page (six cards per page) into the owned card of the
    /// selected category at that position, counting from 1. Example: index 2 on page 1 gives
    /// position 9, so the ninth owned card of that category is returned. It returns null when the
    /// category has fewer cards.
    /// </summary>
    private EquipmentCardInstanceData GetDataCard(int _index) {
        localList = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;

        int count = 0;
        int position = _index + 1;

        // On page 0 nothing is added, so position is just index + 1.
        if (!EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage).Equals(0))
            position += EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage) * 6;

        EquipmentType category = EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory;
        for (int i = 0; i < localList.Count; i++) {
            if (!localList[i].Type.Equals(category))
                continue;
            count++;

            if (position != count)
                continue;

            return localList[i];
        }

        return null;
    }

    /// <summary>
    /// Updates the equipped outline on each of the six visible slots. It reads the EquipmentCard on
    /// the first child of each slot's RectTransform and sets the outline to opaque white when that
    /// slot's data is equipped, or fully transparent otherwise. A card without an outline only
    /// writes a log line.
    /// </summary>
    void SetVisibleEquippedCardSprite() {
        for (int i = 0; i < 6; i++) {
            var _data = GetDataCard(i);
            // The slot number is cast to InventoryShop_Slot_Instance, and that value's name
            // prefixes the RectTransform request topic.
            var _card = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetChild(0).GetComponent<EquipmentCard>();

            if (_card != null) {
                if (_data.Equipped) {
                    if (_card.graphicInstanceData.outlineEquippedCard == null) {
                        Debug.Log("Card " + i + " is equipped\n");
                    }
                    else {
                        _card.graphicInstanceData.outlineEquippedCard.color = Color.white;
                    }
                } else {
                    if (_card.graphicInstanceData.outlineEquippedCard == null) {
                        Debug.Log("Card " + i + " is NOT equipped\n");
                    }
                    else {
                        _card.graphicInstanceData.outlineEquippedCard.color = new Color(1f, 1f, 1f, 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Equips a card. It first clears Equipped on every owned card of the same type, so at most the
    /// card at the selected slot stays flagged. Then it locks the UI, saves, fades the slot out,
    /// swaps in the new sprite, fades it back in and unlocks the UI.
    /// </summary>
    IEnumerator ShowEquippedCardCO(EquipmentCard _card) {
        List<EquipmentCardInstanceData> ownedCards = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;
        for (int i = 0; i < ownedCards.Count; i++) {
            if (!_card.instanceData.Type.Equals(ownedCards[i].Type))
                continue;
            
            ownedCards[i].Equipped = false;
        }

        // The selected slot's index is resolved through GetDataCard, so the flag lands on the
        // owned card shown at that slot on the current page and category.
        GetDataCard((int)EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard)).Equipped = true;

        EventManager.Invoke(Topic.DisableUiInteractions);

        AddEquippedCardAndSave(_card);

        // Waiting on each fade plus 0.3 real-time seconds, which ignore Time.timeScale, means the
        // sprite changes only while the slot is hidden.
        yield return dictionaryTypeImage[_card.instanceData.Type].canvasGroup.ObjectDeactivation(0f, 0.2f);
        yield return new WaitForSecondsRealtime(0.3f);

        dictionaryTypeImage[_card.instanceData.Type].image.sprite = _card.commonData.background.sprite;

        yield return dictionaryTypeImage[_card.instanceData.Type].canvasGroup.ObjectActivation(0.5f);

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Replaces the equipped card of the new card's type in a deep clone and writes the clone back
    /// as EquippedCards. List.Remove with a null result, when nothing of that type was equipped,
    /// just returns false. It then stores the buffs of every equipped card outside the selected
    /// category, merged with the new card's own buffs.
    /// </summary>
    private void AddEquippedCardAndSave(EquipmentCard _newCard) {
        var temp_list = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards.DeepClone();

        temp_list.Remove(temp_list.Find(card => card.Type.Equals(_newCard.instanceData.Type)));

        temp_list.Add(_newCard.instanceData);

        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards = temp_list;

        // Delays the outline refresh by 0.1 seconds through the RefreshEquippedImage event rather
        // than calling it directly.
        UtilitiesGen.CallMethod(0.1f, () => {
            EventManager.Invoke(EquippedCards_Topics.RefreshEquippedImage);
        });

        #region Save equipment card stats
        List<SecondaryStat> default_cardBuffs = new List<SecondaryStat>();
        for (int i = 0; i < _newCard.buffsData.elements.Count; i++) {
            default_cardBuffs.Add(new SecondaryStat {statName = _newCard.buffsData.elements[i].logic.effect.EnumConverterVariant<BuffEquipmentCard>(), Value = _newCard.buffsData.elements[i].logic.value});
        }

        List<GameObject> temp_cardBuffsList = EventManager.Invoke<List<GameObject>>(Topic.GetAllOwnedEquipmentCards);
        List<EquipmentCardClass.BuffElementsClass> temp_equippedCardList = new List<EquipmentCardClass.BuffElementsClass>();
        // Cards of the selected category are skipped here because the new card's buffs are added
        // separately through default_cardBuffs. This assumes the selected category is the new
        // card's type.
        for (int i = 0; i < temp_list.Count; i++) {
            if (temp_list[i].Type.Equals(EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory))
                continue;

            int index = i;
            temp_equippedCardList.Add(temp_cardBuffsList.Find(x => x.GetComponent<EquipmentCard>().instanceData.Name.Equals(temp_list[index].Name)).GetComponent<EquipmentCard>().buffsData);
        }

        List<EquipmentCardClass.LogicBuffClass[]> gatherLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass[]>();
        for (int i = 0; i < temp_equippedCardList.Count; i++) {
            List<EquipmentCardClass.LogicBuffClass> gLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass>();
            for (int j = 0; j < temp_equippedCardList[i].elements.Count; j++) {
                gLogicBuffClass.Add(temp_equippedCardList[i].elements[j].logic);
            }
            gatherLogicBuffClass.Add(gLogicBuffClass.ToArray());
        }

        List<SecondaryStat[]> allStats = new List<SecondaryStat[]>();
        for (int i = 0; i < gatherLogicBuffClass.Count; i++) {
            List<SecondaryStat> gStats = new List<SecondaryStat>();
            for (int j = 0; j < gatherLogicBuffClass[i].Length; j++) {
                gStats.Add(new SecondaryStat {statName = gatherLogicBuffClass[i][j].effect.EnumConverterVariant<BuffEquipmentCard>(), Value = gatherLogicBuffClass[i][j].value});
            }
            allStats.Add(gStats.ToArray());
        }

        // Merging twice first sums the other cards' buffs, then adds the new card's.
        // GetStatsToBeSaved fills every remaining stat with 0.
        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs = GetStatsToBeSaved(GetMergedArray(GetMergedArray(allStats.ToArray()), default_cardBuffs.ToArray()));
        // Copies the maxima CompareEquipmentStats last computed. This handler does not recompute
        // them from the buffs saved just above.
        SetMaxLifeEnergyAndMana();
        #endregion
    }

    /// <summary>
    /// Unequips the card of a given type. The equip sound plays before the check, so it plays even
    /// when nothing is equipped. With a card present, it locks the UI, writes back a deep clone
    /// without the card, clears Equipped on the owned copy, fades the slot over 0.5 seconds,
    /// unlocks after the same delay, and then recomputes and saves the remaining buffs.
    /// </summary>
    private void RemoveEquippedCardAndSave(EquipmentType _type) {
        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.EquipSound);

        int index = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards.FindIndex(card => card.Type.Equals(_type));
        if (index.Equals(-1))
            return;

        EventManager.Invoke(Topic.DisableUiInteractions);

        var temp_list = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards.DeepClone();
        temp_list.RemoveAt(index);

        var ownedCards = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;
        // Only the first owned card that is flagged and of this type is cleared, which matches
        // ShowEquippedCardCO keeping one flag per type.
        var foundCard = ownedCards.Find(x => x.Equipped && x.Type.Equals(_type));
        if(foundCard != null)
            foundCard.Equipped = false;

        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards = temp_list;

        dictionaryTypeImage[_type].canvasGroup.ObjectDeactivation(0f, 0.5f);
        UtilitiesGen.CallMethod(0.5f, () => {
            EventManager.Invoke(Topic.EnableUiInteractions);
        });

        #region Save equipment card stats
        List<GameObject> temp_cardBuffsList = EventManager.Invoke<List<GameObject>>(Topic.GetAllOwnedEquipmentCards);
        List<EquipmentCardClass.BuffElementsClass> temp_equippedCardList = new List<EquipmentCardClass.BuffElementsClass>();
        // temp_list no longer holds this type after RemoveAt, so the type check here skips nothing
        // further.
        for (int i = 0; i < temp_list.Count; i++) {
            if (temp_list[i].Type.Equals(_type))
                continue;

            int index_2 = i;
            temp_equippedCardList.Add(temp_cardBuffsList.Find(x => x.GetComponent<EquipmentCard>().instanceData.Name.Equals(temp_list[index_2].Name)).GetComponent<EquipmentCard>().buffsData);
        }

        List<EquipmentCardClass.LogicBuffClass[]> gatherLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass[]>();
        for (int i = 0; i < temp_equippedCardList.Count; i++) {
            List<EquipmentCardClass.LogicBuffClass> gLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass>();
            for (int j = 0; j < temp_equippedCardList[i].elements.Count; j++) {
                gLogicBuffClass.Add(temp_equippedCardList[i].elements[j].logic);
            }
            gatherLogicBuffClass.Add(gLogicBuffClass.ToArray());
        }

        List<SecondaryStat[]> allStats = new List<SecondaryStat[]>();
        for (int i = 0; i < gatherLogicBuffClass.Count; i++) {
            List<SecondaryStat> gStats = new List<SecondaryStat>();
            for (int j = 0; j < gatherLogicBuffClass[i].Length; j++) {
                gStats.Add(new SecondaryStat {statName = gatherLogicBuffClass[i][j].effect.EnumConverterVariant<BuffEquipmentCard>(), Value = gatherLogicBuffClass[i][j].value});
            }
            allStats.Add(gStats.ToArray());
        }

        // Only one merge is needed because no new card is added. With no cards left, every stat is
        // saved as 0.
        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs = GetStatsToBeSaved(GetMergedArray(allStats.ToArray()));
        SetMaxLifeEnergyAndMana();
        // Refreshes the outlines at once, unlike the delayed refresh after equipping.
        SetVisibleEquippedCardSprite();
        #endregion
    }

    /// <summary>
    /// Writes the cached preview totals into the player's maxima. They stay 0 until
    /// CompareEquipmentStats has run at least once.
    /// </summary>
    private void SetMaxLifeEnergyAndMana() {
        PlayerEconomy player = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
        player.MaxLife = currentHealth;
        player.MaxEnergy = currentEnergy;
        player.MaxMana = currentMana;
    }

    /// <summary>
    /// Restores one slot from save data. It finds the equipped card's data for the type, then
    /// searches the owned card objects of that type for a matching Name to take its background
    /// sprite and show the slot instantly. When no object matches, the slot is left as it was.
    /// </summary>
    private void ReadSaveDataAndInitializeEquippedCard(RepoInventoryShop_EquippedCards.EquippedCardSlot _equippedCardSlot, EquipmentType _type) {
        if (!EquippedCardExists(_type))
            return;

        var equippedCard = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards.Find(x => x.Type.Equals(_type));
        List<GameObject> ownedCards = EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, _type);

        for (int i = 0; i < ownedCards.Count; i++) {
            if (ownedCards[i].GetComponent<EquipmentCard>().instanceData.Name.Equals(equippedCard.Name)) {
                _equippedCardSlot.image.sprite = ownedCards[i].GetComponent<EquipmentCard>().commonData.background.sprite;
                _equippedCardSlot.canvasGroup.ObjectActivation(0f, 0f, 0f);
                return;
            }
        }
    }

    /// <summary>
    /// A slot counts as filled when EquippedCards holds any entry of that type.
    /// </summary>
    private bool EquippedCardExists(EquipmentType _category) {
        return EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards.Find(card => card.Type.Equals(_category)) != null;
    }

    /// <summary>
    /// Builds the array saved as EquipmentBuffs, with one entry per BuffEquipmentCard value except
    /// None, in enum order. A missing stat is added as 0, so the saved array's length does not
    /// depend on which buffs the cards carry. Example: merged [{Mana,2}] becomes Health 0, Mana 2
    /// and so on for every other value.
    /// </summary>
    SecondaryStat[] GetStatsToBeSaved(SecondaryStat[] _semiDefinitiveStats) {
        BuffEquipmentCard[] buffs = UtilitiesGen.GetEnumValues<BuffEquipmentCard>();
        List<SecondaryStat> stats = new List<SecondaryStat>();
        for (int i = 0; i < buffs.Length; i++) {
            if (buffs[i].Equals(BuffEquipmentCard.None))
                continue;

            var stat = System.Array.Find(_semiDefinitiveStats, _stat => _stat.statName.Equals(buffs[i]));
            if (stat == null) {
                stats.Add(new SecondaryStat {statName = buffs[i], Value = 0});
            }
            else {
                stats.Add(stat);
            }
        }
        
        return stats.ToArray();
    }

    /// <summary>
    /// Previews equipping a candidate card. It sums the buffs of every equipped card except the one
    /// of the candidate's type, which the candidate would replace, adds the candidate's own buff
    /// logic, and compares the total with the saved EquipmentBuffs.
    /// </summary>
    private void CompareCard(EquipmentCardClass.LogicBuffClass[] _logicBuffClass, EquipmentType _type) {
        List<GameObject> temp_cardBuffsList = EventManager.Invoke<List<GameObject>>(Topic.GetAllOwnedEquipmentCards);
        List<EquipmentCardInstanceData> equippedCards = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquippedCards;
        List<EquipmentCardClass.BuffElementsClass> temp_equippedCardList = new List<EquipmentCardClass.BuffElementsClass>();

        for (int i = 0; i < equippedCards.Count; i++) {
            if (equippedCards[i].Type.Equals(_type))
                continue;

            int index = i;
            temp_equippedCardList.Add(temp_cardBuffsList.Find(x => x.GetComponent<EquipmentCard>().instanceData.Name.Equals(equippedCards[index].Name)).GetComponent<EquipmentCard>().buffsData);
        }

        List<EquipmentCardClass.LogicBuffClass[]> gatherLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass[]>();
        for (int i = 0; i < temp_equippedCardList.Count; i++) {
            List<EquipmentCardClass.LogicBuffClass> gLogicBuffClass = new List<EquipmentCardClass.LogicBuffClass>();
            for (int j = 0; j < temp_equippedCardList[i].elements.Count; j++) {
                gLogicBuffClass.Add(temp_equippedCardList[i].elements[j].logic);
            }
            gatherLogicBuffClass.Add(gLogicBuffClass.ToArray());
        }

        // The candidate's buffs are added as one more card, so GetMergedArray sums them with the
        // others. Example: equipped Health 5 plus candidate Health 3 previews 8.
        gatherLogicBuffClass.Add(_logicBuffClass);

        List<SecondaryStat[]> allStats = new List<SecondaryStat[]>();
        for (int i = 0; i < gatherLogicBuffClass.Count; i++) {
            List<SecondaryStat> gStats = new List<SecondaryStat>();
            for (int j = 0; j < gatherLogicBuffClass[i].Length; j++) {
                gStats.Add(new SecondaryStat {statName = gatherLogicBuffClass[i][j].effect.EnumConverterVariant<BuffEquipmentCard>(), Value = gatherLogicBuffClass[i][j].value});
            }
            allStats.Add(gStats.ToArray());
        }

        CompareEquipmentStats(GetMergedArray(allStats.ToArray()), EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs);
    }
}
