/*
 * Runs the ferryman tutorial and its closing cutscene as coroutines started through EventManager
 * topics. The tutorial plays music and boss slides, shows the tutorial panel and parchment, types
 * each ferryman dialogue and waits for clicks, then hands over to class selection. The cutscene
 * gives the chosen class's cards and saves the abilities. It then fades the tutorial UI away and
 * slides the panel down using the height from SetSizeBasedOnRatio. Finally it shows and hides the
 * title, switches music and starts the first inn tutorial. Durations are in seconds, and most
 * waits use real time.
 */
using Package.EventManager.Implementation;
using System.Collections;
using UnityEngine;
using Package.CustomLibrary;

public class ManagerInn_TutorialFerryman : ManagerBaseClass
{
    public RepoInn_TutorialFerryman repo;

    protected override void PreInitialization()
    {
        // The panel starts hidden; TutorialCO fades it in over one second.
        UtilitiesUI.ObjectDeactivation(repo.tutorialPanelCanvasGroup);
    }

    protected override void AddEvents()
    {
        Package.EventManager.EventManager.AddEvent(InnTopics.StartTutorialFerrymanRequest,true);


        Package.EventManager.EventManager.AddEvent(InnTopics.StartFinalCutsceneFerrymanTutorial,true);

        Package.EventManager.EventManager.AddEvent<float>(InnTopics.GetSpeedDialogueTutorialRequest,TopicType.Function,true);

        Package.EventManager.EventManager.AddEvent<Coroutine,float>(InnTopics.MoveBackgroundRequest,TopicType.Function,true);

        Package.EventManager.EventManager.AddEvent<Coroutine, float>(InnTopics.FadeOutTutorialRequest, TopicType.Function, true);

        Package.EventManager.EventManager.AddEvent(InnTopics.HideTutorialPanelRequest, true);
    }

    protected override void AddListeners()
    {
        Package.EventManager.EventManager.AddListener(InnTopics.StartTutorialFerrymanRequest, () =>
        {
            StartCoroutine(TutorialCO());
        });

        Package.EventManager.EventManager.AddListener(InnTopics.StartFinalCutsceneFerrymanTutorial, () => 
        {
            StartCoroutine(FinalCutsceneTutorialCO());
        });

        Package.EventManager.EventManager.AddListener(InnTopics.GetSpeedDialogueTutorialRequest, () => repo.settings.timeFromCharAndOther);

        Package.EventManager.EventManager.AddListener(InnTopics.MoveBackgroundRequest, (float _seconds) => 
        {
            // StartCoroutine returns the Coroutine, so the cutscene can yield until the slide has
            // finished.
            return StartCoroutine(MoveBackgroundCO(_seconds));
        });

        Package.EventManager.EventManager.AddListener(InnTopics.FadeOutTutorialRequest, (float _seconds) =>
        {
            return UtilitiesUI.ObjectDeactivation(repo.tutorialPanelCanvasGroup,0, _seconds);
            
        });

        Package.EventManager.EventManager.AddListener(InnTopics.HideTutorialPanelRequest, () =>
        {
            UtilitiesUI.ObjectDeactivation(repo.tutorialPanelCanvasGroup);
            
        });





    }

    /// <summary>
    /// Move the background Towards the bottom to reveal the innkeeper
    /// </summary>
    private IEnumerator MoveBackgroundCO(float _totalMovementTime)
    {
        // step runs from 0 toward 1 as the fraction of the slide done. With a zero duration it
        // becomes infinite after one frame, and the panel jumps to the end.
        float step = 0;
        var canvasRect = repo.tutorialPanelCanvasGroup.gameObject.GetComponent<RectTransform>();
        Vector2 startPosition = canvasRect.anchoredPosition;
        Vector2 tempPosition = startPosition;
        float height = Package.EventManager.EventManager.Invoke<float>(AnchorsTopics.ImageHeightRequest);
        // The end y is minus the image height plus the canvas height. For example, a 2700-high
        // image on a 1920-high canvas ends at x 0, y -780.
        Vector2 endPosition = new Vector2(0, -height + repo.canvas.GetComponent<RectTransform>().sizeDelta.y); // where we end.

            // Step grows by deltaTime over the duration, so the last frame stops just short of 1;
            // endPosition is set exactly after the loop.
            while (step < 1) // if step is less than 1...
            {
                tempPosition = Vector2.Lerp(startPosition, endPosition, step);
                canvasRect.anchoredPosition = tempPosition;
                // deltaTime is scaled time, so the slide follows Time.timeScale. At 60 frames per
                // second over 4 seconds, step rises about 0.0042 per frame, which is roughly 240
                // frames.
                step += Time.deltaTime / _totalMovementTime; //add to our step.
                yield return null;
            }
            canvasRect.anchoredPosition = endPosition;

    }

