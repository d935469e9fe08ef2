public enum DungeonEliteCardUnlock_Topics
{
    /// <summary>
    /// Holds one event topic, used to show the elite card unlock panel.
    /// </summary>
    ShowPanel
}
