/// <summary>
/// Topic keys of the DungeonChoose scene: the dungeon, path and obstacle images, the selected
/// dungeon, the player's gold and the travel. Values are implicit.
/// </summary>
public enum DungeonChooseTopics
{
    DecreaseRequestedGoldText,
    FadeInLockedDungeonMessageRequest,
    FadeInObstacleRequest,
    FadeOutCanvasRequest,
    FadeOutObstacleRequest,
    FillPathRequest,
    GetDatabaseRequest,
    GetDungeonChooseSettingsRequest,
    GetSelectedDungeonRequest,
    GetTravelButtonRequest,
    InitializeDungeonImage,
    InitializeObstacleImage,
    InitializePathImage,
    OpenConfirmPanel,
    PlayActivationDungeonRequest,
    RefreshPlayerGoldRequest,
    RefreshSelectedDungeon,
    SetSelectedAnimatorBool,
    StartDungeon,
    StartNotEnoughGoldFeedback,
    TravelOnSelectedDungeon,
}
