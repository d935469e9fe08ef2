/*
 * Runs one class-selection button whose topics are chosen in the inspector. A real click and the
 * simulationClickEvent topic both run ClickLogic. ClickLogic opens the configured panel, clears
 * selection, resets the card preview and animated image, and disables this button until
 * topicToLinkOnEnable makes it interactable again.
 */
using UnityEngine;
using Package.EventManager;

public class ManagerDeckBuilderClassButton : ManagerBaseClass
{
    public RepoDeckBuilderClassButton repoDeckBuilderClassButton;

    [Header("Settings")]
    public DeckBuilderTopics topicToCallOnClick;
    public DeckBuilderTopics topicToLinkOnEnable;
    public DeckBuilderTopics simulationClickEvent;
    #region Unity Functions
    #region Dependency Routine
    protected override void AddEvents()
    {
        EventManager.AddEvent(topicToLinkOnEnable);
        EventManager.AddEvent(simulationClickEvent);
    }
    
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(topicToLinkOnEnable, delegate { repoDeckBuilderClassButton.button.interactable = true; });
        EventManager.AddListener(simulationClickEvent, ClickLogic);
    }
    
    protected override void Initialization()
    {
        repoDeckBuilderClassButton.button.onClick.AddListener(ClickLogic);
    }
    #endregion
    #endregion

    #region Functions

    private void ClickLogic()
    {
        // Passes true for every target panel except the Support and Epic panels, for which the
        // skill point button is hidden.
        EventManager.Invoke(DeckBuilderTopics.SetActiveSkillPointButton, !(topicToCallOnClick == DeckBuilderTopics.OpenSupportPanelRequest) && !(topicToCallOnClick == DeckBuilderTopics.OpenEpicPanelRequest));
        EventManager.Invoke(topicToCallOnClick);
        EventManager.Invoke(DeckBuilderTopics.Deselection);
        // Disabled so the panel already open cannot be requested again until topicToLinkOnEnable
        // restores it.
        repoDeckBuilderClassButton.button.interactable = false;
        EventManager.Invoke(DeckBuilderTopics.ResetVisibilitySprite);
        EventManager.Invoke(DeckBuilderTopics.RemoveAnimatedImage);
    }

    #endregion
}
