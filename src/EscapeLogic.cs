/*
 * Handles the Escape key for each scene: after a short delay it binds one handler chosen by the
 * scene field, and Update calls that handler on each Escape press unless a scene switch is in
 * progress. The Inn handler closes the first open panel it finds, the deck builder, dungeon
 * chooser and inventory shop handlers return to the Inn, and the dungeon game handler toggles the
 * options scroll. The handlers reach other systems only through EventManager topics.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using Package.EventManager;
using Package.CustomLibrary;

public class EscapeLogic : MonoBehaviour
{
    public SceneName scene;
    Action action;
    /// <summary>
    /// Set once a scene change starts and never cleared here, so later Escape presses on this
    /// instance do nothing.
    /// </summary>
    bool justClicked;

    const float WAIT_SECONDS = 1.2f;

    /// <summary>
    /// Until the 1.2 second wait ends, action is null and Update ignores Escape; a scene with no
    /// case leaves it null for good.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(WAIT_SECONDS);

        switch (scene)
        {
            case SceneName.Inn:
                action += InnScene;
                break;
            case SceneName.DeckBuilder:
            case SceneName.DungeonChoose:
                action += BuilderChooseScene;
                break;
            case SceneName.InventoryShop:
                action += InventoryShopScene;
                break;
            case SceneName.DungeonGame:
                action += AdventureScene;
                break;
            default:
                Debug.LogError("Current scene not found, please check it" + "\n");
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (action == null || ManagerAssetsKeeperRunMode.isSwitchingScene)
                return;

            action();
        }
    }

    void InnScene()
    {
        // Checked in order: credits panel, tutorial panel, then the innkeeper panel, so one press
        // closes only the first one found open.
        if (EventManager.Invoke<bool>(CreditsTopics.GetCreditsPanelIsOpenRequest))
        {
            EventManager.Invoke(CreditsTopics.FadeOutCreditsPanel);
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
        }
		else if (EventManager.Invoke<bool>(TutorialGame_Topics.GetTutorialPanelIsOpenRequest))
        {
            EventManager.Invoke(TutorialGame_Topics.FadeOutTutorialGamePanel);
        }
        else if (EventManager.Invoke<bool>(InnkeeperTopics.GetCanEscapeRequest))
        {
            EventManager.Invoke<Coroutine>(InnTopics.FadeOutInnkeeperPanelRequest);
            // UI input is blocked for 0.6 seconds while the innkeeper panel fades out.
            EventManager.Invoke(Topic.DisableUiInteractions);
            UtilitiesGen.CallMethod(0.6f, () => EventManager.Invoke(Topic.EnableUiInteractions));
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
        }
    }

    void BuilderChooseScene()
    {
        if (justClicked)
            return;

        // Leaving is allowed only with a complete deck; otherwise only the not-enough-quantity
        // feedback is shown and justClicked stays false.
        if (EventManager.Invoke<bool>(TotalCardQuantityTopics.DeckComplete))
        {
            justClicked = true;
            EventManager.Invoke(Topic.DisableUiInteractions);
            EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);
            // On iPhone the target is the ToInn scene instead of Inn.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                UtilitiesGen.LoadScene(SceneName.ToInn);
            else
                UtilitiesGen.LoadScene(SceneName.Inn);
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
        }
        else
        {
            EventManager.Invoke(NotEnoughQuantityTopics.Activation);
        }
    }

    void InventoryShopScene()
    {
        if (justClicked)
            return;

        justClicked = true;
        EventManager.Invoke(Topic.DisableUiInteractions);
        // Coins and parchment are reset before the black panel fades in and the Inn loads.
        EventManager.Invoke(InventoryShop_Coin_Topics.ResetCoinParent);
        EventManager.Invoke(InventoryShop_CanvasParchment_Topics.ResetParchmentPosition);
        EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            UtilitiesGen.LoadScene(SceneName.ToInn);
        else
            UtilitiesGen.LoadScene(SceneName.Inn);
        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
    }

    bool scrollIsOpen;

    void AdventureScene()
    {
        // Does nothing while the adventure reports that escaping is not allowed, leaving
        // scrollIsOpen unchanged.
        if (!EventManager.Invoke<bool>(AdventureTopics.GetCanEscapeRequest))
            return;

        // The topic name is built by appending Close or Open to "Options", so each
        // press toggles the options scroll. scrollIsOpen is kept only locally and can drift if the
        // scroll is closed in some other way.
        EventManager.Invoke(ParchmentType.Options.ToString() + (scrollIsOpen ? ScrollTopics.Close : ScrollTopics.Open));
        scrollIsOpen = !scrollIsOpen;
    }
}
