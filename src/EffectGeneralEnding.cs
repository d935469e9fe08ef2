public enum EffectGeneralEnding
{
    /// <summary>
    /// Names effect outcomes 0 to 4, such as Parry or Crit, with None at -1.
    /// </summary>
    None = -1,
    Parry = 0,
    Damage = 1,
    Crit = 2,
    Bonus = 3,
    Malus = 4,
}
