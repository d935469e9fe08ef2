/*
 * Groups a card's canvas groups, frame, background and back images and name text in one
 * serializable field, so they are set together in the Inspector.
 */
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class Card : MonoBehaviour
{
    public BaseSpecificDataClass commonData;


    [Serializable]
    public class BaseSpecificDataClass
    {
        public CanvasGroup generalCanvasGroup;
        public CanvasGroup backgroundCanvasGroup;
        public Image frame;
        public Image background;
        public Image back;
        public Text name;
    }
}
