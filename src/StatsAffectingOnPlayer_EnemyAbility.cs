/// <summary>
/// A player stat that an enemy ability affects, as the card tool labels it (CardToolEditorDatabase).
/// The tool reads the value only through ToString() and src names no member.
/// </summary>
public enum StatsAffectingOnPlayer_EnemyAbility
{
}
