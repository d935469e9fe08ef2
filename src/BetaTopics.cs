public enum BetaTopics
{
    /// <summary>
    /// Holds one event topic, used to show the beta panel.
    /// </summary>
    ShowBetaPanel
}
