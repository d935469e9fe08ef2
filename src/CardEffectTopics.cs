public enum CardEffectTopics
{
    /// <summary>
    /// Holds one event topic, used to request a statistic topic for card effects.
    /// </summary>
    StatisticTopicRequest,
}
