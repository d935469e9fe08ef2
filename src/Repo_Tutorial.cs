/*
 * Holds a text, its canvas group and an overall canvas group for reference.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Repo_Tutorial : MonoBehaviour
{
    public Text textComponent;
    public CanvasGroup textCanvasGroup;
    public CanvasGroup globalCanvasGroup = null;
}
