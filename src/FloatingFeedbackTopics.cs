/// <summary>
/// SpawnFloatingFeedback is the only member and is explicitly zero, so it is also the enum's
/// default.
/// </summary>
public enum FloatingFeedbackTopics
{
	SpawnFloatingFeedback = 0,
}
