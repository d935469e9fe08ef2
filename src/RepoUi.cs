/*
 * Holds the canvas and its components; ManagerBaseClassUi sets the canvas camera and toggles
 * raycasts on the group.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoUi : MonoBehaviour
{
    public Canvas canvas;
    public CanvasGroup canvasGroup;
    public CanvasScaler canvasScaler;
    public GraphicRaycaster graphicRaycaster;
}
