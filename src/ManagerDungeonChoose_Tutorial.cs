/*
 * Runs a one-time guided tutorial on the dungeon choice screen when the shared DungeonChooseData
 * says it is unfinished. A coroutine locks UI input and fades in a tutorial panel. It writes each
 * dialogue line and waits for a left click after each one, then selects a dungeon and points a
 * blinking hand at the first dungeon button. Clicking that button hooks the travel button and
 * moves the hand onto it. Clicking travel stops the hand, marks the tutorial done and detaches
 * both temporary listeners.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class ManagerDungeonChoose_Tutorial : ManagerBaseClass {
    private RepoDungeonChoose_Tutorial repo;

    protected override void PreInitialization() {
        repo = GetComponent<RepoDungeonChoose_Tutorial>();
    }

    protected virtual void Start() {
        // The flag is set true only by the travel button listener below, which ends the tutorial.
        if (!EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest)
                .DungeonChooseTutorialIsCompleted) {
            StartCoroutine(StartTutorialCO());
        }
    }

    private IEnumerator StartTutorialCO() {
        EventManager.Invoke(Topic.DisableUiInteractions);
        EventManager.Invoke(Topic.ClearTextAbstractTutorial);
        // Realtime waits keep running even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        // Yielding the returned Coroutine holds the text back until the fade has finished.
        yield return EventManager.Invoke<Coroutine>(Topic.FadeInAbstractTutorial);
        var dialoguesFirstTutorial = EventManager.Invoke<LanguageClass[]>(DungeonChooseTopics.GetDatabaseRequest);
        yield return new WaitForSecondsRealtime(.25f);
        foreach (var dialogueClass in dialoguesFirstTutorial) {
            // Only the Italian field is written; each line waits for its write coroutine to
            // finish, then for a new left click.
            yield return EventManager.Invoke<Coroutine, string>(Topic.WriteTextAbstractTutorial,
                dialogueClass.italianDialogue);
            yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        }

        yield return EventManager.Invoke<Coroutine>(Topic.FadeOutAbstractTutorial);
        // Sets the current dungeon in the shared game data before the player is steered to the
        // button.
        EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).DungeonInstanceData.currentDungeon =
            DungeonName.SpidersCave;
        EventManager.Invoke<GameObject>(Topic.MoveHandRequest, repo.firstDungeonButton.gameObject);
        EventManager.Invoke<Coroutine>(Topic.StartBlinkHandRequest);
        // Added only here and removed in the travel step, so the button drives tutorial steps only
        // while the tutorial runs.
        repo.firstDungeonButton.onClick.AddListener(DynamicListenerDungeon1Button);
        EventManager.Invoke(Topic.EnableUiInteractions);
        // Called after interactions are re-enabled, so the single-button restriction is applied
        // last.
        UtilitiesUI.AllowSpecificInteraction(repo.firstDungeonButton);
    }

    private void DynamicListenerDungeon1Button() {
        // The travel button is not held in the repo; its owner returns it each time through a
        // request topic.
        EventManager.Invoke<Button>(DungeonChooseTopics.GetTravelButtonRequest).onClick
            .AddListener(DynamicListenerTravelButton);
        UtilitiesUI.AllowSpecificInteraction(EventManager.Invoke<Button>(DungeonChooseTopics.GetTravelButtonRequest));
        EventManager.Invoke<GameObject>(Topic.MoveHandRequest,
            EventManager.Invoke<Button>(DungeonChooseTopics.GetTravelButtonRequest).gameObject);
    }

    private void DynamicListenerTravelButton() {
        EventManager.Invoke(Topic.StopBlinkHandRequest);
        // Setting the flag makes Start skip the tutorial on later checks. Removing both listeners
        // returns the buttons to their normal behaviour.
        EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest)
            .DungeonChooseTutorialIsCompleted = true;
        repo.firstDungeonButton.onClick.RemoveListener(DynamicListenerDungeon1Button);
        EventManager.Invoke<Button>(DungeonChooseTopics.GetTravelButtonRequest).onClick
            .RemoveListener(DynamicListenerTravelButton);
    }
}
