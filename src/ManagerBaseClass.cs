using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the game's managers. In Awake, per object: PreInitialization, AddEvents, AddListeners,
/// Initialization. On every scene load, after that scene's Awakes and before its Starts, every live
/// manager runs AddListenersToExternalSceneEvents (the first scene's managers included).
/// </summary>
public class ManagerBaseClass : MonoBehaviour
{
    /// <summary>
    /// Turns on the manager's debug logs.
    /// </summary>
    public bool debugMode;

    /// <summary>
    /// Runs the four set-up steps in order and subscribes to scene loads.
    /// </summary>
    protected virtual void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;

        PreInitialization();
        AddEvents();
        AddListeners();
        Initialization();
    }

    /// <summary>
    /// Unsubscribes from scene loads.
    /// </summary>
    protected virtual void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// First step of Awake: get references and set the starting state.
    /// </summary>
    protected virtual void PreInitialization()
    {
    }

    /// <summary>
    /// Second step of Awake: create the topics that this manager owns.
    /// </summary>
    protected virtual void AddEvents()
    {
    }

    /// <summary>
    /// Third step of Awake: listen to topics.
    /// </summary>
    protected virtual void AddListeners()
    {
    }

    /// <summary>
    /// Last step of Awake.
    /// </summary>
    protected virtual void Initialization()
    {
    }

    /// <summary>
    /// Runs on every scene load after the scene's Awakes: listen to topics that other scenes' managers own.
    /// </summary>
    protected virtual void AddListenersToExternalSceneEvents()
    {
    }

    private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        if (this == null)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            return;
        }

        AddListenersToExternalSceneEvents();
    }
}
