/// <summary>
/// Three members have explicit values from zero to two, so reordering them does not change their
/// numbers.
/// </summary>
public enum FingerHoverOutlineTopics
{
	DropOutlineStateChanged = 0,
	SetHoverOutlineCanvasGroup = 1,
	ResetAll = 2,
}
