/*
 * Controls one dungeon icon on the choose screen, identified by its serialized dungeonName.
 * Clicking the icon broadcasts the selection, and every icon answers that broadcast by setting its
 * animator's Selected bool. At start-up the InitializeDungeonImage topic picks a grey or coloured
 * look for each icon by switching animator layer weights. PlayActivationDungeonRequest lets an
 * unlock sequence animate the newly unlocked icon while the other icons only wait.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_Dungeon : ManagerBaseClass
{
    #region [FIELDS]

    private RepoDungeonChoose_Dungeon repo;
    /// <summary>
    /// Which dungeon this icon stands for; its integer value is compared with counts of unlocked
    /// dungeons, so it also serves as the dungeon's index.
    /// </summary>
    [SerializeField]
    private DungeonName dungeonName;

    #endregion



    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_Dungeon>();
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<Coroutine, DungeonName>(DungeonChooseTopics.PlayActivationDungeonRequest, TopicType.Function, true);
        EventManager.EventManager.AddEvent<bool>(DungeonChooseTopics.InitializeDungeonImage, TopicType.Event, true);
        EventManager.EventManager.AddEvent<DungeonName>(DungeonChooseTopics.SetSelectedAnimatorBool, TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        // Refresh DungeonInstanceData with this dungeon.
        repo.button.onClick.AddListener(() => 
        { 
            // Every icon of this type listens on SetSelectedAnimatorBool, so the name sent here
            // reaches all of them, not only this one.
            EventManager.EventManager.Invoke<DungeonName>(DungeonChooseTopics.RefreshSelectedDungeon, dungeonName);

            // Set selected parameter to true in animator.
            EventManager.EventManager.Invoke<DungeonName>(DungeonChooseTopics.SetSelectedAnimatorBool, dungeonName);
        });

        // Play animation on dungeon clicked matching.
        EventManager.EventManager.AddListener<Coroutine, DungeonName>(DungeonChooseTopics.PlayActivationDungeonRequest, (DungeonName _dungeonRequested) =>
        {
            return StartCoroutine(PlayActivationAnimatorState(_dungeonRequested));
        });

        // Dungeon force the animation if it's the selected one.
        EventManager.EventManager.AddListener<bool>(DungeonChooseTopics.InitializeDungeonImage, (bool _isThereNewUnlockedDungeon) =>
        {
            if (_isThereNewUnlockedDungeon)
            {
                // Layer 0 at full weight gives the grey look and layer 1 the coloured one, going
                // by the comments below. With 3 unlocked dungeons, the icon whose value is 2
                // counts as new and stays grey, so the activation animation can colour it later.
                int numberOfUnlockedDungeons = EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Count((dungeon) => dungeon.Unlocked);

                // If 'this dungeon' is the new unlock one, play animation.
                if (((int)dungeonName).Equals(numberOfUnlockedDungeons - 1))
                {
                    repo.animator.SetLayerWeight(1, 0);
                    repo.animator.SetLayerWeight(0, 1);
                }

                // If it isn't the new unlocked dungeon, check if it's le last explored before the new one.
                else
                {
                    // Icons other than the new one simply follow their own Unlocked flag.
                    DungeonStatistic dungeon = EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonName);

                    // 'Color' this last dungeon explored.
                    if (dungeon.Unlocked)
                    {
                        repo.animator.SetLayerWeight(0, 0);
                        repo.animator.SetLayerWeight(1, 1);
                    }

                    // Let un-explored dungeon grey.
                    else 
                    {
                        repo.animator.SetLayerWeight(1, 0);
                        repo.animator.SetLayerWeight(0, 1);
                    }
                }
            }
            else
            {
                // Without a new unlock, every icon simply mirrors its own Unlocked flag.
                DungeonStatistic dungeon = EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonName);

                // 'Color' explored dungeons.
                if (dungeon.Unlocked)
                {
                    repo.animator.SetLayerWeight(0, 0);
                    repo.animator.SetLayerWeight(1, 1);
                }

                // Let un-explored dungeons grey.
                else
                {
                    repo.animator.SetLayerWeight(1, 0);
                    repo.animator.SetLayerWeight(0, 1);
                }
            }
        });

        // Set the selected bool of the animator of the selected dungeonName.
        EventManager.EventManager.AddListener<DungeonName>(DungeonChooseTopics.SetSelectedAnimatorBool, (DungeonName _dungeonName) => 
        {
            // Only an icon whose name matches gets Selected set to true; every icon with a
            // different name is cleared.
            if (!_dungeonName.Equals(dungeonName))
            {
                repo.animator.SetBool("Selected", false);
            }
            else
            {
                repo.animator.SetBool("Selected", true);
            }
        });
    }


    /// <summary>
    /// Non-matching icons wait the full 1.5 seconds of real time and then stop, so they take as
    /// long as the matching icon; WaitForSecondsRealtime is not affected by Time.timeScale.
    /// </summary>
    protected IEnumerator PlayActivationAnimatorState(DungeonName _dungeonRequested)
    {
        float activationLength = 1.5f;

        if (!_dungeonRequested.Equals(dungeonName))
        {
            yield return new WaitForSecondsRealtime(activationLength);

            yield break;
        }

        // Activation comportement
        repo.animator.SetTrigger("Activation");

        // Halfway through, 0.75 seconds after the Activation trigger, the icon switches from the
        // grey layer to the coloured layer, then waits out the remaining 0.75 seconds.
        yield return new WaitForSecondsRealtime(activationLength / 2);

        repo.animator.SetLayerWeight(0, 0);
        repo.animator.SetLayerWeight(1, 1);

        yield return new WaitForSecondsRealtime(activationLength / 2);
    }

    #endregion
}
