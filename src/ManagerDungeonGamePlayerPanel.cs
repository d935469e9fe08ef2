/*
 * Slides the player panel between a closed and an opened position. Requests come through two
 * topics, and each handler stops the other direction's movement before starting its own, so the
 * panel never runs two moves at once. A hitbox click picks the direction from which coroutine
 * handle is set.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ManagerDungeonGamePlayerPanel : ManagerBaseClass
{
    [SerializeField]
    private RepoDungeonGamePlayerPanel repoDungeonGamePlayerPanel;

    // Private Fields.
    private Coroutine opening;

    /// <summary>
    /// Handles of the current movements; each request clears the opposite handle, and the pair also
    /// serves as the toggle state.
    /// </summary>
    private Coroutine closing;

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(DungeonGameTopics.OpenPlayerPanelRequest);

        EventManager.AddEvent(DungeonGameTopics.ClosePlayerPanelRequest);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(DungeonGameTopics.OpenPlayerPanelRequest, delegate ()
        {
            if (this.closing != null)
            {
                UtilitiesUI.StopUiCoroutine(this.closing);
            }

            this.closing = null;

            this.opening = UtilitiesUI.ObjectMoving(this.repoDungeonGamePlayerPanel.PlayerPanel, this.repoDungeonGamePlayerPanel.openedPosition, 
                ConstantValues.MOVEINTIME, this.repoDungeonGamePlayerPanel.closedPosition);
        });

        EventManager.AddListener(DungeonGameTopics.ClosePlayerPanelRequest, delegate ()
        {
            if (this.opening != null)
            {
                UtilitiesUI.StopUiCoroutine(this.opening);
            }

            this.opening = null;

            this.closing = UtilitiesUI.ObjectMoving(this.repoDungeonGamePlayerPanel.PlayerPanel, this.repoDungeonGamePlayerPanel.closedPosition, 
                ConstantValues.MOVEINTIME, this.repoDungeonGamePlayerPanel.openedPosition);
        });
    }

    protected override void Initialization()
    {
        base.Initialization();

        this.repoDungeonGamePlayerPanel.hitbox.onClick.AddListener(delegate ()
        {
            // From rest both handles are null, so a click opens. The opening handle is then set,
            // so the next click closes, which nulls opening and sets closing. The click after that
            // opens again.
            if (this.opening == null)
            {
                EventManager.Invoke(DungeonGameTopics.OpenPlayerPanelRequest);
            }
            else if (this.closing == null)
            {
                EventManager.Invoke(DungeonGameTopics.ClosePlayerPanelRequest);
            }
        });
    }
}
