public enum DeckTopics
{
	/// <summary>
	/// Names two event topics that request a card instance and the deck transform.
	/// </summary>
	CardInstanceRequest,
	DeckTransformRequest
}
