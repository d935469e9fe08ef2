/// <summary>
/// Ascending is zero and therefore the default; Descending is one.
/// </summary>
public enum SortingOrder
{
	Ascending = 0,
	Descending = 1,
}
