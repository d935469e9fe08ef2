/// <summary>
/// Two members: Increase is zero and the default, and WriteDungeonLength is one.
/// </summary>
public enum RoomTopics
{
	Increase = 0,
	WriteDungeonLength = 1,
}
