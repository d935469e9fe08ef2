/*
 * Holds the ferryman tutorial's inspector settings and its panel, canvas and background
 * references.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_TutorialFerryman : MonoBehaviour
{
    public SettingsInnTutorial settings;

    [System.Serializable]
    public class SettingsInnTutorial
    {
        /// <summary>
        /// Delay between typed characters, kept between 0.001 and 0.2 in the inspector.
        /// </summary>
        [Range(0.001f, 0.2f)] public float timeFromCharAndOther;
        [Range(0, 5f)] public float waitTimeBetweenDialogues;
    }


    [Header("Tutorial Canvases")]
    public CanvasGroup tutorialPanelCanvasGroup;
    public Transform canvas;
    public GameObject scrollingBackgroundTarget;


}
