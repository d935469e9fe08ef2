/*
 * Holds the innkeeper panel's canvas group and parchment text for its manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_Innkeeper : MonoBehaviour
{

    public CanvasGroup canvasGroup;

    public Text parchmentInnkeeperText;

}
