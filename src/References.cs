/*
 * Concrete serializable link that holds a single CanvasGroup in firstVariable.
 */
using DG.Tweening;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class References : LinkBaseClass<CanvasGroup> { }
