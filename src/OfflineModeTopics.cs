/// <summary>
/// Two members: ShowOfflineFeedback is zero and the default, and HideOfflineFeedback is one.
/// </summary>
public enum OfflineModeTopics
{
	ShowOfflineFeedback = 0,
	HideOfflineFeedback = 1,
}
