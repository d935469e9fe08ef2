public enum EffectBaseType
{
    /// <summary>
    /// Names effect bases with explicit values 0 to 11, with None at 0.
    /// </summary>
    None = 0,
    Physical = 1,
    Magical = 2,
    Direct = 3,
    Defense = 4,
    Life = 5,
    Mana = 6,
    Stamina = 7,
    Fire = 8,
    Ice = 9,
    Poison = 10,
    Gold = 11
}
