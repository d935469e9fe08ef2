/// <summary>
/// GetCanEscapeRequest is the only member and is explicitly zero, so it is also the default value.
/// </summary>
public enum InnkeeperTopics
{
	GetCanEscapeRequest = 0,
}
