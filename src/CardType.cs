public enum CardType
{
    /// <summary>
    /// Lists five card categories, implicitly numbered 0 to 4 in declaration order.
    /// </summary>
    Monster,
    Equipment,
    PlayerAbility,
    EnemyAbility,
    Trap,
}
