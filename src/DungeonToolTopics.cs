public enum DungeonToolTopics
{
    /// <summary>
    /// Holds one event topic, used to calculate a dungeon reward.
    /// </summary>
    CalculateReward,
}
