using UnityEngine;
using UnityEngine.UI;

//this script is on the same gameObjec of Manager_TutorialGame

public class Repo_TutorialGame : MonoBehaviour //repository is optional, but required for readability
{
    public Button escapeButton;
    public CanvasGroup globalCanvasGroup; //canvasGroup of canvas

    /// <summary>
    /// The manager turns this image's raycasts off while the panel is open and back on after it
    /// closes.
    /// </summary>
    public Image showcaseImage;
}
