/// <summary>
/// Two members: ShowCardFeedback is zero and the default, and HideFeedback is one.
/// </summary>
public enum LoadingCard_Topics
{
	ShowCardFeedback = 0,
	HideFeedback = 1,
}
