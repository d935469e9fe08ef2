/// <summary>
/// Topic keys of the DungeonGame scene: map generation and display, card drag and the player panel.
/// ManagerDungeonGameMarker takes one of them (an int event) from the inspector. Values are implicit.
/// </summary>
public enum DungeonGameTopics
{
    ClosePlayerPanelRequest,
    DestroyMap,
    DragBegun,
    DragEnd,
    DragIsActive,
    DungeonGenerationRequest,
    DungeonMapCreationRequest,
    HidMapRequest,
    LoadOldDungeonNewMonsters,
    LoadOldDungeonOldMonsters,
    OpenPlayerPanelRequest,
    PlayerAbilityUsed,
    RoomNumberChanged,
    ShowMapRequest,
}
