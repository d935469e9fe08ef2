public enum AdventureTopics
{
    /// <summary>
    /// Names event topics for adventure play: action data, enemy levels, loot and escape checks.
    /// </summary>
    PlayerActionDataSend,
    NewEnemyLevelRequest,
    InitializeLootPhase,

    GetCanEscapeRequest,
}
