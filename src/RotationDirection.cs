/// <summary>
/// Right is minus one and Left is plus one, so casting a negated value swaps them; None is zero and
/// the default.
/// </summary>
public enum RotationDirection
{
	Right = -1,
	None = 0,
	Left = 1,
}
