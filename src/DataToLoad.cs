public enum DataToLoad
{
    /// <summary>
    /// Lists the data sets to load, with DefaultData at 0 and the rest numbered upward in order.
    /// </summary>
    DefaultData = 0,
    InnData,
    DeckBuilderData,
    InventoryShopData,
    TalentsData,
    DungeonChooseData,
    DungeonGameData
}
