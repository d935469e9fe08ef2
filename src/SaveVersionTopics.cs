/// <summary>
/// Two members: SetSaveVersion is zero and the default, and GetSaveVersion is one.
/// </summary>
public enum SaveVersionTopics
{
	SetSaveVersion = 0,
	GetSaveVersion = 1,
}
