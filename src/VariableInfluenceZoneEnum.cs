/// <summary>
/// Define each panel that have event that affect the evolution of the game
/// </summary>
public enum VariableInfluenceZoneEnum
{
    /// <summary>
    /// None is -1 so the first real zone, PlayerStatsPanel, keeps ordinal 0.
    /// </summary>
    None = -1,
    PlayerStatsPanel,
    Enemies
}
