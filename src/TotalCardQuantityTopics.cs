/// <summary>
/// Single topic value, DeckComplete, inside a region of the same name.
/// </summary>
public enum TotalCardQuantityTopics
{
    #region DeckComplete
    DeckComplete
    #endregion
}
