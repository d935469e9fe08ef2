public enum CanvasGroupName
{
    /// <summary>
    /// Names five canvas groups with explicit values 0 to 4, one per canvas.
    /// </summary>
    EnemyFightCanvas = 0,
    UserInterfaceCanvas = 1,
    PlayerFightCanvas = 2,
    Canvas = 3,
    HoveringCanvas = 4,
}
