public enum AssetsKeeperTopics
{
    /// <summary>
    /// Holds one topic for requesting a loot table, numbered from 1 rather than 0.
    /// </summary>
    LootTableRequest = 1,
}
