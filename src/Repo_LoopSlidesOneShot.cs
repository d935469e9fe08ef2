/*
 * Holds a canvas group and an image for other components to reference.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Repo_LoopSlidesOneShot : MonoBehaviour
{
    public CanvasGroup globalCanvasGroup;
    public Image image;
}