    /// <summary>
    /// Tutorial on how to navigate the inn.
    /// </summary>
    private IEnumerator TutorialCO()
    {
        Package.EventManager.EventManager.Invoke<Coroutine ,AudioClipName>(SoundManagerTopics.FadeInMusicRequest,AudioClipName.TutorialAmbience);
        // Waits for the boss slides to finish before the panel appears.
        yield return Package.EventManager.EventManager.Invoke<Coroutine>(BossSlidesEnum.StartBossSlides);
        yield return new WaitForSecondsRealtime(1.5f);
        UtilitiesUI.ObjectActivation(repo.tutorialPanelCanvasGroup, 1f);
        yield return new WaitForSecondsRealtime(1.5f);

        Package.EventManager.EventManager.Invoke(InnTopics.FadeInParchmentRequest);
        yield return new WaitForSecondsRealtime(1f);
        var dialogues = Package.EventManager.EventManager.Invoke<LanguageClass[]>(InnTopics.GetFerrymanDialogueRequest);
        
        
        foreach(var dialogue in dialogues)
        {
            Package.EventManager.EventManager.Invoke(InnTopics.ClearParchmentTextRequest);
            
            
           
            
                // Only the italianDialogue text of each LanguageClass is printed, typed with the
                // delay from the settings.
                yield return Package.EventManager.EventManager.Invoke<Coroutine , string , float>(InnTopics.PrintTextOnParchmentRequest, dialogue.italianDialogue , repo.settings.timeFromCharAndOther);

                yield return new WaitUntil((() => Input.GetMouseButtonDown(0)));
           


        }

        // After the last page, one more click is needed before the classes fade in.
        yield return new WaitUntil((() => Input.GetMouseButtonDown(0)));
        yield return new WaitForSecondsRealtime(.5f);
        yield return Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeInClassesRequest);

    }


    /// <summary>
    /// Cutscene of the young ferryman returning from his legend
    /// </summary>
    private IEnumerator FinalCutsceneTutorialCO()
    {
        //Cards owned by the player
        var ownedCards = Package.EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;

        var choosenClass = Package.EventManager.EventManager.Invoke<ClassWarriorRogueMage>(InnTopics.GetSelectedClassRequest);

        // The cards come from the extracted-cards request for the class chosen in the tutorial.
        // Each is set to 5 equipped and added to the owned list, which is then saved.
        var cards = Package.EventManager.EventManager.Invoke<AbilityCardInstanceData[],ClassWarriorRogueMage>(InnTopics.GetExtractedCardsRequest, choosenClass);

        foreach(var card in cards)
        {
            card.EquippedQuantity = 5;
            ownedCards.Add(card);
        }
        
        // The abilities file is saved right after the cards are added, before any of the waits
        // below.
        Package.EventManager.EventManager.Invoke<PlayerDataFileName>(Topic.SaveSpecificPlayerData,PlayerDataFileName.PlayerAbilities);

        yield return new WaitForSecondsRealtime(.5f);

        Package.EventManager.EventManager.Invoke(InnTopics.FadeOutParchmentRequest);
        Package.EventManager.EventManager.Invoke(InnTopics.FadeOutExtractedCardsRequest);
        Package.EventManager.EventManager.Invoke(InnTopics.FadeOutClassesRequest);
        Package.EventManager.EventManager.Invoke(InnTopics.FadeOutContinueButtonRequest);


        yield return new WaitForSecondsRealtime(1.5f);
        // Yields on the 4-second background slide, then on the 2-second title fade-in.
        yield return Package.EventManager.EventManager.Invoke<Coroutine,float>(InnTopics.MoveBackgroundRequest,4);
        yield return new WaitForSecondsRealtime(1f);
        yield return Package.EventManager.EventManager.Invoke<Coroutine, float>(InnTopics.FadeInTitleRequest, 2);
        Package.EventManager.EventManager.Invoke(InnTopics.ChangeTitleParent);
        yield return new WaitForSecondsRealtime(3f);
        // Not awaited: the 3-second panel fade overlaps the 2.75-second wait, so the 1-second
        // title fade starts 0.25 seconds before the panel fade ends.
        Package.EventManager.EventManager.Invoke<Coroutine, float>(InnTopics.FadeOutTutorialRequest, 3);
        yield return new WaitForSecondsRealtime(2.75f);
        Package.EventManager.EventManager.Invoke<Coroutine, float>(InnTopics.FadeOutTitleRequest, 1);
        yield return new  WaitForSecondsRealtime(.5f);
        Package.EventManager.EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);
        yield return new WaitForSecondsRealtime(2f);
        // The new inn track starts 2 seconds after the fade-out request, with no wait on the
        // fade-out itself.
        Package.EventManager.EventManager.Invoke<Coroutine,AudioClipName>(SoundManagerTopics.FadeInMusicRequest,AudioClipName.InnMusic_2);
        yield return new WaitForSecondsRealtime(.5f);
        yield return Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeInInnSceneRequest);
        yield return new WaitForSecondsRealtime(1f);
        Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.StartFirstPartOfInnTutorialRequest);



    }

}
