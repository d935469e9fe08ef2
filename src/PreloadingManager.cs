/*
 * After a short delay, marks the game as started and requests the Inn scene load with 0 minimum
 * time and 1.5 extra wait, then calls CheckAchievements.
 */
using System.Collections;
using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;

public class PreloadingManager : MonoBehaviour
{
 
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.05f);
        ManagerAspectRatio_LoadingCard.GAME_IS_STARTED = true;
        EventManager.Invoke(Topic.LoadSceneWithImageAndTextFeedback, SceneName.Inn, 0f, 1.5f);
        yield return new WaitForSeconds(0.5f);
        CheckAchievements();
    }

    private void CheckAchievements()
    {
    }
}
