public enum EffectSpecificEnding
{
    /// <summary>
    /// Joins a base and an ending, such as PhysicalCrit, as values 0 to 8, with None at -1.
    /// </summary>
    None = -1,
    PhysicalParry = 0,
    PhysicalDamage = 1,
    PhysicalCrit = 2,
    MagicalParry = 3,
    MagicalDamage = 4,
    MagicalCrit = 5,
    DirectDamage = 6,
    DefenseBonus = 7,
    DefenseMalus = 8
}
