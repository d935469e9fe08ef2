/*
 * Holds slide pages set in the inspector, each page being a serializable array of CanvasGroup
 * blocks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using static Package.CustomLibrary.UtilitiesGen;
using static Package.CustomLibrary.UtilitiesUI;

public class BossSlides : MonoBehaviour
{

    [Serializable]
    public class BossPage
    {
        
        public CanvasGroup[] blocks;
    
    }

    public BossPage[] pages;

}
