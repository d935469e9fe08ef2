/*
 * Adds one listener to the base UI manager: when DeckBuilderTopics.Deselection fires, it clears
 * the EventSystem's current selection so no UI element stays selected.
 */
using DG.Tweening;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.EventSystems;

public class ManagerDeckBuilderUi : ManagerBaseClassUi
{
    #region Constructors

    public ManagerDeckBuilderUi() : base() { }

    #endregion

    #region Methods
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();

        EventManager.AddListener(DeckBuilderTopics.Deselection, () =>
        {
            EventSystem.current.SetSelectedGameObject(null);
        });
    }
    #endregion
}
