/*
 * Controls one obstacle image on the dungeon choose screen through its canvas group alpha. At
 * start-up the InitializeObstacleImage topic shows only the obstacle at the edge of the unlocked
 * dungeons. The two fade topics let the unlock sequence fade one obstacle out and another in,
 * while every other obstacle waits for the same length of time.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using CustomLibrary = Package.CustomLibrary;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_Obstacle : ManagerBaseClass
{
    #region [FIELDS]

    private RepoDungeonChoose_Obstacle repo;
    [SerializeField]
    private DungeonName obstacle;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_Obstacle>();

       
    }

    protected override void AddEvents()
    {
        // Both fade topics are function topics, and each returns the Coroutine started by its
        // listener so the unlock sequence can yield on it.
        EventManager.EventManager.AddEvent<Coroutine, DungeonName>(DungeonChooseTopics.FadeInObstacleRequest, TopicType.Function, true);
        EventManager.EventManager.AddEvent<Coroutine, DungeonName>(DungeonChooseTopics.FadeOutObstacleRequest, TopicType.Function, true);
        EventManager.EventManager.AddEvent<bool>(DungeonChooseTopics.InitializeObstacleImage, TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener<Coroutine, DungeonName>(DungeonChooseTopics.FadeInObstacleRequest, (DungeonName _dungeonRequested) =>
        {
            return StartCoroutine(FadeInObstacleCO(_dungeonRequested));
        });

        EventManager.EventManager.AddListener<Coroutine, DungeonName>(DungeonChooseTopics.FadeOutObstacleRequest, (DungeonName _dungeonRequested) =>
        {
            return StartCoroutine(FadeOutObstacleCO(_dungeonRequested));
        });

        // Set it visible only if it's the next animation + activate animation if it's the new unlocked dungeon.
        EventManager.EventManager.AddListener<bool>(DungeonChooseTopics.InitializeObstacleImage, (bool _isThereNewUnlockedDungeon) =>
        {
            if (_isThereNewUnlockedDungeon)
            {
                int numberOfUnlockedDungeons = EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Count((dungeon) => dungeon.Unlocked);

                // If 'this' obstacle is the new unlocked one, set visibility off.
                if (((int)obstacle).Equals(numberOfUnlockedDungeons - 1))
                {
                    repo.canvasGroup.alpha = 0f;
                }

                // Else (if it isn't the next unlocked one), set visibility on.
                else
                {
                    //  Find index of first 'false' obstacle (its parent).
                    int index = 0;
                    for (int i = 0; i < EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length; i++)
                    {
                        if (!EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest)[i].Unlocked)
                        {
                            break;
                        }

                        index = i;
                    }
                    index--;

                    if ((int)obstacle == index)
                    {
                        repo.canvasGroup.alpha = 1f;
                    }
                    else
                    {
                        repo.canvasGroup.alpha = 0f;
                    }
                }
            }

            // Else, set it as the lastUnlocked one.
            else
            {
                // Find index of first 'false' obstacle (its parent).
                int index = 0;
                for (int i = 0; i < EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length; i++)
                {
                    if (!EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest)[i].Unlocked)
                    {
                        break;
                    }

                    index = i;
                }

                if ((int)obstacle == index)
                {
                    repo.canvasGroup.alpha = 1f;
                }
                else
                {
                    repo.canvasGroup.alpha = 0f;
                }
            }
        });
    }

    protected virtual IEnumerator FadeInObstacleCO(DungeonName _dungeonName)
    {
        float fadeTime = 1f;

        // Non-matching obstacles wait the same 1 second of real time, so each listener's coroutine
        // takes as long as the fade.
        if (!obstacle.Equals(_dungeonName))
        {
            yield return new WaitForSecondsRealtime(fadeTime);

            yield break;
        }

        yield return CustomLibrary.UtilitiesUI.ObjectActivation(repo.canvasGroup, fadeTime, 0f, 0f);
    }

    protected virtual IEnumerator FadeOutObstacleCO(DungeonName _dungeonName)
    {
        float fadeTime = 1f;

        // The same waiting rule as the fade in applies here.
        if (!obstacle.Equals(_dungeonName))
        {
            yield return new WaitForSecondsRealtime(fadeTime);

            yield break;
        }

        yield return CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, fadeTime);
    }

    #endregion
}
