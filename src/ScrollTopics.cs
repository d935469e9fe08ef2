/// <summary>
/// Two members: Open is zero and the default, and Close is one.
/// </summary>
public enum ScrollTopics
{
	Open = 0,
	Close = 1,
}
