/*
 * Shows and hides a modal panel by fading its CanvasGroup. The NotEnoughQuantityTopics.Activation
 * event shows it, and either cancel button or the background hitbox hides it. The confirm button
 * has two separate listeners, one raising MidUiSectionTopics.ResetDeck and one raising
 * SwitchSceneModifiedTopics.SimulateClick. Buttons are wired in PreInitialization, while the
 * activation topic is registered in AddEvents and subscribed to in AddListeners.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

public class ManagerDeckBuilderNotEnoughQuantity : ManagerBaseClass
{
    public RepoDeckBuilderNotEnoughQuantity repoDeckBuilderNotEnoughQuantity;


    #region Constructors

    public ManagerDeckBuilderNotEnoughQuantity() : base() { }

    #endregion

    #region Methods
    protected override void PreInitialization()
    {
        base.PreInitialization();

        //Init calls

        this.repoDeckBuilderNotEnoughQuantity.cancelBackgroundHitbox.onClick.AddListener(() =>
        {
            UtilitiesUI.ObjectEnhancedDeactivation(this.repoDeckBuilderNotEnoughQuantity.canvasGroup, 1f, 0f, 0f, 0f);
        });

        this.repoDeckBuilderNotEnoughQuantity.cancelHitbox.onClick.AddListener(() =>
        {
            UtilitiesUI.ObjectEnhancedDeactivation(this.repoDeckBuilderNotEnoughQuantity.canvasGroup, 1f, 0f, 0f, 0f);
        });


        this.repoDeckBuilderNotEnoughQuantity.confirmHitbox.onClick.AddListener(() =>
        {
            EventManager.Invoke(MidUiSectionTopics.ResetDeck);
        });

        // Added after the ResetDeck listener, so on a confirm click the deck reset is raised
        // before the simulated scene-switch click.
        this.repoDeckBuilderNotEnoughQuantity.confirmHitbox.onClick.AddListener(() =>
        {
            EventManager.Invoke(SwitchSceneModifiedTopics.SimulateClick);
        });
    }


    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(NotEnoughQuantityTopics.Activation, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(NotEnoughQuantityTopics.Activation, () =>
        {
            UtilitiesUI.ObjectEnhancedActivation(this.repoDeckBuilderNotEnoughQuantity.canvasGroup, 1f, 0f, 0f, 0f, 0f);
        });
    }
    #endregion
}
