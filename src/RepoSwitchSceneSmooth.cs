/*
 * Holds the black panel canvas group that ManagerSwitchSceneSmooth fades.
 */
using UnityEngine;

public class RepoSwitchSceneSmooth : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
