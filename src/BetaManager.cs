/*
 * Shows a beta panel on request and, when it is clicked, hides it and opens a web page.
 * PreInitialization caches the CanvasGroup and wires the click, Initialization hides the panel,
 * and AddEvents registers the ShowBetaPanel topic. AddListeners makes the panel fade in one second
 * after that topic is raised. Every other hook uses the cached CanvasGroup, so PreInitialization
 * has to run first.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;
using static Package.CustomLibrary.UtilitiesGen;
using static Package.CustomLibrary.UtilitiesUI;
using EventManager = Package.EventManager.EventManager;

public class BetaManager : ManagerBaseClass
{

    private CanvasGroup canvasGroup;

    protected override void PreInitialization()
    {

        base.PreInitialization();
        
        canvasGroup = GetComponent<CanvasGroup>();

        GetComponent<Button>().onClick.AddListener
        (    
            () => 
            {

                UtilitiesUI.ObjectDeactivation(canvasGroup, 0.0f, ConstantValues.FADEINTIME); 
                // The page opens half a second after the fade-out starts, on its own timer.
                UtilitiesGen.CallMethod(0.5f, () => { Application.OpenURL("https://survey.example/to/beta-feedback"); } ); 

            }
        );

        
    
    }
    
    protected override void Initialization()
    {
        
        base.Initialization();
        
        UtilitiesUI.ObjectDeactivation(canvasGroup, 0.0f, 0.0f);
       
    }

    protected override void AddEvents()
    {
        
        base.AddEvents();
        EventManager.AddEvent(BetaTopics.ShowBetaPanel, true);
        
    }

    protected override void AddListeners()
    {
        
        base.AddListeners();

        EventManager.AddListener
        (
            BetaTopics.ShowBetaPanel,
            () =>
            {
               
                UtilitiesGen.CallMethod(1.0f, () => 
                {

                    UtilitiesUI.ObjectActivation(canvasGroup, ConstantValues.FADEINTIME, 0.0f, 0.0f);

                });
                
            }
        );

    }


}
