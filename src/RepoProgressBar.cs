/*
 * Groups the progress bar UI; ManagerProgressBar passes its image and text to scene loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoProgressBar : MonoBehaviour
{ 
    public CanvasGroup canvasGroup;
    public Image image;
    public Text text;
}
