public enum CharacterEnum
{
    /// <summary>
    /// Identifies the player and three enemy positions as 0 to 3, with None at -1.
    /// </summary>
    None = -1,
    Player = 0,
    LeftEnemy = 1,
    MidEnemy = 2,
    RightEnemy = 3
}
