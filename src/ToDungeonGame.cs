/*
 * On Start, forces a garbage collection, then loads the DungeonGame scene through
 * UtilitiesGen.CallMethod, with 1 as the first argument.
 */
using System;
using DG.Tweening;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using UnityEngine.SceneManagement;

public class ToDungeonGame : MonoBehaviour
{
    void Start()
    {
        System.GC.Collect();
        UtilitiesGen.CallMethod(1, () =>
        {
            UtilitiesGen.LoadScene(SceneName.DungeonGame);
        });
    }
}
