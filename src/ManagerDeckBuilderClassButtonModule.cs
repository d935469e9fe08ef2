/*
 * Remembers which class panel was opened last. When another open request arrives, it re-enables
 * that previous panel's button. A dictionary maps each panel value to an action that invokes the
 * matching Enable button topic; the None entry only logs in debug mode. Every open-panel listener
 * first runs the action for the recorded panel, then records the new one. The field starts at
 * DeckBuilderPanel's default value, so the first request runs that value's entry. The dictionary
 * is built in Initialization and must exist before any open request fires.
 */
using Package.EventManager;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagerDeckBuilderClassButtonModule : ManagerBaseClass
{
    public RepoDeckBuilderMidUiSection repoDeckBuilderClassPanels;
    /// <summary>
    /// The panel whose button was disabled by the last open request.
    /// </summary>
    private DeckBuilderPanel currentClassPanelButtonPressed;

    private Dictionary<DeckBuilderPanel, Action> panelButtonManipulationDatabase;

    #region Unity Functions
    protected override void Initialization()
    {
        // Each panel value that can be stored in the field needs an entry here; a lookup of a
        // missing key throws KeyNotFoundException.
        panelButtonManipulationDatabase = new Dictionary<DeckBuilderPanel, Action>
        {
            { DeckBuilderPanel.Warrior, delegate 
            {
                EventManager.Invoke(DeckBuilderTopics.EnableWarriorButton);
            } },
            { DeckBuilderPanel.Rogue, delegate 
            {
                EventManager.Invoke(DeckBuilderTopics.EnableRogueButton);
            } },
            { DeckBuilderPanel.Mage, delegate 
            {
                EventManager.Invoke(DeckBuilderTopics.EnableMageButton);
            } },
            { DeckBuilderPanel.Support, delegate 
            {
                EventManager.Invoke(DeckBuilderTopics.EnableSupportButton);
            } },
            { DeckBuilderPanel.Epic , delegate
            {
                EventManager.Invoke(DeckBuilderTopics.EnableEroicButton);
            } },
            { DeckBuilderPanel.None , delegate
            {
                if (debugMode)
                {
                    Debug.Log("No Previous Panel");
                }
            } }
        };
    }

    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        EventManager.AddListener(DeckBuilderTopics.OpenWarriorPanelRequest, delegate 
        {
            // The order matters: the previous panel is re-enabled before the field is overwritten.
            // For example, with Warrior open, a Mage request invokes EnableWarriorButton and then
            // records Mage. Requesting the same panel twice re-enables its own button.
            panelButtonManipulationDatabase[currentClassPanelButtonPressed]();
            currentClassPanelButtonPressed = DeckBuilderPanel.Warrior;
        });
        EventManager.AddListener(DeckBuilderTopics.OpenMagePanelRequest, delegate 
        {
            panelButtonManipulationDatabase[currentClassPanelButtonPressed]();
            currentClassPanelButtonPressed = DeckBuilderPanel.Mage;
        });
        EventManager.AddListener(DeckBuilderTopics.OpenRoguePanelRequest, delegate 
        {
            panelButtonManipulationDatabase[currentClassPanelButtonPressed]();
            currentClassPanelButtonPressed = DeckBuilderPanel.Rogue;
        });
        EventManager.AddListener(DeckBuilderTopics.OpenSupportPanelRequest, delegate
        {
            panelButtonManipulationDatabase[currentClassPanelButtonPressed]();
            currentClassPanelButtonPressed = DeckBuilderPanel.Support;
        });
        EventManager.AddListener(DeckBuilderTopics.OpenEpicPanelRequest, delegate
        {
            panelButtonManipulationDatabase[currentClassPanelButtonPressed]();
            currentClassPanelButtonPressed = DeckBuilderPanel.Epic;
        });
    }
    #endregion
}
