public enum AchievementTopics
{
    /// <summary>
    /// Names the two achievement event topics, one to read and one to write.
    /// </summary>
    GetAchievement,
    SetAchievement,
}
