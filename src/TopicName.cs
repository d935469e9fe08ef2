/// <summary>
/// Three topic names, numbered 0 to 2 in declaration order.
/// </summary>
public enum TopicName
{
	LibraryUIGarbageCollector, LibraryGenGarbageCollector, Test
}
