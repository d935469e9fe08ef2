/*
 * Drives the confirmation panel for starting a dungeon. The panel starts hidden and opens on the
 * OpenConfirmPanel topic. Its yes button resets the shared dungeon instance data and then requests
 * the dungeon start, while its no button only hides the panel again.
 */
using CustomLibrary = Package.CustomLibrary;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_ConfirmPanel : ManagerBaseClass
{
    #region [FIELDS]

    private RepoDungeonChoose_ConfirmPanel repo;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_ConfirmPanel>();

        // Hidden during set-up, so the panel stays out of sight until the topic opens it.
        CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroupPanel, 0f, 0f);
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent(DungeonChooseTopics.OpenConfirmPanel);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener(DungeonChooseTopics.OpenConfirmPanel, () =>
        {
            CustomLibrary.UtilitiesUI.ObjectActivation(repo.canvasGroupPanel, 0f, 0f, 0f);
        });

        repo.yesButton.onClick.AddListener(() => 
        {
            // Clear old Nodes info if needed.
            DungeonInstanceData newDungeonInstance = EventManager.EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
            // The node list is emptied before StartDungeon is invoked, so the launched dungeon
            // begins with no leftover nodes; TrimExcess also releases the list's spare capacity.
            newDungeonInstance.nodes.Clear();
            newDungeonInstance.nodes.TrimExcess();                    

            // Close confirmation panel.
            CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroupPanel, 0f, 0f);

            // Launch new dungeon.
            EventManager.EventManager.Invoke(DungeonChooseTopics.StartDungeon);
        });

        repo.noButton.onClick.AddListener(() => { CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroupPanel, 0f, 0f); });
    }

    #endregion
}
