public enum DungeonGameAbilityOutlineTopics
{
    /// <summary>
    /// Names event topics that initialize ability outlines and set their visibility.
    /// </summary>
    OutlineVisibility,
    OutlineInitialization
}
