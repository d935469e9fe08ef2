/*
 * Moves the parchment canvas between parents. On Start it is parented to the main camera's
 * transform, and the ResetParchmentPosition event puts it back under the inspector-set
 * defaultParent. Both moves go through SetParchmentParent, which calls Transform.SetParent with
 * the default worldPositionStays of true, so the parchment keeps its world position.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class ManagerInventoryShop_CanvasParchment : ManagerBaseClass
{
    #region Class memebers
    RepoInventoryShop_CanvasParchment repo;
    #endregion

    #region Constructors
    public ManagerInventoryShop_CanvasParchment() : base() { }

    #endregion

    #region Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();

        this.repo = this.GetComponent<RepoInventoryShop_CanvasParchment>();
    }


    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(InventoryShop_CanvasParchment_Topics.ResetParchmentPosition, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(InventoryShop_CanvasParchment_Topics.ResetParchmentPosition, () =>
        {
            this.SetParchmentParent(this.repo.defaultParent);
        });
    }

    private void Start()
    {
        //We use the deck builder camera transform as default value for canvasParchment
        this.SetParchmentParent(Camera.main.transform);
    }

    void SetParchmentParent(Transform _parent)
    {
        this.repo.canvasParchment.SetParent(_parent);
    }
    #endregion
}
