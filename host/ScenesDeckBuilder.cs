using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The five class tabs and panels: the panel, its topics and the AbilityCardEnum block whose
        /// cards its slots hold (blocks of 200: Mage 0, Warrior 200, Rogue 400, potions 600, elite 800).
        /// </summary>
        static readonly (DeckBuilderPanel panel, DeckBuilderTopics open, DeckBuilderTopics close, DeckBuilderTopics slot, DeckBuilderTopics enable, DeckBuilderTopics click, int block)[] DeckPanels =
        {
            (DeckBuilderPanel.Warrior, DeckBuilderTopics.OpenWarriorPanelRequest, DeckBuilderTopics.CloseWarriorPanelRequest, DeckBuilderTopics.SimulateWarriorSlotSelected, DeckBuilderTopics.EnableWarriorButton, DeckBuilderTopics.SimulateWarriorButtonClick, 200),
            (DeckBuilderPanel.Mage, DeckBuilderTopics.OpenMagePanelRequest, DeckBuilderTopics.CloseMagePanelRequest, DeckBuilderTopics.SimulateMageSlotSelected, DeckBuilderTopics.EnableMageButton, DeckBuilderTopics.SimulateMageButtonClick, 0),
            (DeckBuilderPanel.Rogue, DeckBuilderTopics.OpenRoguePanelRequest, DeckBuilderTopics.CloseRoguePanelRequest, DeckBuilderTopics.SimulateRogueSlotSelected, DeckBuilderTopics.EnableRogueButton, DeckBuilderTopics.SimulateRogueButtonClick, 400),
            (DeckBuilderPanel.Support, DeckBuilderTopics.OpenSupportPanelRequest, DeckBuilderTopics.CloseSupportPanelRequest, DeckBuilderTopics.SimulateSupportSlotSelected, DeckBuilderTopics.EnableSupportButton, DeckBuilderTopics.SimulateSupportButtonClick, 600),
            (DeckBuilderPanel.Epic, DeckBuilderTopics.OpenEpicPanelRequest, DeckBuilderTopics.CloseEpicPanelRequest, DeckBuilderTopics.SimulateEpicSlotSelected, DeckBuilderTopics.EnableEroicButton, DeckBuilderTopics.SimulateEpicButtonClick, 800),
        };

        /// <summary>
        /// Build index 5: the class tabs and panels with one slot per ability card, the quantity,
        /// skill point and visibility panels, and the leave button.
        /// </summary>
        static void DeckBuilder()
        {
            MainCamera();
            GameObject canvas = Canvas();
            canvas.AddComponent<RepoUi>();
            canvas.AddComponent<ManagerDeckBuilderUi>();
            SwitchSceneSmooth(canvas);
            // Filled in DeckPanels order (Warrior, Mage, Rogue, Support, Epic), not block order.
            // The slot loop and FixDeck below both take the panels by this index.
            Transform[] panels = new Transform[DeckPanels.Length];
            for (int i = 0; i < DeckPanels.Length; i++)
            {
                var entry = DeckPanels[i];
                GameObject panel = Obj(entry.panel + "Panel", canvas);
                RepoDeckBuilderClassPanel repo = panel.AddComponent<RepoDeckBuilderClassPanel>();
                // The panel's own canvas group (FixDeck reads every child of a panel as a slot), hidden until a tab opens it.
                repo.canvasGroup = Hidden(panel);
                ManagerDeckBuilderClassPanel manager = panel.AddComponent<ManagerDeckBuilderClassPanel>();
                // This is set for all five panels, whichever class each one is.
                manager.repoDeckBuilderWarrior = repo;
                manager.openPanelTopic = entry.open;
                manager.closePanelTopic = entry.close;
                manager.simulateSlotSelectedEvent = entry.slot;
                manager.whatPanel = entry.panel;
                // The list starts empty here. DeckSlots adds to it later and would fail on a null
                // list, so this loop must run before the slot loop.
                repo.slotReference = new List<SlotReference>();
                panels[i] = panel.transform;
            }
            for (int i = 0; i < DeckPanels.Length; i++)
            {
                var entry = DeckPanels[i];
                GameObject tab = Obj(entry.panel + "Tab", canvas);
                RepoDeckBuilderClassButton repo = tab.AddComponent<RepoDeckBuilderClassButton>();
                repo.button = tab.AddComponent<Button>();
                ManagerDeckBuilderClassButton manager = tab.AddComponent<ManagerDeckBuilderClassButton>();
                manager.repoDeckBuilderClassButton = repo;
                // The tab publishes the same topic its panel listens on to open, and that shared
                // topic is what ties each tab to its panel.
                manager.topicToCallOnClick = entry.open;
                manager.topicToLinkOnEnable = entry.enable;
                manager.simulationClickEvent = entry.click;
            }
            GameObject mid = Obj("MidUiSection", canvas);
            mid.AddComponent<RepoDeckBuilderMidUiSection>();
            mid.AddComponent<ManagerDeckBuilderMidUiSection>();
            Add<RepoDeckBuilderCardVisibility>("CardVisibility", canvas).gameObject.AddComponent<ManagerDeckBuilderCardVisibility>();
            Add<RepoDeckBuilderCardQuantity>("CardQuantity", canvas).gameObject.AddComponent<ManagerDeckBuilderCardQuantity>();
            Add<RepoDeckBuilderTotalCardQuantity>("TotalCardQuantity", canvas).gameObject.AddComponent<ManagerDeckBuilderTotalCardQuantity>();
            Add<RepoDeckBuilderSkillPoints>("SkillPoints", canvas).gameObject.AddComponent<ManagerDeckBuilderSkillPoints>();
            RepoDeckBuilderNotEnoughQuantity notEnough = Add<RepoDeckBuilderNotEnoughQuantity>("NotEnoughQuantity", canvas);
            notEnough.canvasGroup = Hidden(notEnough.gameObject);
            notEnough.gameObject.AddComponent<ManagerDeckBuilderNotEnoughQuantity>();
            Add<RepoDeckBuilder_OwnStats>("OwnStats", canvas).gameObject.AddComponent<ManagerDeckBuilder_OwnStats>();
            Add<ManagerDeckBuilder_Experience>("Experience", canvas);
            Add<RepoDeckBuilderClassButtonModule>("ClassButtonModule", canvas).gameObject.AddComponent<ManagerDeckBuilderClassButtonModule>();
            Add<ManagerDeckBuilderSlotSelected>("SlotSelected", canvas);
            // Slots are added only after every panel has its repo and list, because DeckSlots
            // reads that repo through GetComponent.
            for (int i = 0; i < DeckPanels.Length; i++)
            {
                DeckSlots(panels[i], DeckPanels[i].block);
            }
            // The three reset buttons take their topic as the enum name in a string, so renaming a
            // DeckBuilderTopics member changes what they publish.
            TopicButton("ResetSkillPointsButton", canvas, DeckBuilderTopics.ResetPanelOpened.ToString());
            TopicButton("ResetSkillPointsConfirm", canvas, DeckBuilderTopics.ResetSkillPointsUpdate.ToString());
            TopicButton("ResetSkillPointsCancel", canvas, DeckBuilderTopics.ResetPanelClosed.ToString());
            Slides(canvas, CandidateScene.DeckBuilder);

            GameObject leave = Obj("ToInn", canvas);
            RepoSwitchSceneButton leaveRepo = leave.AddComponent<RepoSwitchSceneButton>();
            leaveRepo.button = leave.AddComponent<Button>();
            // FixDeck gets the same array, so its panels also come in DeckPanels order.
            leave.AddComponent<FixDeck>().abilityPanels = panels;
            ManagerSwitchSceneModified switcher = leave.AddComponent<ManagerSwitchSceneModified>();
            // These fields are named by strings, which the compiler does not check against
            // ManagerSwitchSceneModified. A renamed field there is not caught at build time.
            Set(switcher, "repoSwitchSceneButton", leaveRepo);
            Set(switcher, "whereToSwitch", SceneName.Inn);
            Add<ManagerDeckBuilder_Main>();
            Add<ManagerDeckBuilderSceneMemory>();
            Escape(SceneName.DeckBuilder);
        }

        /// <summary>
        /// One slot per card of the block, in enum order (the elite slots' sibling index is their
        /// dungeon). Each slot is a button with the quantity text that FixDeck reads back.
        /// </summary>
        static void DeckSlots(Transform _panel, int _block)
        {
            RepoDeckBuilderClassPanel repo = _panel.GetComponent<RepoDeckBuilderClassPanel>();
            // Enum.GetValues returns the values sorted by numeric value, not by declaration order,
            // so the slots follow card numbers.
            foreach (AbilityCardEnum card in Enum.GetValues(typeof(AbilityCardEnum)))
            {
                // This keeps the half-open range from the block up to the block plus 200; for
                // block 400 that is 400 to 599. Locked is left out even when it falls inside the
                // range.
                if ((int)card < _block || (int)card >= _block + 200 || card == AbilityCardEnum.Locked)
                {
                    continue;
                }
                GameObject go = Obj(card.ToString(), _panel.gameObject);
                Button button = go.AddComponent<Button>();
                Text quantity = Add<Text>("Text Value Type 1", go);
                SlotIdentifier slot = go.AddComponent<SlotIdentifier>();
                slot.slotPrefabReferences = new SlotPrefabReferences { button = button, textType1 = quantity };
                slot.slotInstanceReferences = new SlotInstanceReferences { slotType = SlotType.OneType, abilityCard = card };
                // The card is stored both in the instance references and in abilityCard_NEW, and
                // the two hold the same value.
                slot.abilityCard_NEW = card;
                // Only slots of block 800 carry the Elite tag.
                slot.typeClass = _block == 800 ? "Elite" : string.Empty;
                // Entries are added in the same order as the panel's slot children.
                repo.slotReference.Add(new SlotReference { abilityCardEnum = card, slotIdentifier = slot });
            }
        }
    }
}
