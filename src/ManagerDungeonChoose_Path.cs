using System.Collections;
using System.Linq;
using UnityEngine;
using CustomLibrary = Package.CustomLibrary;
using EventManager = Package.EventManager;

/// <summary>
/// Path image that leads to the DungeonName pathTo. It is filled when that dungeon is unlocked.
/// </summary>
public class ManagerDungeonChoose_Path : ManagerBaseClass
{
    #region [FIELDS]

    private RepoDungeonChoose_Path repo;
    [SerializeField]
    private DungeonName pathTo;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_Path>();
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<Coroutine, DungeonName>(DungeonChooseTopics.FillPathRequest, TopicType.Function, true);
        EventManager.EventManager.AddEvent<bool>(DungeonChooseTopics.InitializePathImage, TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener<Coroutine, DungeonName>(DungeonChooseTopics.FillPathRequest, (DungeonName _dungeonName) => 
        {
            return StartCoroutine(FillAmountPathImageCO(_dungeonName));
        });

        // Initialize the good visibility for each path 'pathTo'.
        EventManager.EventManager.AddListener<bool>(DungeonChooseTopics.InitializePathImage, (bool _isThereNewUnlockedDungeon) =>
        {
            // If there is new unlocked, set the image his new value (transition).
            if (_isThereNewUnlockedDungeon)
            {
                int numberOfUnlockedDungeons = EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Count((dungeon) => dungeon.Unlocked);

                // If 'this' path is the new unlocked one, set visibility off.
                if (((int)pathTo).Equals(numberOfUnlockedDungeons - 1))
                {
                    // The newest dungeon's path starts empty, so FillPathRequest can fill it from
                    // 0 to 1.
                    repo.pathImage.fillAmount = 0;
                }

                // Else (if it isn't the next unlocked one), set visibility on.
                else
                {
                    DungeonStatistic dungeon = EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)pathTo);

                    if (dungeon.Unlocked)
                    {
                        repo.pathImage.fillAmount = 1;
                    }

                    else 
                    {
                        repo.pathImage.fillAmount = 0;
                    }
                }
            }

            // if not, force the last unlocked dungeons to be visible.
            else
            {
                // Set visible lastDungeon parent.
                DungeonStatistic dungeon = EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)pathTo);

                if (dungeon.Unlocked)
                {
                    repo.pathImage.fillAmount = 1;
                }

                else 
                {
                    repo.pathImage.fillAmount = 0;
                }
            }
        });
    }

    /// <summary>
    /// Both branches read timeFillAmountPath from the settings, so matched and unmatched paths take
    /// the same time.
    /// </summary>
    private IEnumerator FillAmountPathImageCO(DungeonName _dungeonName) // CO to fade paths sprites.
    {
        // Just wait if it's not the asking path.
        if (!pathTo.Equals(_dungeonName))
        {
            yield return new WaitForSecondsRealtime(EventManager.EventManager.Invoke<ManagerDungeonChoose_Settings>(DungeonChooseTopics.GetDungeonChooseSettingsRequest).timeFillAmountPath);
            yield break;
        }

        // Else, play fill amount animation.
        yield return CustomLibrary.UtilitiesUI.FillAmountImage(repo.pathImage, EventManager.EventManager.Invoke<ManagerDungeonChoose_Settings>(DungeonChooseTopics.GetDungeonChooseSettingsRequest).timeFillAmountPath, 0f, 1f);
    }

    #endregion
}
