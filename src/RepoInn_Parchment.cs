/*
 * Holds the parchment image, canvas group and text set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_Parchment : MonoBehaviour
{

    //Parchment
    public Image parchmentImage;
    public CanvasGroup parchmentCanvasGroup;
    public Text parchmentText;

}
