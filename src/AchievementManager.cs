using UnityEngine;

using Package.EventManager.Implementation;
using System.Collections.Generic;
using Package.CustomLibrary;
using Package.EventManager;

/// <summary>
/// Keeps the achievements the player has reached and saves them in the save slot's Achievements
/// file, which the cloud push sends. The list is read from the current slot on every call, so a
/// change of slot is followed.
/// </summary>
public class AchievementManager : ManagerBaseClass {

    private List<AchievementName> achievementsReached = new List<AchievementName>();

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<AchievementName>(AchievementTopics.SetAchievement);
        EventManager.AddEvent<bool, AchievementName>(AchievementTopics.GetAchievement, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // None is no achievement; one already reached is not saved again.
        EventManager.AddListener<AchievementName>(AchievementTopics.SetAchievement, (_achievement) =>
        {
            LoadAchievements();
            if (_achievement == AchievementName.None || achievementsReached.Contains(_achievement))
            {
                return;
            }

            achievementsReached.Add(_achievement);
            UtilitiesGen.WritingToFile(PlayerDataFileName.Achievements, achievementsReached);
        });

        EventManager.AddListener<bool, AchievementName>(AchievementTopics.GetAchievement, (_achievement) =>
        {
            LoadAchievements();
            return achievementsReached.Contains(_achievement);
        });
    }

    #endregion

    private void LoadAchievements()
    {
        achievementsReached = UtilitiesGen.ReadingByFile<List<AchievementName>>(PlayerDataFileName.Achievements) ?? new List<AchievementName>();
    }
}
