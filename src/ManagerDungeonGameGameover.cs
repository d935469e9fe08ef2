/*
 * Drives the end-of-run screen for victory, for loss, and for the surrender variant of loss. Each
 * result coroutine fades in the gameover canvas, makes the back-to-inn button clickable,
 * re-enables UI interactions and empties the player's deck. Clicking that button disables
 * interactions, fades in a black panel and loads the configured scene. The button starts
 * non-interactable in PreInitialization, so it cannot be pressed before a result screen appears.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ManagerDungeonGameGameover : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameGameover repoDungeonGameGameover;
    /// <summary>
    /// whereToSwitch, sceneModeType, minTotalTime and extraWaitTime go unchanged to
    /// UtilitiesGen.LoadScene when the back-to-inn button is clicked.
    /// </summary>
    [SerializeField] private SceneName whereToSwitch;
    [SerializeField] private LoadSceneMode sceneModeType;
    [SerializeField] private float minTotalTime;
    [SerializeField] private float extraWaitTime;

    // MONOBEHAVIOUR EVENTS -----------------------------------------------------------------------
    protected override void PreInitialization()
    {
        base.PreInitialization();

        repoDungeonGameGameover.backToInnHitbox.onClick.AddListener(() =>
        {
            // Interactions are disabled first so no other UI reacts while the scene switch is
            // underway.
            EventManager.Invoke(Topic.DisableUiInteractions);

            EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);
            UtilitiesGen.LoadScene(whereToSwitch, sceneModeType, minTotalTime, extraWaitTime);
        });

        repoDungeonGameGameover.backToInnHitbox.interactable = false;
    }

    // Initialization
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(GameoverTopics.Victory);
        EventManager.AddEvent(GameoverTopics.Loss);
        EventManager.AddEvent(GameoverTopics.SetSurrenderImage);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(GameoverTopics.Victory, () => StartCoroutine(VictoryCO()));
        EventManager.AddListener(GameoverTopics.Loss, () => StartCoroutine(LossCO()));
        EventManager.AddListener(GameoverTopics.SetSurrenderImage, () =>
        {
            // This only swaps the image and the texts. The loss screen itself still needs a
            // separate Loss event, which the give-up button raises right after this one.
            repoDungeonGameGameover.img.sprite = repoDungeonGameGameover.surrenderSprite;
            repoDungeonGameGameover.farewellText.enabled = false;
            repoDungeonGameGameover.otherText.text = "Run, boy, run!";
        });
    }

    // COROUTINE ----------------------------------------------------------------------------------
    private IEnumerator VictoryCO()
    {
        yield return repoDungeonGameGameover.mainCanvasGroup
        .ObjectEnhancedActivation(1.0f, 0.0f);

        repoDungeonGameGameover.backToInnHitbox.interactable = true;
        EventManager.Invoke(Topic.EnableUiInteractions);
        ClearDeck();
    }
    private IEnumerator LossCO()
    {
        EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);
        // The death sound plays 0.2 seconds after the music fade-out request has been sent.
        UtilitiesGen.CallMethod(0.2f, () => EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.PlayerDeath));

        // Gameover screen transition
        EventManager.Invoke<float>(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.EnemyFightCanvas.ToString(), ConstantValues.FADEINTIME);
        EventManager.Invoke<float>(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.HoveringCanvas.ToString(), ConstantValues.FADEINTIME);
        EventManager.Invoke<float>(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.PlayerFightCanvas.ToString(), ConstantValues.FADEINTIME);
        EventManager.Invoke<float>(CanvasGroupVisibilityTopics.HideCanvas + CanvasGroupName.UserInterfaceCanvas.ToString(), ConstantValues.FADEINTIME);
        EventManager.Invoke(ParticleVisibilityTopics.StopParticle + ParticleName.DungeonGame.ToString());

        // This fade is not yielded. The main canvas fades in while the wait below runs, so the
        // loss group starts appearing halfway through that fade.
        repoDungeonGameGameover.mainCanvasGroup
        .ObjectEnhancedActivation(1.0f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);

        yield return new WaitForSeconds(ConstantValues.FADEINTIME / 2);

        repoDungeonGameGameover.canvasGroupLoss
        .ObjectEnhancedActivation(1.0f, ConstantValues.FADEINTIME);

        yield return new WaitForSeconds(0.5f);

        repoDungeonGameGameover.backToInnHitbox.interactable = true;
        // Here the deck is cleared before interactions are re-enabled, which is the reverse of the
        // order in VictoryCO.
        ClearDeck();
        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    private void ClearDeck()
    {
        // Clear then TrimExcess empties the PlayerDeck list from the shared game data and releases
        // its spare capacity.
        List<PlayerAbilityDungeonData> _playerCurrentDeck = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).PlayerDeck;
        _playerCurrentDeck.Clear();
        _playerCurrentDeck.TrimExcess();
    }
}
