public enum CharacterTypeEnum
{
    /// <summary>
    /// Tells the player from an enemy as 0 and 1, leaving -1 as None.
    /// </summary>
    None = -1,
    Player = 0,
    Enemy = 1
}
