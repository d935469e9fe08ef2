/// <summary>
/// Aspect entries with none at minus one, so the default of zero is ar4x3.
/// </summary>
public enum ScreenRatio
{
	none = -1,
	ar4x3 = 0,
	ar16x10 = 1,
	ar16x9 = 2,
	arSamsung = 3,
	ariPhoneX = 4,
}
