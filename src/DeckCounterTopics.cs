public enum DeckCounterTopics
{
    /// <summary>
    /// Holds one event topic, used to increase the deck counter.
    /// </summary>
    IncreaseCounter
}
