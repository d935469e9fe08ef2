/*
 * Builds the inventory and shop scene in code, and holds small builders that the scenes share.
 * Hidden makes a canvas group start invisible and unclickable, and Rect returns or adds a
 * RectTransform. InventoryShop creates each panel as an object with a repo and a manager, filling
 * the repo's fields with buttons, canvas groups and rects made by EquippedSlot,
 * SelectedCardButton, ConfirmPair and Arrow. Enum loops add one object per value for stats,
 * categories and inventory slots, while the shop gets a fixed six slots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Build index 6: the inventory (categories, pages, six slots, the selected card panel, the
        /// equipped cards and stats) and, past the coin, the shop.
        /// </summary>
        static void InventoryShop()
        {
            MainCamera();
            GameObject canvas = Canvas();
            canvas.AddComponent<RepoUi>();
            canvas.AddComponent<ManagerInventoryShopUi>();
            SwitchSceneSmooth(canvas);
            Pair<EffectsRepo, EffectsManager>("Effects", canvas);
            Slides(canvas, CandidateScene.InventoryShop);
            RepoInventoryShop_Gold gold = Add<RepoInventoryShop_Gold>("Gold", canvas);
            gold.goldText = Add<Text>("goldText", gold.gameObject);
            gold.goldText.gameObject.AddComponent<Outline>();
            gold.gameObject.AddComponent<ManagerInventoryShop_Gold>();
            foreach (BuffEquipmentCard buff in Enum.GetValues(typeof(BuffEquipmentCard)))
            {
                Effects effect;
                // A stat object is made only for a buff whose name is also an Effects member.
                // TryParse turns the name into that Effects value, and a buff with no matching
                // name is skipped, as None is.
                if (buff == BuffEquipmentCard.None || !Enum.TryParse(buff.ToString(), out effect))
                {
                    continue;
                }
                GameObject stat = Obj("Stat" + buff, canvas);
                Text value = Add<Text>("Value", stat);
                value.gameObject.AddComponent<Outline>();
                stat.AddComponent<RepoInventoryShop_Stats>().textValue = value;
                // The manager gets the parsed Effects value, not the BuffEquipmentCard value.
                stat.AddComponent<ManagerInventoryShop_Stats>().buffType = effect;
            }
            // Each equipped slot's button carries an image (its raycast target is switched off in the shop).
            RepoInventoryShop_EquippedCards equipped = Add<RepoInventoryShop_EquippedCards>("EquippedCards", canvas);
            // Four equipped slots, each built by EquippedSlot under the EquippedCards object, so
            // each starts hidden with its cross.
            equipped.weapon = EquippedSlot("Weapon", equipped.gameObject);
            equipped.armor = EquippedSlot("Armor", equipped.gameObject);
            equipped.amulet = EquippedSlot("Amulet", equipped.gameObject);
            equipped.ring = EquippedSlot("Ring", equipped.gameObject);
            // A single cross sprite entry, which starts null.
            equipped.possibleCrossImages = new Sprite[1];
            equipped.gameObject.AddComponent<ManagerInventoryShop_EquippedCards>();
            RepoInventoryShop_PanelSelectedCard selected = Add<RepoInventoryShop_PanelSelectedCard>("PanelSelectedCard", canvas);
            // The panel's own group is a plain CanvasGroup, so it keeps Unity's defaults of full
            // alpha and clickable. Each button's yes and no pair starts hidden.
            selected.links = new RepoInventoryShop_PanelSelectedCard.Links
            {
                globalCanvasGroup = selected.gameObject.AddComponent<CanvasGroup>(),
                equipButton = SelectedCardButton("Equip", selected.gameObject),
                sellButton = SelectedCardButton("Sell", selected.gameObject)
            };
            selected.gameObject.AddComponent<ManagerInventoryShop_PanelSelectedCard>();
            Add<RepoInventoryShop_CurrentPage>("CurrentPage", canvas).gameObject.AddComponent<ManagerInventoryShop_CurrentPage>();
            foreach (EquipmentType type in Enum.GetValues(typeof(EquipmentType)))
            {
                if (type == EquipmentType.None)
                {
                    continue;
                }
                GameObject category = Obj("Category" + type, canvas);
                // Categories use a Toggle as their button, one per EquipmentType except None, and
                // each manager is told its type.
                category.AddComponent<RepoInventoryShop_Category>().categoryButton = category.AddComponent<Toggle>();
                Set(category.AddComponent<ManagerInventoryShop_Category>(), "type", type);
            }
            foreach (InventoryShop_Slot_Instance instance in Enum.GetValues(typeof(InventoryShop_Slot_Instance)))
            {
                if (instance == InventoryShop_Slot_Instance.None)
                {
                    continue;
                }
                GameObject slot = Obj("Slot" + instance, canvas);
                RepoInventoryShop_Slot repo = slot.AddComponent<RepoInventoryShop_Slot>();
                // Rect returns the slot's RectTransform, adding one if it is missing, before the
                // Button is added.
                repo.rectSlot = Rect(slot);
                repo.buttonSlot = slot.AddComponent<Button>();
                // The slot manager is told which InventoryShop_Slot_Instance value it shows.
                slot.AddComponent<ManagerInventoryShop_Slot>().slot = instance;
            }
            Arrow("ArrowLeft", canvas, ManagerInventoryShop_Arrow.InventoryShop_Arrow.Left);
            Arrow("ArrowRight", canvas, ManagerInventoryShop_Arrow.InventoryShop_Arrow.Right);
            // The empty slot prefab: its first child's image is the card back, and a button in it
            // clears the selection.
            RepoInventoryShop_Inventory inventory = Add<RepoInventoryShop_Inventory>("Inventory", canvas);
            inventory.emptySlotPrefab = UnityEngine.StandIn.Engine.CreateAsset("EmptySlot");
            GameObject back = Obj("Back", inventory.emptySlotPrefab);
            back.AddComponent<Image>();
            back.AddComponent<Button>();
            inventory.gameObject.AddComponent<ManagerInventoryShop_Inventory>();

            GameObject shop = Obj("Shop", canvas);
            RepoInventoryShop_Shop shopRepo = shop.AddComponent<RepoInventoryShop_Shop>();
            // Six shop slots, a fixed count not tied to any enum.
            shopRepo.slots = new RepoInventoryShop_Shop.SlotShop[6];
            for (int i = 0; i < shopRepo.slots.Length; i++)
            {
                // The card is the slot's first child (the flip effect replaces it); the bought
                // overlay, a sibling, is clickable too (it closes the open confirm).
                GameObject slot = Obj("ShopSlot" + (i + 1), shop);
                // The bought and confirm objects are siblings of the slot under Shop, not its
                // children. For i = 0 the names are ShopSlot1, ShopSlot1Bought and
                // ShopSlot1Confirm.
                GameObject bought = Obj("ShopSlot" + (i + 1) + "Bought", shop);
                bought.AddComponent<Button>();
                GameObject confirm = Obj("ShopSlot" + (i + 1) + "Confirm", shop);
                RepoInventoryShop_Shop.ConfirmClassShop confirmRepo = new RepoInventoryShop_Shop.ConfirmClassShop { canvasGroup = Hidden(confirm), button = confirm.AddComponent<Button>() };
                // slot and cardParent are the same RectTransform: the first Rect call adds it if
                // missing and the second finds it. The bought overlay and the confirm start
                // hidden.
                shopRepo.slots[i] = new RepoInventoryShop_Shop.SlotShop { slot = Rect(slot), cardParent = Rect(slot), button = slot.AddComponent<Button>(), confirm = confirmRepo, boughtCanvasGroup = Hidden(bought) };
            }
            shopRepo.resetButton = Add<Button>("ResetButton", shop);
            Add<Text>("Text", shopRepo.resetButton.gameObject);
            // The shop reset cost of 50 is held on the manager.
            shop.AddComponent<ManagerInventoryShop_Shop>().resetCost = 50;
            RepoInventoryShop_ConfirmReset confirmReset = Add<RepoInventoryShop_ConfirmReset>("ConfirmReset", canvas);
            confirmReset.globalCanvasGroup = Hidden(confirmReset.gameObject);
            confirmReset.gameObject.AddComponent<ManagerInventoryShop_ConfirmReset>();

            GameObject coin = Obj("Coin", canvas);
            RepoInventoryShop_Coin coinRepo = coin.AddComponent<RepoInventoryShop_Coin>();
            // coinButton is an array holding the single CoinButton.
            coinRepo.coinButton = new[] { Add<Button>("CoinButton", coin) };
            Obj("CoinChild", coin).AddComponent<Button>().gameObject.AddComponent<ManagerInventoryShop_CoinChild>();
            // The coin manager is given a moveTime of 1.
            Set(coin.AddComponent<ManagerInventoryShop_Coin>(), "moveTime", 1f);
            Add<RepoInventoryShop_CanvasParchment>("CanvasParchment", canvas).gameObject.AddComponent<ManagerInventoryShop_CanvasParchment>();
            // The way back to the Inn uses the shared SwitchButton with its default single-scene
            // load mode.
            SwitchButton("ToInn", canvas, SceneName.Inn);
            Escape(SceneName.InventoryShop);
        }

        /// <summary>
        /// An equipped card slot: a button with its image.
        /// </summary>
        static RepoInventoryShop_EquippedCards.EquippedCardSlot EquippedSlot(string _name, GameObject _parent)
        {
            // The Cross child gets its own image, button and hidden group. The slot object then
            // gets its image, button and a group that also starts hidden, which hides the cross as
            // its child and keeps it unclickable.
            GameObject go = Obj(_name, _parent);
            GameObject cross = Obj("Cross", go);
            cross.AddComponent<Image>();
            RepoInventoryShop_EquippedCards.CrossEquippedCardSlot crossRepo = new RepoInventoryShop_EquippedCards.CrossEquippedCardSlot { button = cross.AddComponent<Button>(), canvasGroup = Hidden(cross) };
            return new RepoInventoryShop_EquippedCards.EquippedCardSlot { image = go.AddComponent<Image>(), button = go.AddComponent<Button>(), canvasGroup = Hidden(go), crossGameObject = crossRepo };
        }

        /// <summary>
        /// A canvas group that starts hidden (alpha 0, no clicks), as the scene holds it.
        /// </summary>
        static CanvasGroup Hidden(GameObject _go)
        {
            // Each call adds a new CanvasGroup. With interactable off, the selectables beneath it
            // ignore input too, and with blocksRaycasts off, clicks reach whatever lies behind.
            CanvasGroup group = _go.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
            return group;
        }

        /// <summary>
        /// The equip or sell button of the selected card panel: the button with its image and label,
        /// and its Yes and No confirm pair (hidden until the button is pressed).
        /// </summary>
        static RepoInventoryShop_PanelSelectedCard.GenericButton SelectedCardButton(string _name, GameObject _parent)
        {
            // The yes and no buttons go under _parent beside the button, not inside it, and take
            // its name, so Equip gives EquipYes and EquipNo. The label is a child whose rect is
            // kept.
            GameObject go = Obj(_name, _parent);
            RepoInventoryShop_PanelSelectedCard.GenericButton generic = new RepoInventoryShop_PanelSelectedCard.GenericButton { image = go.AddComponent<Image>(), button = go.AddComponent<Button>(), textRect = Rect(Obj("Label", go)) };
            generic.yesButton = ConfirmPair(_name + "Yes", _parent);
            generic.noButton = ConfirmPair(_name + "No", _parent);
            return generic;
        }

        /// <summary>
        /// One button of a confirm pair, hidden at the start.
        /// </summary>
        static RepoInventoryShop_PanelSelectedCard.ConfirmButton ConfirmPair(string _name, GameObject _parent)
        {
            GameObject go = Obj(_name, _parent);
            // Rect runs after Hidden on the same object and adds the RectTransform only if none is
            // there yet.
            return new RepoInventoryShop_PanelSelectedCard.ConfirmButton { canvasGroup = Hidden(go), rectTransform = Rect(go), button = go.AddComponent<Button>() };
        }

        /// <summary>
        /// A page arrow of the inventory.
        /// </summary>
        static void Arrow(string _name, GameObject _parent, ManagerInventoryShop_Arrow.InventoryShop_Arrow _arrow)
        {
            GameObject go = Obj(_name, _parent);
            // Button and repo share the arrow object, and the manager is told which direction it
            // pages.
            go.AddComponent<RepoInventoryShop_Arrow>().arrowButton = go.AddComponent<Button>();
            go.AddComponent<ManagerInventoryShop_Arrow>().arrow = _arrow;
        }

        /// <summary>
        /// The object's RectTransform (a UI object's transform).
        /// </summary>
        static RectTransform Rect(GameObject _go)
        {
            RectTransform rect = _go.GetComponent<RectTransform>();
            // Unity's overloaded null check decides. When no RectTransform is found, one is added,
            // and adding it replaces the object's plain Transform.
            return rect != null ? rect : _go.AddComponent<RectTransform>();
        }
    }
}
