/// <summary>
/// Four members are numbered from zero to three; ShowSlotsPanel is the default.
/// </summary>
public enum SaveSlotsTopics
{
	ShowSlotsPanel = 0,
	HideSlotsPanel = 1,
	SlotsInitialization = 2,
	ShowLocalProgress = 3,
}
