/// <summary>
/// Loop modes: Click is zero and the default, and Auto is one.
/// </summary>
public enum LoopTypeEnum
{
	Click = 0,
	Auto = 1,
}
