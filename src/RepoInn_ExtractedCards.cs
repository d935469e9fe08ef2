/*
 * Holds the inspector references for three extracted-card slots, each pairing a RectTransform with
 * a CanvasGroup, plus the main canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_ExtractedCards : MonoBehaviour
{
    public RectTransform mainCanvas;

    public ComponentsCards extractedCard_1;
    public ComponentsCards extractedCard_2;
    public ComponentsCards extractedCard_3;

    [Serializable]
    public class ComponentsCards
    {
        public RectTransform rect;
        public CanvasGroup canvasGroup;
    }

}
