/// <summary>
/// Path shapes: SimpleCurve is zero and the default, Helix is one and Curl is two.
/// </summary>
public enum PathType
{
	SimpleCurve = 0,
	Helix = 1,
	Curl = 2,
}
