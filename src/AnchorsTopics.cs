public enum AnchorsTopics
{
    /// <summary>
    /// Holds one event topic, used to request an image height.
    /// </summary>
    ImageHeightRequest,
}
