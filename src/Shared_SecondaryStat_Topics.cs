/// <summary>
/// Two members: SetText is zero and the default, and SetColor is one.
/// </summary>
public enum Shared_SecondaryStat_Topics
{
	SetText = 0,
	SetColor = 1,
}
