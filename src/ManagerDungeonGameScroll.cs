/*
 * Opens and closes one parchment scroll of the configured ParchmentType by setting an integer on
 * its Animator. A click on the hitbox does not change state directly; it raises this type's Open
 * or Close topic, and the listeners on those topics run OpenScroll or CloseScroll, so other
 * objects can open or close the scroll the same way. The state starts as Closed because an enum
 * field defaults to 0.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerDungeonGameScroll : ManagerBaseClass
{
    #region Repo
    
    [SerializeField] private RepoDungeonGameScroll repoDungeonGameScroll;
    [SerializeField] private ParchmentType parchmentType; 
    
    #endregion

    #region Enum
    
    /// <summary>
    /// These values go straight into the animator's "ScrollState" parameter, so their integers
    /// matter: 1 is sent on open and -1 on close.
    /// </summary>
    protected enum ParchmentState
    {
        None = -1,
        Closed = 0,
        Opened = 1,
    }

    #endregion

    #region attributes
    private ParchmentState parchmentState;
    #endregion
    #region Initialization

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repoDungeonGameScroll.hitbox.onClick.AddListener(() =>
        {
            if (parchmentState == ParchmentState.Closed)
            {
                EventManager.Invoke(parchmentType.ToString() + ScrollTopics.Open);
                return;
            }
            
            // Any state other than Closed, including None, sends Close.
            EventManager.Invoke(parchmentType.ToString() + ScrollTopics.Close);
        });
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        
        EventManager.AddEvent(parchmentType.ToString() + ScrollTopics.Open, true);
        
        EventManager.AddEvent(parchmentType.ToString() + ScrollTopics.Close, true);
    }


    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(parchmentType.ToString() + ScrollTopics.Open, OpenScroll);
        EventManager.AddListener(parchmentType.ToString() + ScrollTopics.Close, CloseScroll);
    }
    #endregion

    #region Specifi Methods

    private void OpenScroll()
    {
        // Repeated Open topics are ignored, so an open scroll does not restart its animation.
        if (parchmentState == ParchmentState.Opened)
        {
            return;
        }
        
        repoDungeonGameScroll.animator.SetInteger("ScrollState", (int)ParchmentState.Opened);
        
        parchmentState = ParchmentState.Opened;
    }

    private void CloseScroll()
    {
        if (parchmentState == ParchmentState.Closed)
        {
            return;
        }
        
        // The animator receives None (-1), while the stored state becomes Closed (0).
        repoDungeonGameScroll.animator.SetInteger("ScrollState", (int) ParchmentState.None);
        
        parchmentState = ParchmentState.Closed;
    }
    #endregion
    
    

}
